using System;
using System.IO;

namespace MyTools
{
	public delegate CopyFileCallbackAction CopyFileCallback(FileInfo source, FileInfo destination, Object state, long totalFileSize, long totalBytesTransferred);

	[Flags()] public enum CopyFileOptions
	{
		None = 0,
		FailIfDestinationExists = 1,
		Restartable = 2,
		AllowDecryptedDestination = 8,
		All = Restartable | FailIfDestinationExists | AllowDecryptedDestination,
	}

	public enum CopyFileCallbackAction
	{
		Continue = 0,
		Cancel = 1,
		Stop = 2,
		Quiet = 3,
	}

	/// <summary>
	/// Copies a file in chunks in managed code and reports failure by returning false, never by
	/// throwing. Restartable and AllowDecryptedDestination have no meaning here and are accepted.
	/// </summary>
	public class FileRoutines
	{
		public static bool CopyFile(FileInfo source, FileInfo destination)
		{
			return CopyFile(source, destination, CopyFileOptions.None, null, null);
		}

		public static bool CopyFile(FileInfo source, FileInfo destination, CopyFileOptions options, CopyFileCallback callback, Object state)
		{
			// CreateNew fails on an existing destination and leaves that file alone.
			FileMode mode = (options & CopyFileOptions.FailIfDestinationExists) != 0 ? FileMode.CreateNew : FileMode.Create;
			CopyFileCallbackAction action = CopyFileCallbackAction.Continue;
			try
			{
				using(FileStream from = source.OpenRead())
				using(FileStream to = new FileStream(destination.FullName, mode, FileAccess.Write))
				{
					byte[] buffer = new byte[65536];
					long copied = 0;
					int n;
					while((n = from.Read(buffer, 0, buffer.Length)) > 0)
					{
						to.Write(buffer, 0, n);
						copied += n;
						if(callback == null) continue;
						action = callback(source, destination, state, from.Length, copied);
						if(action == CopyFileCallbackAction.Quiet) callback = null;
						else if(action != CopyFileCallbackAction.Continue) break;
					}
				}
				if(action == CopyFileCallbackAction.Cancel) destination.Delete();
			}
			catch{return false;}
			return action != CopyFileCallbackAction.Cancel && action != CopyFileCallbackAction.Stop;
		}
	}

} // ns-end
