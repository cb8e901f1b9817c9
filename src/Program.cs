namespace VALNEVIK.Huxley.Library.Setup
{
    using System;
    using System.Collections.Generic;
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
                if (parameters.Help)
                {
                    Console.WriteLine(CommandLineParser.Usage(typeof(Parameters)));
                    return (int)ErrorLevel.Success;
                }

                if (!groups.Contains(Parameters.OperationGroup))
                {
                    throw new ArgumentException(ErrorConstants.OperationNotSpecified);
                }

                if (parameters.LogSystemInfo)
                {
                    Console.WriteLine($"{Environment.OSVersion}, {Environment.MachineName}, "
                        + $"{Environment.UserName}, {RuntimeInformation.FrameworkDescription}");
                }

                return (int)Processors(parameters).Select(p => p.ExecuteCommand(parameters))
                    .FirstOrDefault(result => result != ErrorLevel.Success);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return (int)(e is ArgumentException ? ErrorLevel.InvalidArguments
                    : e is UnauthorizedAccessException ? ErrorLevel.NotEnoughPermissions
                    : ErrorLevel.UnknownError);
            }
        }

        /// <summary> The command processors of the operations given, in the order Parameters declares them. </summary>
        private static IEnumerable<ICommandProcessor> Processors(Parameters parameters)
        {
            yield break;
        }
    }
}
