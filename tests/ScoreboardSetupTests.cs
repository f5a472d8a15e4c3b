/*
 * Runs the scoreboard setup action's Install with an install context built from "key=value"
 * parameters and checks the InstallException message for a missing targetsite and for a missing
 * db.
 */
using System.Collections;
using System.Configuration.Install;
using Scoreboard.WebServices.Setup;
using Xunit;

namespace FrontEnd.Tests
{
    public class ScoreboardSetupTests
    {
        /// <summary>
        /// Passing a null log file path gives the context no log file; Assert.Throws returns the
        /// exception and fails the test if Install throws nothing or some other type.
        /// </summary>
        static InstallException Install(params string[] parameters)
        {
            ScoreboardSetupAction action = new ScoreboardSetupAction();
            action.Context = new InstallContext(null, parameters);
            return Assert.Throws<InstallException>(() => action.Install(new Hashtable()));
        }

        [Fact]
        public void InstallRefusesAMissingSiteOrDatabase()
        {
            Assert.Equal("IIS Site Name Not Specified!", Install("db=Server=x").Message);
            Assert.Equal("You did not specify a database to use!", Install("targetsite=W3SVC/1").Message);
        }
    }
}
