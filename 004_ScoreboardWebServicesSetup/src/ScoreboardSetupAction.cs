using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Configuration.Install;
using System.DirectoryServices;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web.Configuration;

namespace Scoreboard.WebServices.Setup
{
	/// <summary>
	/// RunInstaller(true) lets installutil and MSI custom actions find and run this class.
	/// </summary>
	[RunInstaller(true)]
	public class ScoreboardSetupAction : Installer
	{
		public override void Install(IDictionary stateSaver)
		{
			base.Install(stateSaver);

			string targetSite = this.Context.Parameters["targetsite"];
			string targetVDir = this.Context.Parameters["targetvdir"];
			string connectionString = this.Context.Parameters["db"];

			// targetvdir is not checked, so a missing value opens the configuration at "/".
			if (targetSite == null)
			{
				throw new InstallException("IIS Site Name Not Specified!");
			}

			if (connectionString == null)
			{
				throw new InstallException("You did not specify a database to use!");
			}

			this.ConfigureDatabase(targetSite, targetVDir, connectionString);

			// Runs only after the connection string has been saved, so a failed copy still leaves
			// the new database setting written.
			this.MoveSite();
		}

		private void MoveSite()
		{
			string sourceDir	= this.Context.Parameters["targetdir"];
			string targetDir	= @"C:\Program Files\CyvoFen\Live\WebRoot\"; 

			// check if this installation already exists
			if(!Directory.Exists(targetDir))
				Directory.CreateDirectory(targetDir);

			// do the move
			CopyRecursive(new DirectoryInfo(sourceDir), new DirectoryInfo(targetDir));

			// add ASPNET access to the WebRoot
			DirectorySecurity sec	= Directory.GetAccessControl(targetDir);

			// Each grant has its own try block so that a missing account name does not stop the
			// other grant; failures are silently ignored.
			try 
			{
				// use the "ASPNET" account to add permissions
				FileSystemAccessRule accessRule  
					= new FileSystemAccessRule("ASPNET",
						FileSystemRights.Modify,
						InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
						PropagationFlags.None,
						AccessControlType.Allow);

				// add the access rule and write it back to the folder
				sec.AddAccessRule(accessRule);
				Directory.SetAccessControl(targetDir, sec);

			} 
			catch (Exception) 
			{
			}

			// The same sec object still holds the ASPNET rule if it was added, so this save writes
			// both rules.
			try 
			{
				// use the "Network Service" account to add permissions
				FileSystemAccessRule accessRule  
					= new FileSystemAccessRule("Network Service",
					FileSystemRights.Modify,
					InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
					PropagationFlags.None,
					AccessControlType.Allow);

				// add the access rule and write it back to the folder
				sec.AddAccessRule(accessRule);
				Directory.SetAccessControl(targetDir, sec);
			} 
			catch (Exception) 
			{
			}

			// adjust virtual directory paths
			using DirectoryEntry root = new DirectoryEntry("IIS://localhost/W3SVC/1/Root/CyvoFenLive");
			// Must match targetDir in MoveSite, otherwise the virtual directory points away from
			// the copied files.
			root.Properties["Path"].Value = @"C:\Program Files\CyvoFen\Live\WebRoot\";
			root.CommitChanges();
			root.Close();
		}

		/// <summary>
		/// Existing files are overwritten, and target files with no source counterpart are left in
		/// place.
		/// </summary>
		private void CopyRecursive(DirectoryInfo source, DirectoryInfo target)
		{
			foreach(DirectoryInfo childDir in source.GetDirectories())
				CopyRecursive(childDir, target.CreateSubdirectory(childDir.Name));
			
			foreach(FileInfo fi in source.GetFiles())
				fi.CopyTo(Path.Combine(target.FullName, fi.Name), true);
		}

		private void ConfigureDatabase(string targetSite, string targetVDir, string connectionString)
		{
			//Note that all operations are performed on the the default web site
			using DirectoryEntry des = new DirectoryEntry("IIS://localhost/" + targetSite);

			//Open configuration of Web, e.g. http://localhost/Web
			Configuration cfg = WebConfigurationManager.OpenWebConfiguration("/" + targetVDir);

			//Add a new connection
			ConnectionStringSettings cnx = new ConnectionStringSettings();
			cnx.Name = "scoreboard";
			cnx.ConnectionString = connectionString;

			//Remove all existing connections
			cfg.ConnectionStrings.ConnectionStrings.Clear();

			//Add the new connection
			cfg.ConnectionStrings.ConnectionStrings.Add(cnx);
			// Save writes the connection strings section, which now holds only the entry named
			// "scoreboard".
			cfg.Save();
		}
	}
}
