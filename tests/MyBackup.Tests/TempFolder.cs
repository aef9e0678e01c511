using System;
using System.IO;
using Xunit;

// Make and the forms call Application.DoEvents: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyBackup.Tests
{
	/// <summary>
	/// A made-up folder under the temporary folder, removed after each test.
	/// </summary>
	public class TempFolder : IDisposable
	{
		protected readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		protected string Write(string name, string text)
		{
			string path = P(name);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, text);
			return path;
		}

		protected string P(string name)
		{
			return Path.Combine(root, name);
		}

		public void Dispose()
		{
			if(Directory.Exists(root)) Directory.Delete(root, true);
		}
	}
}
