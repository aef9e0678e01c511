/*
 * Builds lists of FileInfo and DirectoryInfo objects for a folder, either one level deep or
 * recursively, and turns them into full-path strings or string lists. The Get methods append to
 * lists that the caller supplies and apply the ignore list only to folder paths, never to files.
 * They return false when the start folder is missing, ignored or unreadable, and may leave partial
 * entries in the lists.
 */
using System;
using System.IO;
using System.Collections;

namespace MyTools
{
	/// <summary>
	/// Summary description for AllFiles.
	/// </summary>
	public class AllFiles
	{
		public AllFiles()
		{
		}

		/// <summary>
		/// Every element must be a FileInfo, otherwise the cast throws InvalidCastException; the
		/// list order is kept.
		/// </summary>
		public static string[] FileInfo2String(ArrayList fi)
		{
			string[] res = new string[fi.Count];
			for(int i = 0; i < fi.Count; i++)
			{
				res[i] = ((System.IO.FileInfo)fi[i]).FullName;
			}
			return res;
		}
		/// <summary>
		/// Gives the same full paths as FileInfo2String, but as an ArrayList that callers can
		/// shrink.
		/// </summary>
		public static ArrayList FileInfo2Array(ArrayList fi)
		{
			ArrayList res = new ArrayList();
			for(int i = 0; i < fi.Count; i++)
			{
				res.Add(((System.IO.FileInfo)fi[i]).FullName);
			}
			return res;
		}

		public static string[] DirInfo2String(ArrayList fi)
		{
			string[] res = new string[fi.Count];
			for(int i = 0; i < fi.Count; i++)
			{
				res[i] = ((System.IO.DirectoryInfo)fi[i]).FullName;
			}
			return res;
		}
		public static ArrayList DirInfo2Array(ArrayList fi)
		{
			ArrayList res = new ArrayList();
			for(int i = 0; i < fi.Count; i++)
			{
				res.Add(((System.IO.DirectoryInfo)fi[i]).FullName);
			}
			return res;
		}

		#region Files & Directories
		//
		// Summary:
		//		Lest alle Files und Directories (nur eine Ebene) im
		//		angegebenen Directory.
		//		Berschreibt die angegebenen Listen !!!
		//
		// Parameter:
		//		path	= Pfad.
		//		f		= Liste fuer alle Files.
		//		d		= Liste fuer alle Directories.
		//
		// Return:
		//		true	= Alles Ok.
		//		false	= Fehler, Pfad existiert nicht oder anderer Fehler.
		//		
		public static bool GetFilesDirs(string path, ArrayList f,ArrayList d,string[] ignore)
		{
			if(!Directory.Exists(path)) return false;

			// An ignored start folder returns false, just like a missing one.
			if(Ignore(path,ignore)) return false;

			System.IO.DirectoryInfo dii;
			try{dii = new System.IO.DirectoryInfo(path);}
			catch{return false;}


			try
			{
				foreach (System.IO.DirectoryInfo dinfo in dii.GetDirectories())
				{ // fuer alle Directories
					if(!Ignore(dinfo.FullName,ignore))
					{
						// Ignored subfolders are left out of d, while files are never filtered.
						d.Add(dinfo);
					}
				}
			}
			catch{return false;}

			try
			{
				foreach (System.IO.FileInfo fi in dii.GetFiles())
				{ // fuer alle Files im aktuellen Directory
					f.Add(fi);
				}
			}
			catch{return false;}

			return true;
		}

		
		//
		// Summary:
		//		Lest alle Files im angegebenen Directory.
		//		Berschreibt die angegebene Liste !!!
		//
		// Parameter:
		//		path	= Pfad.

		//
		// Return:
		//		true	= Alles Ok.
		//		false	= Fehler, Pfad existiert nicht oder anderer Fehler.
		//		
		public static bool GetFiles(string path,ArrayList f,string[] ignore)
		{
			// GetFiles checks the ignore list only against the start folder.
			if(!Directory.Exists(path)) return false;

			if(Ignore(path,ignore)) return false;

			System.IO.DirectoryInfo dii;
			try{dii = new System.IO.DirectoryInfo(path);}
			catch{return false;}

			try
			{
				foreach (System.IO.FileInfo fi in dii.GetFiles())
				{ // fuer alle Files im aktuellen Directory
					f.Add(fi);
				}
			}
			catch{return false;}

			return true;
		}

		//
		// Summary:
		//		Lest alle Files und Directories (auch in den Unterverzeichnissen) im
		//		angegebenen Directory.
		//		Berschreibt die angegebenen Listen !!!
		//
		// Parameter:
		//		path	= Pfad.
		//		f		= Liste fuer alle Files.
		//		d		= Liste fuer alle Directories.
		//
		// Return:
		//		true	= Alles Ok.
		//		false	= Fehler, Pfad existiert nicht oder anderer Fehler.
		//		
		public static bool GetFilesDirs_SubDirs(string path, ArrayList f,ArrayList d,string[] ignore)
		{
			if(!Directory.Exists(path)) return false;
			
			if(Ignore(path,ignore)) return false;

			System.IO.DirectoryInfo dii;
			try{dii = new System.IO.DirectoryInfo(path);}
			catch{return false;}

			try
			{
				foreach (System.IO.DirectoryInfo dinfo in dii.GetDirectories())
				{ // fuer alle Directories
					if(!Ignore(dinfo.FullName,ignore))
					{
						d.Add(dinfo);
					}
					// The recursive result is discarded. An ignored subfolder returns false at its
					// Ignore check, so its contents are skipped; an unreadable one is skipped
					// silently while the walk continues.
					GetFilesDirs_SubDirs(dinfo.FullName,f,d,ignore);
				}
			}
			catch{return false;}

			try
			{
				// The files of this folder are added after those of all its subfolders, whereas d
				// lists each folder before its children.
				foreach (System.IO.FileInfo fi in dii.GetFiles())
				{ // fuer alle Files im aktuellen Directory
					f.Add(fi);
				}
			}
			catch{return false;}

			return true;
		}

		//
		// Summary:
		//		Lest alle Directories (auch in den Unterverzeichnissen) im
		//		angegebenen Directory.
		//		Berschreibt die angegebene Liste !!!
		//
		// Parameter:
		//		path	= Pfad.
		//		d		= Liste fuer alle Directories.
		//
		// Return:
		//		true	= Alles Ok.
		//		false	= Fehler, Pfad existiert nicht oder anderer Fehler.
		//		
		public static bool GetDirs_SubDirs(string path,ArrayList d,string[] ignore)
		{
			if(!Directory.Exists(path)) return false;
			
			if(Ignore(path,ignore)) return false;

			System.IO.DirectoryInfo dii;
			try{dii = new System.IO.DirectoryInfo(path);}
			catch{return false;}

			try
			{
				foreach (System.IO.DirectoryInfo dinfo in dii.GetDirectories())
				{ // fuer alle Directories
					if(!Ignore(dinfo.FullName,ignore))
					{
						d.Add(dinfo);
					}
					// Recursion into an ignored folder returns false at once, so nothing below
					// that folder is listed.
					GetDirs_SubDirs(dinfo.FullName,d,ignore);
				}
			}
			catch{return false;}

			return true;
		}

		#endregion

		private static bool Ignore(string s,string[] ignore)
		{
			// Matches whole paths exactly after lower-casing both sides, with no prefix matching:
			// C:\Data\Tmp matches c:\data\tmp, but not C:\Data\Tmp\ or C:\Data\Tmp\sub.
			if(ignore == null) return false;
			foreach(string ss in ignore)
			{
				if(s.ToLower() == ss.ToLower()) return true;
			}
			return false;
		}
	
	
	}
}
