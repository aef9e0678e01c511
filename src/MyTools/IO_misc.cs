/*
 * Static helpers for the backup run that copy, delete and compare files and create folders.
 * DateiKopieren and DateiLoeschen clear a file's attributes before retrying or deleting it. The
 * bulk methods move each source path onto a target root and stop at the first failure.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace MyTools
{
	public class IO_misc
	{
		/// <summary>
		/// Copies f to nach with overwrite. If that throws, it clears the target's attributes,
		/// deletes the target and copies again. If that also throws, it passes both files to
		/// FileRoutines.CopyFile and returns its result.
		/// </summary>
		public static bool DateiKopieren(string f,string nach)
		{
			try
			{
				System.IO.File.Copy(f,nach,true);
			}
			catch
			{
				try
				{
					if(System.IO.File.Exists(nach))
					{
						IO_misc.AttributeLoeschen(nach);
						System.IO.File.Delete(nach);
					}
					System.IO.File.Copy(f,nach,true);
					return true;
				}
				catch
				{
					FileInfo fi1 = new System.IO.FileInfo(f);
					FileInfo fi2 = new System.IO.FileInfo(nach);

					return MyTools.FileRoutines.CopyFile(fi1,fi2);
				}
			}
			return true;
		}

		public static bool VerzeichnisLoeschen(string s)
		{
			try
			{
				if(System.IO.Directory.Exists(s))
				{
					System.IO.Directory.Delete(s,true);
				}
			}
			catch{return false;}
			return true;
		}

		public static bool DateiLoeschen(string f)
		{
			try
			{
				if(System.IO.File.Exists(f))
				{
					IO_misc.AttributeLoeschen(f);
					System.IO.File.Delete(f);
				}
			}
			catch{return false;}
			return true;
		}

		public static void AttributeLoeschen(string f)
		{
			try
			{
				// Sets the attribute mask to zero so that flags such as read-only are cleared
				// before the delete that callers run next; any error is swallowed.
				System.IO.File.SetAttributes(f,0);
			}
			catch{}
		}

		/// <summary>
		/// Treats two files as equal when their attributes, creation time, length and file name all
		/// match; contents and last-write time are not compared.
		/// </summary>
		public static bool DateienGleich(string f1,string f2)
		{
			System.IO.FileInfo fi1 = new System.IO.FileInfo(f1);
			System.IO.FileInfo fi2 = new System.IO.FileInfo(f2);

			if(fi1.Attributes != fi2.Attributes) return false;
			if(fi1.CreationTime != fi2.CreationTime) return false;
			if(fi1.Length != fi2.Length) return false;
			if(fi1.Name != fi2.Name) return false;

			return true;
		}

		public static bool DateiNeuer(string f1,string f2)
		{
			System.IO.FileInfo fi1 = new System.IO.FileInfo(f1);
			System.IO.FileInfo fi2 = new System.IO.FileInfo(f2);

			// Only a strictly later source write time counts as newer, so equal tick values return
			// false.
			if(fi1.LastWriteTime.Ticks <= fi2.LastWriteTime.Ticks) return false;

			return true;
		}

		public static bool VerzeichnisErzeugen(string s)
		{
			try
			{
				if(!Directory.Exists(s))
				{
					System.IO.Directory.CreateDirectory(s);
				}
			}
			catch
			{
				MessageBox.Show("Error creating Directory: " + s,"Error!");
				return false;
			}
			return true;
		}

		public static bool VerzeichnisseErzeugen(string quelle,string ziel,string[] dirs)
		{
			for(int i = 0; i < dirs.Length; i++)
			{
				// Cuts the source root off each path and puts the target root in front. For
				// example, with quelle C:\A, the folder C:\A\x gives \x, so ziel D:\B yields
				// D:\B\x. The first folder that can't be created ends the loop.
				string s = dirs[i].Substring(quelle.Length,(dirs[i].Length - quelle.Length));
				s = ziel + s;
				if(!VerzeichnisErzeugen(s)) return false;
			}
			return true;
		}

		public static bool DateienKopieren(string quelle,string ziel,ArrayList files)
		{
			for(int i = 0; i < files.Count; i++)
			{
				string from = (string)files[i];
				string s = from.Substring(quelle.Length,(from.Length - quelle.Length));
				s = ziel + s;
				if(!DateiKopieren(from,s)) return false;
			}
			return true;
		}
	}
}
