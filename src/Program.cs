/*
 * Main parses the switches into Parameters, prints usage if help was asked for, and requires a
 * switch from the operation group. It may log system info, then runs the processor of each
 * operation switch given, in a fixed order. Processors share Fail and RunTool: Fail prints an
 * error to standard error and passes its code through, and RunTool runs an external tool to
 * completion and reports whether it exited with zero. Exceptions are turned into exit codes in the
 * single catch.
 */
namespace VALNEVIK.Huxley.Library.Setup
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using VALNEVIK.Huxley.VersionIndependent.Utilities.App.CommandLineApplication;

    /// <summary>
    /// Start of the setup tool: reads the switches and runs the operations given.
    /// </summary>
    internal static class Program
    {
        /// <returns>The ErrorLevel of the run</returns>
        internal static int Main(string[] args)
        {
            try
            {
                var parameters = new Parameters();
                var groups = CommandLineParser.Parse(args, parameters);
                // Help is checked before the operation group, so "-?" alone succeeds.
                if (parameters.Help)
                {
                    Console.WriteLine(CommandLineParser.Usage(typeof(Parameters)));
                    return (int)ErrorLevel.Success;
                }

                // With no operation switch, the ArgumentException thrown here ends as
                // InvalidArguments.
                if (!groups.Contains(Parameters.OperationGroup))
                {
                    throw new ArgumentException(ErrorConstants.OperationNotSpecified);
                }

                // This runs before any processor, so the info is printed even when the operation
                // then fails.
                if (parameters.LogSystemInfo)
                {
                    Console.WriteLine($"{Environment.OSVersion}, {Environment.MachineName}, "
                        + $"{Environment.UserName}, {RuntimeInformation.FrameworkDescription}");
                }

                var processors = new (bool Given, ICommandProcessor Processor)[]
                {
                    (parameters.OpInstall, new LibraryCommandProcessor(LibraryCommandProcessor.Operation.Install)),
                    (parameters.OpUninstall, new LibraryCommandProcessor(LibraryCommandProcessor.Operation.Uninstall)),
                    (parameters.OpRepair, new LibraryCommandProcessor(LibraryCommandProcessor.Operation.Repair)),
                    (parameters.OpOpenFirewall, new FirewallCommandProcessor(true)),
                    (parameters.OpCloseFirewall, new FirewallCommandProcessor(false)),
                };
                // Processors run lazily in array order (install, uninstall, repair, open, close),
                // and FirstOrDefault stops at the first non-success result, so later operations
                // are skipped. If all succeed, the result is default(ErrorLevel), numeric 0.
                return (int)processors.Where(p => p.Given).Select(p => p.Processor.ExecuteCommand(parameters))
                    .FirstOrDefault(result => result != ErrorLevel.Success);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                // ArgumentException covers unknown switches, missing values, bad enum names and a
                // missing operation.
                return (int)(e is ArgumentException ? ErrorLevel.InvalidArguments
                    : e is UnauthorizedAccessException ? ErrorLevel.NotEnoughPermissions
                    : ErrorLevel.UnknownError);
            }
        }

        /// <summary> Prints the message to standard error and returns the ErrorLevel. </summary>
        internal static ErrorLevel Fail(string message, ErrorLevel errorLevel)
        {
            Console.Error.WriteLine(message);
            return errorLevel;
        }

        /// <summary> Runs a system tool and tells whether it exited 0. </summary>
        internal static bool RunTool(string fileName, string arguments)
        {
            // The tool is found by name through the process environment; this blocks until it
            // exits, and its output goes straight to the console.
            using var process = Process.Start(fileName, arguments);
            process.WaitForExit();
            return process.ExitCode == 0;
        }
    }
}
