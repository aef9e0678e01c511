/*
 * Starts the application with MainForm as its window, on a single-threaded apartment.
 */
using System;
using System.Windows.Forms;

namespace MyBackup
{
	public class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}
	}
}
