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

} // ns-end
