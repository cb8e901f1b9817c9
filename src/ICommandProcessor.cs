namespace VALNEVIK.Huxley.Library.Setup
{
    /// <summary>
    /// Provides all know Command Processors
    /// </summary>
    internal interface ICommandProcessor
    {
        /// <summary> Execute the Command Processor</summary>
        /// <param name="parameters">The parameters to use when executing the Command Processor</param>
        /// <returns>The return code from the execution (usually an ErrorLevel)</returns>
        ErrorLevel ExecuteCommand(Parameters parameters);
    }
}
