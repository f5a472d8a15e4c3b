/*
 * Starts the updater by running its form on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace CyvoFen.DatabaseUpdater
{
	internal static class Program
	{
		[STAThread]
		public static void Main()
		{
			Application.Run(new Main());
		}
	}
}
