/*
 * Tests Backup.Make end to end in a fresh temporary folder, with one test per copy mode and one
 * with a missing target. It also drives the job dialog and the main window through their controls.
 * NewBackup creates src and dst and points a Backup at them. Each test then sets only the flags it
 * needs and checks both the result lists and the files on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MyBackup.Tests
{
	public class BackupTests : TempFolder
	{
		Backup NewBackup()
		{
			Directory.CreateDirectory(P("src"));
			Directory.CreateDirectory(P("dst"));
			Backup backup = new Backup();
			backup.quelle_pfad = P("src");
			backup.ziel_pfad = P("dst");
			return backup;
		}

		static void Same(System.Collections.Generic.IEnumerable<string> expected, System.Collections.Generic.IEnumerable<string> actual)
		{
			// Sorting both sides makes the check independent of the order in which Make walks the
			// folders.
			Assert.Equal(expected.OrderBy(s => s), actual.OrderBy(s => s));
		}

		[Fact]
		public void AllWithSubfoldersSkipsIgnoredFolderAndDeletesWhatSourceLacks()
		{
			Write("src/a.txt", "a");
			Write("src/sub/b.txt", "b");
			Write("src/skip/c.txt", "c");
			Write("dst/extra.txt", "e");
			Write("dst/old/d.txt", "d");
			Write("dst/skip/keep.txt", "k");
			Backup backup = NewBackup();
			backup.bAllesKopieren = true;
			backup.bMitUnterverzeichnissen = true;
			backup.bZuvieleZielDateienUndVerzeichnisseLoeschen = true;
			// The second entry lies outside the source and must not keep dst/old from deletion.
			backup.ignore = new string[] { P("src/skip"), P("xyz/old") };

			backup.Make();

			// src/skip is ignored, so c.txt is neither copied nor listed as not copied, and
			// dst/skip with keep.txt survives the delete pass.
			Same(new[] { P("src/a.txt"), P("src/sub/b.txt") }, backup.copied_files);
			Assert.Empty(backup.not_copy);
			// extra.txt and dst/old are absent from the source, so they are deleted. d.txt is
			// listed as a deleted file as well as its folder being listed.
			Same(new[] { P("dst/extra.txt"), P("dst/old/d.txt") }, backup.files_del);
			Same(new[] { P("dst/old") }, backup.dirs_del);
			Assert.Equal("b", File.ReadAllText(P("dst/sub/b.txt")));
			Assert.True(File.Exists(P("dst/skip/keep.txt")));
			Assert.False(File.Exists(P("dst/skip/c.txt")));
			Assert.False(Directory.Exists(P("dst/old")));
		}

		[Fact]
		public void NewerWithoutSubfoldersReplacesOnlyOlderTargetsAndKeepsTargetFolders()
		{
			Write("src/old.txt", "new");
			Write("src/keep.txt", "src");
			Write("src/new.txt", "n");
			Write("src/sub/s.txt", "s");
			// The target old.txt is a day older than its source, so it is replaced. keep.txt is a
			// day newer, so it stays even though its text differs.
			File.SetLastWriteTime(Write("dst/old.txt", "old"), DateTime.Now.AddDays(-1));
			File.SetLastWriteTime(Write("dst/keep.txt", "dst"), DateTime.Now.AddDays(1));
			Write("dst/sub/t.txt", "t");
			Backup backup = NewBackup();
			backup.bNurNeuerKopieren = true;
			backup.bZuvieleZielDateienUndVerzeichnisseLoeschen = true;

			backup.Make();

			Same(new[] { P("src/old.txt"), P("src/new.txt") }, backup.copied_files);
			Assert.Equal("new", File.ReadAllText(P("dst/old.txt")));
			Assert.Equal("dst", File.ReadAllText(P("dst/keep.txt")));
			// Without subfolders, src/sub is neither copied nor compared, so dst/sub survives the
			// delete flag and dirs_del stays empty.
			Assert.False(File.Exists(P("dst/sub/s.txt")));
			Assert.True(File.Exists(P("dst/sub/t.txt")));
			Assert.Empty(backup.dirs_del);
			Assert.Empty(backup.not_copy);
		}

		[Fact]
		public void DifferentCopiesMissingAndChangedFiles()
		{
			// a.txt differs in length from its target ("longer" against "x") and b.txt has no
			// target, so both are copied.
			Write("src/a.txt", "longer");
			Write("src/b.txt", "b");
			Write("dst/a.txt", "x");
			Backup backup = NewBackup();
			backup.bNurVerschiedenKopieren = true;

			backup.Make();

			Same(new[] { P("src/a.txt"), P("src/b.txt") }, backup.copied_files);
			Assert.Equal("longer", File.ReadAllText(P("dst/a.txt")));
			Assert.Equal("b", File.ReadAllText(P("dst/b.txt")));
		}

		[Fact]
		public void FilesThatCannotBeCopiedAreListedAsNotCopied()
		{
			Write("src/a.txt", "a");
			Backup backup = NewBackup();
			// NewBackup does not create this folder, so copying a.txt fails and the file lands in
			// not_copy instead of raising an error.
			backup.ziel_pfad = P("missing");
			backup.bAllesKopieren = true;

			backup.Make();

			Same(new[] { P("src/a.txt") }, backup.not_copy);
			Assert.Empty(backup.copied_files);
		}

		static T Find<T>(Form form, string name) where T : Control
		{
			// Searches child controls recursively and takes the first match; it throws if no
			// control has that name.
			return (T)form.Controls.Find(name, true)[0];
		}

		[Fact]
		public void JobDialogLoadsTheJobAndOkSavesItLessTheRemovedFolder()
		{
			JOB job = new JOB();
			job.from = "/data/from";
			job.to = "/data/to";
			job.newer = true;
			job.delete = true;
			job.subdir = true;
			job.ignore = new string[] { "/data/from/a", "/data/from/b" };
			using(BackupJobForm form = new BackupJobForm())
			{
				form.daten = job;
				// The asserts below show that selecting entry 0 and clicking button5 removes
				// /data/from/a, and that button1 writes the job back.
				form.Show();
				Find<ListBox>(form, "listBox_ignore").SelectedIndex = 0;
				Find<Button>(form, "button5").PerformClick();
				Find<Button>(form, "button1").PerformClick();
			}

			Assert.Equal("/data/from", job.from);
			Assert.Equal("/data/to", job.to);
			Assert.False(job.all);
			Assert.True(job.newer);
			Assert.False(job.different);
			Assert.True(job.delete);
			Assert.True(job.subdir);
			Assert.Equal(new[] { "/data/from/b" }, job.ignore);
		}

		[Fact]
		public void MainWindowRunsTheJobAndListsWhatItCopied()
		{
			Write("src/a.txt", "a");
			Directory.CreateDirectory(P("dst"));
			using(MainForm form = new MainForm())
			{
				form.daten.from = P("src");
				form.daten.to = P("dst");
				form.daten.all = true;
				// The form is shown before the click so that the handler runs. Make finishes
				// inside the click, before the asserts read the file, the label and the list.
				form.Show();
				Find<Button>(form, "button2").PerformClick();

				Assert.Equal("a", File.ReadAllText(P("dst/a.txt")));
				Assert.Equal("Finished !", Find<Label>(form, "labelstatus").Text);
				Assert.Contains("Copied: " + P("src/a.txt"), Find<ListBox>(form, "listBox_result").Items.Cast<string>());
			}
		}
	}
}
