using System;
using System.Collections;
using System.Configuration.Install;
using Scoreboard.WebServices.Setup;

namespace InstallerHost
{
    /// <summary>
    /// Does installutil's part for the custom action, which Mono's installutil cannot create:
    /// the command line's name=value parameters become the action's InstallContext.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            ScoreboardSetupAction action = new ScoreboardSetupAction();
            action.Context = new InstallContext(null, args);
            try
            {
                action.Install(new Hashtable());
                Console.WriteLine("Install completed.");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Install stopped: " + ex.GetType().FullName + ": " + ex.Message);
                return 1;
            }
        }
    }
}
