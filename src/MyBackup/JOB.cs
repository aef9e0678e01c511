namespace MyBackup
{
	/// <summary>
	/// One backup job, as BackupJobForm loads and saves it.
	/// </summary>
	public class JOB
	{
		public string from;
		public string to;
		public bool all;
		public bool newer;
		public bool different;
		public bool delete;
		public bool subdir;
		public string[] ignore;
	}
}
