/*
 * Edits one backup job record in a modal dialog. job_Load copies the fields of daten into the
 * controls, and the folder pickers and ignore-list buttons then change only the controls. The OK
 * button writes every control back into daten and closes the form with DialogResult.OK. Because
 * daten is read on Load, it must be set before the form is shown.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace MyBackup
{
	public class BackupJobForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The job record that is read on load and overwritten only when OK is pressed; closing any
		/// other way leaves it untouched.
		/// </summary>
		public JOB daten;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label_from;
		private System.Windows.Forms.Label label_to;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.RadioButton radioButton_all;
		private System.Windows.Forms.RadioButton radioButton_newest;
		private System.Windows.Forms.RadioButton radioButton_different;
		private System.Windows.Forms.CheckBox checkBox_delete;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ListBox listBox_ignore;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.CheckBox checkBox_subdir;
		private System.ComponentModel.Container components;

		public BackupJobForm()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupJobForm));
			this.button1 = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label_to = new System.Windows.Forms.Label();
			this.button3 = new System.Windows.Forms.Button();
			this.label_from = new System.Windows.Forms.Label();
			this.button2 = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.checkBox_subdir = new System.Windows.Forms.CheckBox();
			this.button5 = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.listBox_ignore = new System.Windows.Forms.ListBox();
			this.checkBox_delete = new System.Windows.Forms.CheckBox();
			this.panel3 = new System.Windows.Forms.Panel();
			this.radioButton_different = new System.Windows.Forms.RadioButton();
			this.radioButton_newest = new System.Windows.Forms.RadioButton();
			this.radioButton_all = new System.Windows.Forms.RadioButton();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(539, 258);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.panel1.Controls.Add(this.label_to);
			this.panel1.Controls.Add(this.button3);
			this.panel1.Controls.Add(this.label_from);
			this.panel1.Controls.Add(this.button2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(628, 133);
			this.panel1.TabIndex = 1;
			// 
			// label_to
			// 
			this.label_to.Location = new System.Drawing.Point(14, 104);
			this.label_to.Name = "label_to";
			this.label_to.Size = new System.Drawing.Size(601, 17);
			this.label_to.TabIndex = 3;
			this.label_to.Text = "Copy From:";
			// 
			// button3
			// 
			this.button3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button3.Location = new System.Drawing.Point(14, 75);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(75, 23);
			this.button3.TabIndex = 2;
			this.button3.Text = "Copy To";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// label_from
			// 
			this.label_from.Location = new System.Drawing.Point(13, 53);
			this.label_from.Name = "label_from";
			this.label_from.Size = new System.Drawing.Size(601, 19);
			this.label_from.TabIndex = 1;
			this.label_from.Text = "Copy From:";
			// 
			// button2
			// 
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(13, 24);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 0;
			this.button2.Text = "Copy From";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.checkBox_subdir);
			this.panel2.Controls.Add(this.button5);
			this.panel2.Controls.Add(this.button4);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.listBox_ignore);
			this.panel2.Controls.Add(this.checkBox_delete);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Controls.Add(this.button1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 133);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(628, 293);
			this.panel2.TabIndex = 2;
			// 
			// checkBox_subdir
			// 
			this.checkBox_subdir.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox_subdir.Location = new System.Drawing.Point(12, 96);
			this.checkBox_subdir.Name = "checkBox_subdir";
			this.checkBox_subdir.Size = new System.Drawing.Size(391, 24);
			this.checkBox_subdir.TabIndex = 7;
			this.checkBox_subdir.Text = "Include Sub Directories";
			// 
			// button5
			// 
			this.button5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button5.Location = new System.Drawing.Point(397, 197);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(117, 23);
			this.button5.TabIndex = 6;
			this.button5.Text = "Remove Selected";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button4
			// 
			this.button4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button4.Location = new System.Drawing.Point(396, 169);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(117, 23);
			this.button4.TabIndex = 5;
			this.button4.Text = "Add Dir";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 153);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(163, 15);
			this.label1.TabIndex = 4;
			this.label1.Text = "Ignore These Directories";
			// 
			// listBox_ignore
			// 
			this.listBox_ignore.Location = new System.Drawing.Point(10, 170);
			this.listBox_ignore.Name = "listBox_ignore";
			this.listBox_ignore.Size = new System.Drawing.Size(380, 95);
			this.listBox_ignore.TabIndex = 3;
			// 
			// checkBox_delete
			// 
			this.checkBox_delete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBox_delete.Location = new System.Drawing.Point(11, 120);
			this.checkBox_delete.Name = "checkBox_delete";
			this.checkBox_delete.Size = new System.Drawing.Size(380, 24);
			this.checkBox_delete.TabIndex = 2;
			this.checkBox_delete.Text = "Delete All Files And Directories Which Are Not In The Source";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.radioButton_different);
			this.panel3.Controls.Add(this.radioButton_newest);
			this.panel3.Controls.Add(this.radioButton_all);
			this.panel3.Location = new System.Drawing.Point(5, 6);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(390, 87);
			this.panel3.TabIndex = 1;
			// 
			// radioButton_different
			// 
			this.radioButton_different.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButton_different.Location = new System.Drawing.Point(8, 54);
			this.radioButton_different.Name = "radioButton_different";
			this.radioButton_different.Size = new System.Drawing.Size(376, 24);
			this.radioButton_different.TabIndex = 2;
			this.radioButton_different.Text = "Copy All Different Files";
			// 
			// radioButton_newest
			// 
			this.radioButton_newest.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButton_newest.Location = new System.Drawing.Point(8, 29);
			this.radioButton_newest.Name = "radioButton_newest";
			this.radioButton_newest.Size = new System.Drawing.Size(374, 24);
			this.radioButton_newest.TabIndex = 1;
			this.radioButton_newest.Text = "Copy Only Newer Files";
			// 
			// radioButton_all
			// 
			this.radioButton_all.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radioButton_all.Location = new System.Drawing.Point(8, 5);
			this.radioButton_all.Name = "radioButton_all";
			this.radioButton_all.Size = new System.Drawing.Size(374, 24);
			this.radioButton_all.TabIndex = 0;
			this.radioButton_all.Text = "Copy All Files";
			// 
			// BackupJobForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(628, 426);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BackupJobForm";
			this.Text = "New Job";
			this.Load += new System.EventHandler(this.job_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// The chosen paths live only in the label texts, so whatever text a label shows is
			// saved as the path.
			daten.from = label_from.Text;
			daten.to = label_to.Text;
			daten.all = radioButton_all.Checked;
			daten.newer = radioButton_newest.Checked;
			daten.different = radioButton_different.Checked;
			daten.delete = checkBox_delete.Checked;
			daten.subdir = checkBox_subdir.Checked;
			// The array is rebuilt from scratch so removed entries vanish; an empty list gives a
			// zero-length array, not null.
			daten.ignore = new string[listBox_ignore.Items.Count];
			for(int i = 0;i < listBox_ignore.Items.Count;i++)
			{
				daten.ignore[i] = (string)listBox_ignore.Items[i];
			}
			// Setting DialogResult on a modal form closes it and makes ShowDialog return OK.
			DialogResult = DialogResult.OK;
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fb = new FolderBrowserDialog();
			// The browser opens at the current path, so picking again starts from the last choice.
			fb.SelectedPath = label_from.Text;
			if(fb.ShowDialog() == DialogResult.OK)
			{
				label_from.Text = fb.SelectedPath;
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fb = new FolderBrowserDialog();
			fb.SelectedPath = label_to.Text;
			if(fb.ShowDialog() == DialogResult.OK)
			{
				label_to.Text = fb.SelectedPath;
			}
		}

		private void job_Load(object sender, System.EventArgs e)
		{
			label_from.Text = daten.from;
			label_to.Text = daten.to;
			radioButton_all.Checked = daten.all;
			radioButton_newest.Checked = daten.newer;
			radioButton_different.Checked = daten.different;
			checkBox_delete.Checked = daten.delete;
			checkBox_subdir.Checked = daten.subdir;
			// A null ignore list simply leaves the list box empty.
			if(daten.ignore != null)
			{
				for(int i = 0;i < daten.ignore.Length;i++)
				{
					listBox_ignore.Items.Add(daten.ignore[i]);
				}
			}
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fb = new FolderBrowserDialog();
			// Ignore folders are browsed from the application's folder, not from the source path.
			fb.SelectedPath = Application.StartupPath;
			if(fb.ShowDialog() == DialogResult.OK)
			{
				listBox_ignore.Items.Add(fb.SelectedPath);
			}
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			// The list box keeps the default single selection, so at most one entry is removed;
			// with nothing selected, nothing happens.
			if((listBox_ignore.Items.Count > 0)&&(listBox_ignore.SelectedIndices.Count > 0))
			{
				listBox_ignore.Items.RemoveAt(listBox_ignore.SelectedIndices[0]);
			}
		}
	}
}
