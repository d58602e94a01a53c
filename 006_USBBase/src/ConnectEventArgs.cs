using System;

namespace USBBase
{
    /// <summary>
    /// Carries the link state in one event so handlers see connection and authentication together;
    /// both flags are writable, so a handler can change what later handlers read.
    /// </summary>
    public class ConnectEventArgs : EventArgs
    {
        private bool connected;
        private bool authenticated;

        public ConnectEventArgs(bool pconnected, bool pauthenticated)
        {
            this.connected = pconnected;
            this.authenticated = pauthenticated;
        }

        public bool Connected
        {
            get { return this.connected; }
            set { this.connected = value; }
        }

        public bool Authenticated
        {
            get { return this.authenticated; }
            set { this.authenticated = value; }
        }
    }
}
