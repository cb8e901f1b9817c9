namespace VALNEVIK.Huxley.Library.Setup.Tests
{
    using System;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Runs the tool as a user does, through Program.Main; all tests stay here, as they share the
    /// console and the environment.
    /// </summary>
    public class ProgramTests
    {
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
            Assert.Equal(2, Run().Code);
            Assert.Equal(2, Run("--install", "--bogus").Code);
            Assert.Equal(2, Run("--open-firewall", "--service-type", "NoSuchService").Code);
        }

        [Fact]
        public void SystemInfoIsLoggedUnlessTurnedOff()
        {
            var root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Assert.Contains(Environment.MachineName, Run("--uninstall", "--root-folder", root).Output);
            var (code, output) = Run("-u", "--root-folder", root, "--log-info", "false");
            Assert.Equal(0, code);
            Assert.DoesNotContain(Environment.MachineName, output);
        }

        [Fact]
        public void InstallRepairAndUninstallTheLibrary()
        {
            var temp = Directory.CreateTempSubdirectory().FullName;
            var root = Path.Combine(temp, "library");
            var grants = Path.Combine(temp, "grants");
            Environment.SetEnvironmentVariable("ICACLS_GRANTS", grants);
            var install = new[] { "--install", "--root-folder", root, "--library-user", "alice" };
            Assert.Equal(2, Run("--install", "--root-folder", root).Code);
            Assert.Equal(0, Run(install).Code);
            Assert.All(new[] { "bin", "data", "logs" }, folder => Assert.True(Directory.Exists(Path.Combine(root, folder))));
            Assert.Equal($"{root} alice:(OI)(CI)F", File.ReadAllText(grants).Trim());
            Assert.Equal(4, Run(install).Code);
            Assert.Equal(0, Run([.. install, "--force-root"]).Code);
            Directory.Delete(Path.Combine(root, "data"));
            Assert.Equal(0, Run("--repair", "--root-folder", root, "--library-user", "alice").Code);
            Assert.True(Directory.Exists(Path.Combine(root, "data")));
            Assert.Equal(0, Run("--uninstall", "--root-folder", root).Code);
            Assert.False(Directory.Exists(root));
        }
    }
}
