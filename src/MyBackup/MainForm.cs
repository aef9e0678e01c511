/*
 * Keeps one job in the daten field, lets the user edit it in a modal BackupJobForm, and runs it
 * through a Backup object. The Start Backup handler copies every job setting and the status
 * controls into Backup and calls Make. It then lists the copied, not copied, deleted file and
 * deleted folder paths in the result list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyBackup
{
	/// <summary>
	/// Holds one job, opens BackupJobForm on it and runs it with Backup, showing the run and its results.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The same JOB instance is handed to BackupJobForm, so whatever that dialog saves is what
		/// button2_Click reads later. Until it is edited, its paths and ignore list are null.
		/// </summary>
		public JOB daten = new JOB();
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.TextBox textBox_check;
		private System.Windows.Forms.TextBox textBox_copyfrom;
		private System.Windows.Forms.TextBox textBox_copyto;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label labelstatus;
		private System.Windows.Forms.ListBox listBox_result;

		public MainForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.textBox_check = new System.Windows.Forms.TextBox();
			this.textBox_copyfrom = new System.Windows.Forms.TextBox();
			this.textBox_copyto = new System.Windows.Forms.TextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.labelstatus = new System.Windows.Forms.Label();
			this.listBox_result = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button1.Location = new System.Drawing.Point(12, 12);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(100, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "Edit Job";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.button2.Location = new System.Drawing.Point(118, 12);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(100, 23);
			this.button2.TabIndex = 1;
			this.button2.Text = "Start Backup";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// textBox_check
			// 
			this.textBox_check.Location = new System.Drawing.Point(12, 45);
			this.textBox_check.Name = "textBox_check";
			this.textBox_check.ReadOnly = true;
			this.textBox_check.Size = new System.Drawing.Size(604, 20);
			this.textBox_check.TabIndex = 2;
			// 
			// textBox_copyfrom
			// 
			this.textBox_copyfrom.Location = new System.Drawing.Point(12, 71);
			this.textBox_copyfrom.Name = "textBox_copyfrom";
			this.textBox_copyfrom.ReadOnly = true;
			this.textBox_copyfrom.Size = new System.Drawing.Size(604, 20);
			this.textBox_copyfrom.TabIndex = 3;
			// 
			// textBox_copyto
			// 
			this.textBox_copyto.Location = new System.Drawing.Point(12, 97);
			this.textBox_copyto.Name = "textBox_copyto";
			this.textBox_copyto.ReadOnly = true;
			this.textBox_copyto.Size = new System.Drawing.Size(604, 20);
			this.textBox_copyto.TabIndex = 4;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 123);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(604, 20);
			this.progressBar.TabIndex = 5;
			// 
			// labelstatus
			// 
			this.labelstatus.Location = new System.Drawing.Point(12, 149);
			this.labelstatus.Name = "labelstatus";
			this.labelstatus.Size = new System.Drawing.Size(604, 17);
			this.labelstatus.TabIndex = 6;
			// 
			// listBox_result
			// 
			this.listBox_result.Location = new System.Drawing.Point(12, 172);
			this.listBox_result.Name = "listBox_result";
			this.listBox_result.Size = new System.Drawing.Size(604, 238);
			this.listBox_result.TabIndex = 7;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(628, 426);
			this.Controls.Add(this.listBox_result);
			this.Controls.Add(this.labelstatus);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.textBox_copyto);
			this.Controls.Add(this.textBox_copyfrom);
			this.Controls.Add(this.textBox_check);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Name = "MainForm";
			this.Text = "MyBackup";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			BackupJobForm form = new BackupJobForm();
			form.daten = daten;
			// The dialog result is not checked, because the dialog writes into the shared daten
			// object itself.
			form.ShowDialog();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			Backup backup = new Backup();
			backup.quelle_pfad = daten.from;
			backup.ziel_pfad = daten.to;
			backup.bAllesKopieren = daten.all;
			backup.bNurNeuerKopieren = daten.newer;
			backup.bNurVerschiedenKopieren = daten.different;
			backup.bZuvieleZielDateienUndVerzeichnisseLoeschen = daten.delete;
			backup.bMitUnterverzeichnissen = daten.subdir;
			backup.ignore = daten.ignore;
			backup.textBox_check = textBox_check;
			backup.textBox_copyfrom = textBox_copyfrom;
			backup.textBox_copyto = textBox_copyto;
			backup.progressBar = progressBar;
			backup.labelstatus = labelstatus;
			backup.Make();

			// Clearing first keeps results of an earlier run out of the list. The four lists are
			// read only after Make has returned.
			listBox_result.Items.Clear();
			foreach(string s in backup.copied_files) listBox_result.Items.Add("Copied: " + s);
			foreach(string s in backup.not_copy) listBox_result.Items.Add("Not copied: " + s);
			foreach(string s in backup.files_del) listBox_result.Items.Add("Deleted file: " + s);
			foreach(string s in backup.dirs_del) listBox_result.Items.Add("Deleted folder: " + s);
		}
	}
}
