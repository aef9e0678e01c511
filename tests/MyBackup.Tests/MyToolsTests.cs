/*
 * Tests helpers from the MyTools namespace on real files in a temporary folder. They cover folder
 * listing with an ignore list, copying through IO_misc and FileRoutines.CopyFile, date and content
 * comparison, random numbers and two time helpers. Names reduces the listed entries to sorted
 * names, so the checks ignore listing order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MyTools;
using Xunit;

namespace MyBackup.Tests
{
	public class MyToolsTests : TempFolder
	{
		static string[] Names(ArrayList list)
		{
			// Each item is cast to FileSystemInfo, so the lists that AllFiles fills must hold
			// objects of that type.
			return list.Cast<FileSystemInfo>().Select(i => i.Name).OrderBy(s => s).ToArray();
		}

		[Fact]
		public void AllFilesListsOneLevelOrRecursivelyWithoutIgnoredFolders()
		{
			Write("f1.txt", "1");
			Write("d1/f2.txt", "2");
			Write("d1/dd/f3.txt", "3");
			Write("ign/f4.txt", "4");
			// The entry is upper case while the folder is "ign". The expected names leave out ign
			// and f4.txt, so the match ignores case.
			string[] ignore = { P("IGN") };
			ArrayList f = new ArrayList(), d = new ArrayList();

			// The one-level listing gives f1.txt and d1 but nothing inside d1.
			Assert.True(AllFiles.GetFilesDirs(root, f, d, ignore));
			Assert.Equal(new[] { "f1.txt" }, Names(f));
			Assert.Equal(new[] { "d1" }, Names(d));

			f.Clear(); d.Clear();
			// The recursive variant adds f2.txt, f3.txt and folder dd, but still skips ign.
			Assert.True(AllFiles.GetFilesDirs_SubDirs(root, f, d, ignore));
			Assert.Equal(new[] { "f1.txt", "f2.txt", "f3.txt" }, Names(f));
			Assert.Equal(new[] { "d1", "dd" }, Names(d));

			// A missing folder gives false instead of throwing, and a null ignore list is
			// accepted.
			Assert.False(AllFiles.GetFiles(P("missing"), f, null));
		}

		[Fact]
		public void DateiKopierenOverwritesReadOnlyTargetAndFailsInMissingFolder()
		{
			string from = Write("a.txt", "new");
			string to = Write("b.txt", "old");
			// Even with a read-only target, DateiKopieren succeeds and replaces the content.
			File.SetAttributes(to, FileAttributes.ReadOnly);

			Assert.True(IO_misc.DateiKopieren(from, to));
			Assert.Equal("new", File.ReadAllText(to));

			// File.Copy fails twice, then FileRoutines.CopyFile gives false.
			Assert.False(IO_misc.DateiKopieren(from, P("missing/b.txt")));
		}

		[Fact]
		public void DateiNeuerAndDateienGleichRules()
		{
			string a = Write("a.txt", "a");
			string b = Write("b.txt", "bb");
			DateTime t = new DateTime(2020, 1, 1);
			File.SetLastWriteTime(a, t);
			File.SetLastWriteTime(b, t);
			// Equal write times do not count as newer. One second later, a is newer, but the check
			// does not hold the other way round.
			Assert.False(IO_misc.DateiNeuer(a, b));
			File.SetLastWriteTime(a, t.AddSeconds(1));
			Assert.True(IO_misc.DateiNeuer(a, b));
			Assert.False(IO_misc.DateiNeuer(b, a));

			Assert.True(IO_misc.DateienGleich(a, a));
			// A path equals itself, while a and b differ in length (1 byte against 2).
			Assert.False(IO_misc.DateienGleich(a, b));
		}

		[Fact]
		public void CopyFileReportsProgressAndKeepsExistingDestination()
		{
			// With 200000 bytes the copy reports progress more than once. The callback gets the
			// state object, the total size and the bytes done so far.
			FileInfo from = new FileInfo(Write("big.bin", new string('x', 200000)));
			FileInfo to = new FileInfo(P("copy.bin"));
			List<long> progress = new List<long>();
			object state = new object();

			Assert.True(FileRoutines.CopyFile(from, to, CopyFileOptions.None, (s, d, st, total, done) =>
			{
				Assert.Same(state, st);
				Assert.Equal(200000, total);
				progress.Add(done);
				return CopyFileCallbackAction.Continue;
			}, state));
			// The last callback reports all 200000 bytes as done.
			Assert.Equal(200000, progress.Last());
			Assert.True(progress.Count > 1);
			Assert.Equal(File.ReadAllText(from.FullName), File.ReadAllText(to.FullName));

			FileInfo existing = new FileInfo(Write("existing.bin", "keep"));
			// FailIfDestinationExists makes CopyFile return false and leaves the existing file
			// untouched. A null callback and null state are accepted.
			Assert.False(FileRoutines.CopyFile(from, existing, CopyFileOptions.FailIfDestinationExists, null, null));
			Assert.Equal("keep", File.ReadAllText(existing.FullName));
		}

		[Fact]
		public void CopyFileCallbackCanCancelStopOrQuiet()
		{
			FileInfo from = new FileInfo(Write("big.bin", new string('x', 200000)));
			FileInfo cancelled = new FileInfo(P("cancelled.bin"));
			FileInfo stopped = new FileInfo(P("stopped.bin"));
			FileInfo quiet = new FileInfo(P("quiet.bin"));
			int calls = 0;

			// Cancel makes CopyFile return false and leaves no target file.
			Assert.False(FileRoutines.CopyFile(from, cancelled, CopyFileOptions.None, (s, d, st, total, done) => CopyFileCallbackAction.Cancel, null));
			Assert.False(File.Exists(cancelled.FullName));

			// Stop also returns false, but it leaves a partial file shorter than the source.
			Assert.False(FileRoutines.CopyFile(from, stopped, CopyFileOptions.None, (s, d, st, total, done) => CopyFileCallbackAction.Stop, null));
			Assert.True(new FileInfo(stopped.FullName).Length < 200000);

			// Quiet lets the copy finish with true but stops further callbacks, so the callback
			// runs once.
			Assert.True(FileRoutines.CopyFile(from, quiet, CopyFileOptions.None, (s, d, st, total, done) => { calls++; return CopyFileCallbackAction.Quiet; }, null));
			Assert.Equal(1, calls);
			Assert.Equal(200000, new FileInfo(quiet.FullName).Length);
		}

		[Fact]
		public void MyRandomStaysWithinItsBounds()
		{
			MyRandom rnd = new MyRandom();
			HashSet<long> seen = new HashSet<long>();
			// After 1000 draws, every value from 1 to 6 has appeared, so both bounds of iRandom
			// are inclusive. fRandom stays within 2 to 3.
			for(int i = 0; i < 1000; i++)
			{
				seen.Add(rnd.iRandom(1, 6));
				float f = rnd.fRandom(2, 3);
				Assert.InRange(f, 2, 3);
			}
			Assert.Equal(new long[] { 1, 2, 3, 4, 5, 6 }, seen.OrderBy(x => x));
		}

		[Fact]
		public void TTimeSpanComputesDifferencesAndFormats()
		{
			TimeSpan t1 = new TimeSpan(1, 0, 0), t2 = new TimeSpan(2, 1, 5);
			// t2 minus t1 is 1 h 1 min 5 s, which is 3665 s. That gives 61 whole minutes and 1
			// whole hour, so the minute and hour differences truncate.
			Assert.Equal(3665, TTimeSpan.SecDiff(t1, t2));
			Assert.Equal(61, TTimeSpan.MinDiff(t1, t2));
			Assert.Equal(1, TTimeSpan.HourDiff(t1, t2));
			Assert.Equal("01:01:05", TTimeSpan.HMS_ToString(t1, t2));
			// HM_ToString takes seconds: 3665 gives 01:01, dropping the 5 seconds.
			Assert.Equal("01:01", TTimeSpan.HM_ToString(3665));
			DateTime day = new DateTime(2020, 5, 6, 23, 0, 0);
			// The date of day is kept and its time of day is replaced by t2.
			Assert.Equal(new DateTime(2020, 5, 6, 2, 1, 5), TTimeSpan.CombineDateAndTime(t2, day));
			// With dates one day apart, 86400 s are added to the 3665 s time difference.
			Assert.Equal(86400 + 3665, TTimeSpan.SecDiff(t1, t2, day, day.AddDays(1)));
			TimeSpan zeit;
			DateTime date;
			// Splits day into its time of day, 23:00, and its date at midnight.
			TTimeSpan.GetSpanAndTime(day, out zeit, out date);
			Assert.Equal(new TimeSpan(23, 0, 0), zeit);
			Assert.Equal(day.Date, date);
		}

		[Fact]
		public void TTimeMeasuresAndFormatsDuration()
		{
			TTime t = new TTime();
			t.Start();
			// 90061 s is 1 d 1 h 1 min 1 s, so Duration reads "1 01:01:01" right after Start, and
			// a timeout of 3600 s has already passed.
			t.SubSEC(90061);
			Assert.Equal("1 01:01:01", t.Duration());
			Assert.True(t.TimeOutSEC(3600));
			// After Never, even a timeout of 1 s is reported as not reached.
			t.Never();
			Assert.False(t.TimeOutSEC(1));
		}
	}
}
