/*
 * Defines what a USB link offers: starting, stopping, sending text, queries for connection and
 * identifiers, and connect and message events.
 */
using System;

namespace USBBase
{
    namespace Interfaces
        {
            public interface IUSB
            {
                event EventHandler<ConnectEventArgs> RaiseConnectEvent;
                event EventHandler<MessageEventArgs> RaiseMsgEvent;

                /// <summary>
                /// Interface members are public, so any caller can raise these events.
                /// </summary>
                void OnRaiseConnectEvent(ConnectEventArgs e);
                void OnRaiseMsgEvent(MessageEventArgs e);
                void Start();
                void Stop();
                bool Send(string msg);
                string getPotato();
                string getUID();
                bool isConnected();
            }
        }
}
