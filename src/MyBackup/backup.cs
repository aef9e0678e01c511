/*
 * Runs one backup pass that is driven by public fields set beforehand: the paths, one copy-mode
 * flag, the subfolder and delete flags, and the ignore list. Make lists the source, creates the
 * matching target folders and copies each file according to the mode. It then optionally lists the
 * target and removes entries that no longer exist in the source. Results are collected in the four
 * path lists, and the optional form controls are updated along the way, with Application.DoEvents
 * calls letting them repaint during the run.
 */
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace MyBackup
{
	/// <summary>
	/// Summary description for Backup.
	/// </summary>
	public class Backup
	{
		public string quelle_pfad = string.Empty;
		public string ziel_pfad = string.Empty;

		/// <summary>
		/// Result lists: not_copy and copied_files hold source paths, while dirs_del and files_del
		/// hold target paths; Make only appends to them and never clears them.
		/// </summary>
		public System.Collections.Generic.List<string> not_copy = new List<string>();
		public System.Collections.Generic.List<string> dirs_del = new List<string>();
		public System.Collections.Generic.List<string> files_del = new List<string>();
		public System.Collections.Generic.List<string> copied_files = new List<string>();

		/// <summary>
		/// Any of these controls may be null; every access to them is guarded, so Make also runs
		/// without a form.
		/// </summary>
		public System.Windows.Forms.TextBox textBox_check;
		public System.Windows.Forms.TextBox textBox_copyfrom;
		public System.Windows.Forms.TextBox textBox_copyto;
		public System.Windows.Forms.ProgressBar progressBar;
		public System.Windows.Forms.Label labelstatus;

		/// <summary>
		/// The copy loop checks these in this order, so bAllesKopieren wins when several are set;
		/// when none is set, no file is copied.
		/// </summary>
		public bool bAllesKopieren = false;
		public bool bNurNeuerKopieren = false;
		public bool bNurVerschiedenKopieren = false;
		
		public bool bZuvieleZielDateienUndVerzeichnisseLoeschen = false;

		public bool bMitUnterverzeichnissen = false;
		
		/// <summary>
		/// Full paths of folders to skip, compared without regard to case; the delete pass moves each
		/// entry that begins with quelle_pfad onto ziel_pfad, and keeps any other entry as it is.
		/// </summary>
		public string[] ignore = null;

		public void Make()
		{
			System.Collections.ArrayList files = new System.Collections.ArrayList();
			System.Collections.ArrayList dirs = new System.Collections.ArrayList();

			if(progressBar != null)
			{
				progressBar.Maximum = 100;
				progressBar.Minimum = 0;
				progressBar.Value = 0;
			}

			if(textBox_check != null) textBox_check.Text = "";
			if(textBox_copyfrom != null) textBox_copyfrom.Text = "";
			if(textBox_copyto != null) textBox_copyto.Text = "";

			if(labelstatus != null) labelstatus.Text = "Reading File/Directory Structure !";
			
			Application.DoEvents();

			bool b = false;
			// Without subfolders, only the top-level files are listed and dirs stays empty, so no
			// target folder is created below, and the delete pass lists no target folder either.
			if(!bMitUnterverzeichnissen)
			{
				b = MyTools.AllFiles.GetFiles(quelle_pfad,files,ignore);
			}
			else
			{
				b = MyTools.AllFiles.GetFilesDirs_SubDirs(quelle_pfad,files,dirs,ignore);
			}
			
			if(!b)
			{
				MessageBox.Show("Error reading source!");
				return;
			}
			
			if(labelstatus != null) labelstatus.Text = "Check/Generate Directory Structure !";
			
			Application.DoEvents();

			string[] sdirs = MyTools.AllFiles.DirInfo2String(dirs);
			if(!MyTools.IO_misc.VerzeichnisseErzeugen(this.quelle_pfad,this.ziel_pfad,sdirs))
			{
				MessageBox.Show("Error creating directory!");
				return;
			}

			if(labelstatus != null) labelstatus.Text = "Copy Files !";
			
			Application.DoEvents();

			int ii = 0;
			int n = 0;

			string[] file = MyTools.AllFiles.FileInfo2String(files);
			for(int i = 0; i < file.Length; i++)
			{
				string s = file[i];
				Application.DoEvents();

				// The target path is ziel_pfad plus the part after quelle_pfad; this relies on
				// every listed path starting with quelle_pfad.
				string z = s.Substring(quelle_pfad.Length,(s.Length - quelle_pfad.Length));
				z = ziel_pfad + z;


				if(textBox_check != null) textBox_check.Text = s;
			
				// Uses the count from before the increment, so with 4 files the bar shows 0, 25,
				// 50 and 75, and never 100 inside the loop.
				if(progressBar != null) progressBar.Value = (100 * ii++) / file.Length;

				
				if(bAllesKopieren)
				{ // Alle Files Kopieren

					if(textBox_copyfrom != null) textBox_copyfrom.Text = s;
					if(textBox_copyto != null) textBox_copyto.Text = z;
					if(!MyTools.IO_misc.DateiKopieren(s,z))
					{
						not_copy.Add(s);
					}
					else
					{
						copied_files.Add(s);
						if(labelstatus != null) labelstatus.Text = "Copy File: " + n++;
					}
					
				}
				else if(bNurNeuerKopieren)
				{ // Nur Neue Files Kopieren (Datum DateiA > Datum DateiB)

					// A missing target is copied at once; an existing one is copied only when the
					// source's last write time is strictly later.
					if(!File.Exists(z))
					{
						if(textBox_copyfrom != null) textBox_copyfrom.Text = s;
						if(textBox_copyto != null) textBox_copyto.Text = z;
						if(!MyTools.IO_misc.DateiKopieren(s,z))
						{
							not_copy.Add(s);
						}
						else
						{
							copied_files.Add(s);
							if(labelstatus != null) labelstatus.Text = "Copy File: " + n++;
						}
					}
					else if(MyTools.IO_misc.DateiNeuer(s,z))
					{
						if(textBox_copyfrom != null) textBox_copyfrom.Text = s;
						if(textBox_copyto != null) textBox_copyto.Text = z;
						if(!MyTools.IO_misc.DateiKopieren(s,z))
						{
							not_copy.Add(s);
						}
						else
						{
							copied_files.Add(s);
							if(labelstatus != null) labelstatus.Text = "Copy File: " + n++;
						}
					}
				}
				else if(bNurVerschiedenKopieren)
				{ // Nur andere Files Kopieren (Files, die auf der Dest fehlen oder geaendert wurden werden kopiert + eventuell geloescht)

					// In this mode an existing target is replaced when DateienGleich reports a
					// differing attribute, creation time, length or name.
					if(!File.Exists(z))
					{
						if(textBox_copyfrom != null) textBox_copyfrom.Text = s;
						if(textBox_copyto != null) textBox_copyto.Text = z;
						if(!MyTools.IO_misc.DateiKopieren(s,z))
						{
							not_copy.Add(s);
						}
						else
						{
							copied_files.Add(s);
							if(labelstatus != null) labelstatus.Text = "Copy File: " + n++;
						}
					}
					else if(!MyTools.IO_misc.DateienGleich(s,z))
					{
						if(textBox_copyfrom != null) textBox_copyfrom.Text = s;
						if(textBox_copyto != null) textBox_copyto.Text = z;
						if(!MyTools.IO_misc.DateiKopieren(s,z))
						{
							not_copy.Add(s);
						}
						else
						{
							copied_files.Add(s);
							if(labelstatus != null) labelstatus.Text = "Copy File: " + n++;
						}
					}
				}
			}
			
			if(textBox_check != null) textBox_check.Text = "";
			if(textBox_copyfrom != null) textBox_copyfrom.Text = "";
			if(textBox_copyto != null) textBox_copyto.Text = "";

			Application.DoEvents();


			if(bZuvieleZielDateienUndVerzeichnisseLoeschen == true)
			{ // Loesche Zieldateien die in der Quelle nicht mehr vorhanden sind !!!

				if(labelstatus != null) labelstatus.Text = "Reading File/Directory Structure !";
			
				Application.DoEvents();

				string[] ig = null;
				if(ignore != null)
				{
					ig = new string[ignore.Length];
					// Reuses ii as the loop index, since its progress role ended with the copy
					// loop.
					for(ii = 0; ii < ignore.Length; ii++)
					{
						if(!ignore[ii].StartsWith(quelle_pfad,System.StringComparison.OrdinalIgnoreCase))
						{ // liegt nicht in der Quelle
							ig[ii] = ignore[ii];
							continue;
						}
						string s = ignore[ii].Substring(quelle_pfad.Length,(ignore[ii].Length - quelle_pfad.Length));
						ig[ii] = ziel_pfad + s;
					}
				}

				System.Collections.ArrayList ziel_files = new ArrayList();
				System.Collections.ArrayList ziel_dirs = new ArrayList();

				if(!bMitUnterverzeichnissen)
				{
					b = MyTools.AllFiles.GetFiles(ziel_pfad,ziel_files,ig);
				}
				else
				{
					b = MyTools.AllFiles.GetFilesDirs_SubDirs(ziel_pfad,ziel_files,ziel_dirs,ig);
				}
				
				if(!b)
				{
					MessageBox.Show("Error reading source!");
					return;
				}
				
				if(labelstatus != null) labelstatus.Text = "Delete Unneeded Files/Directories !";
			
				Application.DoEvents();

				string[] zfile = MyTools.AllFiles.FileInfo2String(ziel_files);
				// Built as an ArrayList rather than an array because Vorhanden removes each match
				// from it.
				System.Collections.ArrayList array_files = MyTools.AllFiles.FileInfo2Array(files);


				// Target files are scanned only when the target file count differs from the source
				// file count.
				if(file.Length != zfile.Length)
				{ // Files

					for(ii = 0; ii < zfile.Length; ii++)
					{
						// Maps the target path back into the source tree and deletes the file when
						// no listed source file has exactly that path.
						string s = zfile[ii].Substring(ziel_pfad.Length,(zfile[ii].Length - ziel_pfad.Length));
						s = quelle_pfad + s;

						if(!this.Vorhanden(s,array_files))
						{ // loeschen
							MyTools.IO_misc.DateiLoeschen(zfile[ii]);
							files_del.Add(zfile[ii]);
						}
					
						if(progressBar != null) progressBar.Value = (100 * ii) / zfile.Length;

						Application.DoEvents();
					}

				}
				if(progressBar != null) progressBar.Value = 100;
				Application.DoEvents();


				string[] zdirs = MyTools.AllFiles.DirInfo2String(ziel_dirs);
				// Folders are matched the same way: a target folder without a source counterpart
				// is deleted together with all its contents.
				System.Collections.ArrayList array_dirs = MyTools.AllFiles.DirInfo2Array(dirs);
				if(sdirs.Length != zdirs.Length)
				{ // Directories

					for(ii = 0; ii < zdirs.Length; ii++)
					{
						string s = zdirs[ii].Substring(ziel_pfad.Length,(zdirs[ii].Length - ziel_pfad.Length));
						s = quelle_pfad + s;
						
						if(!this.Vorhanden(s,array_dirs))
						{ // loeschen
							MyTools.IO_misc.VerzeichnisLoeschen(zdirs[ii]);
							dirs_del.Add(zdirs[ii]);
						}
					
						if(progressBar != null) progressBar.Value = (100 * ii) / zdirs.Length;

						Application.DoEvents();
					}

				}
				if(progressBar != null) progressBar.Value = 100;
				Application.DoEvents();
			
			}

			if(labelstatus != null) labelstatus.Text = "Finished !";
		}

		
		/// <summary>
		/// Performs a linear, case-sensitive search. A hit is removed from ss, so each source entry
		/// can match only once and later searches scan a shorter list. An empty list returns false.
		/// </summary>
		public bool Vorhanden(string s,System.Collections.ArrayList ss)
		{
			for(int i = 0; i < ss.Count; i++)
			{
				if((string)ss[i] == s)
				{
					ss.RemoveAt(i);
					return true;
				}
			}
			return false;
		}
	}
}
