/*
 * Runs the tool end to end through Program.Main. The tests check exit codes for argument errors,
 * Library install, repair and uninstall, and firewall open and close, and they read captured
 * standard output for help text and system info. The Library and firewall tests set ICACLS_GRANTS
 * and NETSH_RULES to temp paths. They then read back the files at those paths to see what each run
 * recorded.
 */
namespace VALNEVIK.Huxley.Library.Setup.Tests
{
    using System;
    using System.IO;
    using VALNEVIK.Huxley.VersionIndependent.Utilities.App.CommandLineApplication;
    using Xunit;

    /// <summary>
    /// Runs the tool as a user does, through Program.Main; all tests stay here, as they share the
    /// console and the environment.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Redirects Console.Out to a buffer and restores it in finally, so later tests print
        /// normally; standard error is not captured.
        /// </summary>
        private static (int Code, string Output) Run(params string[] args)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                return (Program.Main(args), output.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void HelpListsTheSwitches()
        {
            var (code, output) = Run("-?");
            Assert.Equal(0, code);
            Assert.Contains("--service-port, -port", output);
        }

        [Fact]
        public void ArgumentErrorsGiveInvalidArguments()
        {
            // The three cases are no arguments (no operation group), an unknown switch, and an
            // enum value that is not a declared name; each exits with 2.
            Assert.Equal(2, Run().Code);
            Assert.Equal(2, Run("--install", "--bogus").Code);
            Assert.Equal(2, Run("--open-firewall", "--service-type", "NoSuchService").Code);
        }

        [Fact]
        public void UsernameHasItsOwnShortSwitch()
        {
            var parameters = new Parameters();
            // Whole-argument matching sends "-user" to UserName and not to the uninstall switch.
            CommandLineParser.Parse(["-user", "bob"], parameters);
            Assert.Equal("bob", parameters.UserName);
            Assert.False(parameters.OpUninstall);
        }

        [Fact]
        public void SystemInfoIsLoggedUnlessTurnedOff()
        {
            // With logging on by default, the machine name is printed even though this run fails
            // for want of a port; "--log-info false" turns logging off.
            Assert.Contains(Environment.MachineName, Run("--open-firewall").Output);
            Assert.DoesNotContain(Environment.MachineName, Run("-of", "--log-info", "false").Output);
        }

        [Fact]
        public void InstallRepairAndUninstallTheLibrary()
        {
            var temp = Directory.CreateTempSubdirectory().FullName;
            var root = Path.Combine(temp, "library");
            var grants = Path.Combine(temp, "grants");
            Environment.SetEnvironmentVariable("ICACLS_GRANTS", grants);
            var install = new[] { "--install", "--root-folder", root, "--library-user", "alice" };
            // Without --library-user, install exits 2 before anything is created.
            Assert.Equal(2, Run("--install", "--root-folder", root).Code);
            Assert.Equal(0, Run(install).Code);
            Assert.True(Directory.Exists(Path.Combine(root, "logs")));
            Assert.Equal($"{root} alice:(OI)(CI)F", File.ReadAllText(grants).Trim());
            // The root now exists, so a plain install exits 4, and --force-root then lets it
            // through.
            Assert.Equal(4, Run(install).Code);
            Assert.Equal(0, Run([.. install, "--force-root"]).Code);
            Directory.Delete(Path.Combine(root, "data"));
            Assert.Equal(0, Run("--repair", "--root-folder", root, "--library-user", "alice").Code);
            Assert.True(Directory.Exists(Path.Combine(root, "data")));
            // "-u" uninstalls with only the root given and removes the whole tree.
            Assert.Equal(0, Run("-u", "--root-folder", root).Code);
            Assert.False(Directory.Exists(root));
        }

        [Fact]
        public void OpenAndCloseTheFirewall()
        {
            var rules = Path.Combine(Directory.CreateTempSubdirectory().FullName, "rules");
            Environment.SetEnvironmentVariable("NETSH_RULES", rules);
            var open = new[] { "--open-firewall", "--service-port", "8080" };
            var close = new[] { "--close-firewall", "--service-port", "8080" };
            // Without a port, both open and close exit 2.
            Assert.Equal(2, Run("--open-firewall").Code);
            Assert.Equal(0, Run(open).Code);
            Assert.Single(File.ReadAllLines(rules));
            // Replace deletes before adding, so the file still holds a single rule after the
            // second open.
            Assert.Equal(0, Run([.. open, "--replace"]).Code);
            Assert.Equal(["Library WebServer\tTCP\t8080\tdir=in action=allow"], File.ReadAllLines(rules));
            Assert.Equal(0, Run(close).Code);
            Assert.Empty(File.ReadAllLines(rules));
            // The rule is already gone, so a second close exits 5 from the failed netsh delete.
            Assert.Equal(5, Run(close).Code);
        }
    }
}
