using System;

namespace USBBase
{
    /// <summary>
    /// The device's buffer status letter: "P", "F" or "B".
    /// </summary>
    public class BufferStatusEventArgs : EventArgs
    {
        private string status;

        public BufferStatusEventArgs(string pstatus)
        {
            this.status = pstatus;
        }

        public string Status
        {
            get { return this.status; }
        }
    }
}
