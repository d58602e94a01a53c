/*
 * Wraps a message's raw bytes for event handlers; the constructor and setter keep the given array
 * itself, not a copy.
 */
using System;

namespace USBBase
{
    public class MessageEventArgs : EventArgs
    {
        private byte[] msg;

        public MessageEventArgs(byte[] pMsg)
        {
            this.msg = pMsg;
        }

        public byte[] Msg
        {
            get { return msg; }
            set { msg = value; }
        }
    }
}
