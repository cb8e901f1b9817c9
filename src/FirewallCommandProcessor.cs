/*
 * Adds or deletes an inbound TCP firewall rule named after the service type for the given port by
 * running netsh; in replace mode, an open deletes the matching rule before adding it again.
 */
namespace VALNEVIK.Huxley.Library.Setup
{
    /// <summary>
    /// Opens or closes the firewall for the service's port.
    /// </summary>
    internal class FirewallCommandProcessor(bool open) : ICommandProcessor
    {
        public ErrorLevel ExecuteCommand(Parameters parameters)
        {
            // Both open and close need the port, because it is part of the rule they match.
            if (string.IsNullOrEmpty(parameters.PortNumber))
            {
                return Program.Fail(ErrorConstants.MissingFirewallPortNoArgument, ErrorLevel.InvalidArguments);
            }

            var rule = $"rule name=\"Library {parameters.ServiceType}\" protocol=TCP localport={parameters.PortNumber}";
            var delete = "advfirewall firewall delete " + rule;
            if (open && parameters.Replace)
            {
                // The delete's exit code is ignored, so a replace with no existing rule still goes
                // on to the add.
                Program.RunTool("netsh", delete);
            }

            var done = Program.RunTool("netsh", open ? $"advfirewall firewall add {rule} dir=in action=allow" : delete);
            // Any nonzero exit from the netsh call maps to ServiceError.
            return done ? ErrorLevel.Success : ErrorLevel.ServiceError;
        }
    }
}
