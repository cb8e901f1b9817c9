namespace VALNEVIK.Huxley.Library.Setup
{
    /// <summary>
    /// Error Level on return
    /// </summary>
    public enum ErrorLevel
    {
        /// <summary> Success </summary>
        Success = 0,
        /// <summary> Unknown Error</summary>
        UnknownError = 1,
        /// <summary> Invalid Arguments</summary>
        InvalidArguments = 2,
        /// <summary> Not enough permissions to run operation</summary>
        NotEnoughPermissions = 3,
        /// <summary> Error dealing with the Library</summary>
        LibraryError = 4,
        /// <summary> Error dealing with the Service</summary>
        ServiceError = 5
    }
}
