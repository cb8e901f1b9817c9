/*
 * Declares the setup tool's command-line options as settable properties, each tagged with a
 * CommandLineArgument attribute that gives a long name, a short alias, help text and further
 * values. Five boolean switches carry the OperationGroup label, which makes them the operation
 * set, and ErrorConstants.OperationNotSpecified says that at least one of them must be given.
 * ICommandProcessor.ExecuteCommand receives an instance of this class as its input.
 */
namespace VALNEVIK.Huxley.Library.Setup
{
    using VALNEVIK.Huxley.VersionIndependent.Utilities.App.CommandLineApplication;
    using Library.Utilities.App;

    internal class Parameters
    {
        /// <summary>
        /// This label is passed to each of the five operation attributes below. It is declared
        /// const because attribute arguments must be compile-time constants.
        /// </summary>
        public const string OperationGroup = "Operation";

        [CommandLineArgument(
            "install",
            "i",
            "Sets up the Library",
            OperationGroup)]
        public bool OpInstall { get; set; }

        [CommandLineArgument(
            "uninstall",
            "u",
            "Removes the Library",
            OperationGroup)]
        public bool OpUninstall { get; set; }

        [CommandLineArgument(
            "repair",
            "r",
            "Repair the Library.",
            OperationGroup)]
        public bool OpRepair { get; set; }

        [CommandLineArgument(
            "open-firewall",
            "of",
            "Open the firewall for the given port",
            OperationGroup)]
        public bool OpOpenFirewall { get; set; }

        [CommandLineArgument(
            "close-firewall",
            "cf",
            "Closes the firewall for the given port",
            OperationGroup)]
        public bool OpCloseFirewall { get; set; }

        /// <summary>
        /// Help uses the longer attribute overload and passes null instead of a group, so it stands
        /// outside the operation set.
        /// </summary>
        [CommandLineArgument(
            "help",
            "?",
            "Display help information.",
            null, true, typeof(Flag), true, "")]
        public bool Help { get; set; }

        [CommandLineArgument(
            "replace",
            "",
            "For Firewall rules, replaces existing matching rules.",
            false, true, typeof(Flag), true, "")]
        public bool Replace { get; set; }

        [CommandLineArgument(
            "log-info",
            "",
            "Log System Info when run",
            true, "")]
        public bool LogSystemInfo { get; set; }

        /// <summary>
        /// Held as a string. RootFolderExistsError tells the user to pass force-root when this
        /// folder already exists.
        /// </summary>
        [CommandLineArgument(
            "root-folder",
            "rf",
            "The root folder for the Library",
            "", "")]
        public string RootFolder { get; set; }

        [CommandLineArgument(
            "force-root",
            "fr",
            "Force a change to the specified Library Root Folder. ",
            null, true, typeof(Flag), true, "")]
        public bool ForceRootFolder { get; set; }

        [CommandLineArgument(
            "library-user",
            "lu",
            "The user for the Library",
            "", "")]
        public string LibraryUserName { get; set; }

        /// <summary>
        /// The value after the help text is "Debug", and the help text offers Debug or Release as
        /// example values.
        /// </summary>
        [CommandLineArgument(
            "config",
            "cfg",
            "Config (e.g. Debug or Release)", "Debug", "")]
        public string Config { get; set; }

        #region Create/Remove Service

        /// <summary>
        /// The value after the help text is AccountType.LocalSystem, which is also value 0 of the
        /// nested enum.
        /// </summary>
        [CommandLineArgument(
            "account",
            "acc",
            "The Account Type to use",
            AccountType.LocalSystem, "")]
        public AccountType Account { get; set; }

        [CommandLineArgument(
            "username",
            "user",
            "The User Name for the Service",
            "", "")]
        public string UserName { get; set; }

        [CommandLineArgument(
            "service-type",
            "type",
            "The Type of Service to open the port for",
            Win32ServiceType.WebServer, "")]
        public Win32ServiceType ServiceType { get; set; }

        /// <summary>
        /// The port is kept as a string, not a number, so any numeric check is left to the code
        /// that reads it.
        /// </summary>
        [CommandLineArgument(
            "service-port",
            "port",
            "Service Port number", "", "")]
        public string PortNumber { get; set; }

        [CommandLineArgument(
            "service-version",
            "version",
            "The Version for the Service",
            "", "")]
        public string Version { get; set; }

        #endregion

        /// <summary>
        /// Nested enum, so outside code must write Parameters.AccountType. Its members take
        /// implicit values 0 to 3 in declaration order, which makes LocalSystem the default value.
        /// </summary>
        public enum AccountType
        {
            LocalSystem,
            LocalService,
            NetworkService,
            User
        }
    }
}
