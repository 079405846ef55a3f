// Stand-in for the host SIP server's Microsoft.Rtc.Sip.CompilerErrorException: what
// ApplicationManifest.Compile throws for a manifest with faults, one message a fault.
namespace Microsoft.Rtc.Sip
{
    using System;

    public class CompilerErrorException : Exception
    {
        private readonly string[] errorMessages;

        public CompilerErrorException( string[] errorMessages )
            : base( "The application manifest has " + errorMessages.Length + " error(s)." )
        {
            this.errorMessages = errorMessages;
        }

        public string[] ErrorMessages
        {
            get { return errorMessages; }
        }
    }
}
