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
        private int unusedKeys;

        public ConnectEventArgs(bool pconnected, bool pauthenticated, int punusedKeys)
        {
            this.connected = pconnected;
            this.authenticated = pauthenticated;
            this.unusedKeys = punusedKeys;
        }

        /// <summary>
        /// Dump keys the device can still use: 10 for a device that needs none, else the number
        /// of unused stored keys.
        /// </summary>
        public int UnusedKeys
        {
            get { return this.unusedKeys; }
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
