/*
 * Creates or removes the Library folder tree under a root folder. Install and Repair read relative
 * folder names, one per line, from a structure file beside the executable. They create each folder
 * under the root and then grant the user full control over the whole tree through icacls.
 * Uninstall only deletes the root recursively. Install refuses an existing root unless forced,
 * while Repair always works on what is there.
 */
namespace VALNEVIK.Huxley.Library.Setup
{
    using System;
    using System.IO;

    /// <summary>
    /// Installs, repairs or uninstalls the Library under its root folder.
    /// </summary>
    internal class LibraryCommandProcessor(LibraryCommandProcessor.Operation operation) : ICommandProcessor
    {
        private const string StructureFile = "LibraryStructure.txt";

        /// <summary> What the processor does to the Library. </summary>
        internal enum Operation
        {
            Install,
            Repair,
            Uninstall
        }

        public ErrorLevel ExecuteCommand(Parameters parameters)
        {
            var root = parameters.RootFolder;
            var user = parameters.LibraryUserName;
            if (string.IsNullOrEmpty(root))
            {
                return Program.Fail(ErrorConstants.MissingLibraryRootFolderArgument, ErrorLevel.InvalidArguments);
            }

            // Uninstall needs only the root, and a root that is already gone still counts as
            // success.
            if (operation == Operation.Uninstall)
            {
                if (Directory.Exists(root))
                {
                    // If the delete fails for lack of access, UnauthorizedAccessException reaches
                    // Main, which returns NotEnoughPermissions.
                    Directory.Delete(root, true);
                }

                return ErrorLevel.Success;
            }

            if (string.IsNullOrEmpty(user))
            {
                return Program.Fail(ErrorConstants.MissingRootFolderUserSpecificationError, ErrorLevel.InvalidArguments);
            }

            var structure = Path.Combine(AppContext.BaseDirectory, StructureFile);
            if (!File.Exists(structure))
            {
                var message = string.Format(ErrorConstants.MissingLibraryFolderSetSpecificationError, StructureFile);
                return Program.Fail(message, ErrorLevel.LibraryError);
            }

            if (operation == Operation.Install && Directory.Exists(root) && !parameters.ForceRootFolder)
            {
                return Program.Fail(string.Format(ErrorConstants.RootFolderExistsError, root), ErrorLevel.LibraryError);
            }

            // CreateDirectory does nothing for folders that exist, so Repair rebuilds only the
            // missing ones; after "data" is deleted, only it is recreated. A blank line combines
            // to the root itself.
            foreach (var folder in File.ReadAllLines(structure))
            {
                Directory.CreateDirectory(Path.Combine(root, folder));
            }

            // (OI)(CI)F gives full control that files and subfolders inherit, and /T applies it to
            // items already present. The paths are quoted so that spaces survive.
            var granted = Program.RunTool("icacls", $"\"{root}\" /grant \"{user}:(OI)(CI)F\" /T");
            return granted ? ErrorLevel.Success : ErrorLevel.LibraryError;
        }
    }
}
