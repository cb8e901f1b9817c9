/*
 * Holds the fixed English message texts for argument and setup errors as internal constants in one
 * static class. Because they are const, their values are copied into each caller at compile time,
 * and being internal they are visible only inside this assembly. Most are complete sentences, but
 * FileDoesNotExist and MissingLibraryFolderSetSpecificationError are composite format strings that
 * each expect one argument.
 */
namespace VALNEVIK.Huxley.Library.Setup
{
    internal static class ErrorConstants
    {
        internal const string OperationNotSpecified 
            = "At least one Operation must be specified.";

        internal const string MissingLibraryRootFolderArgument 
            = "A library Root Folder was not specified.";

        internal const string MissingServiceNameArgument
            = "The service Name was not specified.";

        internal const string MissingServiceDescriptionArgument
            = "The service Description was not specified.";

        internal const string MissingServicePathArgument
            = "The service Path was not specified.";

        /// <summary>
        /// Format string where {0} takes the file path, so it must go through string.Format or a
        /// similar call with one argument; if printed unformatted, the braces appear literally.
        /// </summary>
        internal const string FileDoesNotExist
            = "No file exists at Path '{0}'.";

        internal const string MissingServiceTypeArgument
            = "A Service Type was not specified";

        internal const string MissingFirewallPortNoArgument
            = "A firewall Port Number was not specified.";

        internal const string MissingUsernameArgument
            = "A Username for the service was not specified.";

        internal const string MissingPasswordArgument
            = "A Password for the service was not specified"; 

        internal const string MissingVersionArgument
            = "The Version of the versioned service was not specified.";

        internal const string MissingCountryArgument
            = "The Country for the service was not specified.";

        internal const string MissingConfigArgument
            = "The Config for the service was not specified.";

        internal const string MissingRootFolderSpecificationError 
            = "No Root Folder specified";

        internal const string MissingRootFolderUserSpecificationError
            = "No Root Folder user specified";

        internal const string ContextNotProvidedError 
            = "CommandProcessor must be injected with a context";

        /// <summary>
        /// Also a format string: {0} takes the name or path of the library structure definition
        /// file that could not be found.
        /// </summary>
        internal const string MissingLibraryFolderSetSpecificationError
            = "Library Structure Definition File '{0}' not found";

        /// <summary>
        /// Format string; {0} takes the root folder that exists already.
        /// </summary>
        internal const string RootFolderExistsError
            = "Library Root Folder '{0}' exists already; use force-root to install over it";
    }
}
