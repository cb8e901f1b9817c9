namespace VALNEVIK.Huxley.Library.Utilities.App
{
    /// <summary>
    /// Type of Windows service that a firewall port is opened or closed for
    /// </summary>
    public enum Win32ServiceType
    {
        WebServer
    }
}
