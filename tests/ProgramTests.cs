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
    }
}
