// Stand-in for the USB HID library (UsbHid.UsbHidDevice) and the device behind it. The folder named
// by the environment variable USBHID_DEVICE holds the device: device.txt (product, firmware,
// serial, vid, pid, uid, potato as name=value lines) and its recordings D.txt, S.txt, G.txt (one
// 64-byte packet a line, as 128 hex digits; lines starting with # are skipped). With no folder set
// no device is plugged in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace UsbHid
{
    public class UsbHidDevice : IDisposable
    {
        public event Action OnConnected;
        public event Action OnDisConnected;
        public event Action<byte[]> DataReceived;

        private int vid;
        private int pid;
        private List<string> products;
        private Dictionary<string, string> settings;
        private volatile bool connected;
        private volatile bool halted;
        private bool armed;
        private bool validated;

        public UsbHidDevice(int pvid, int ppid)
        {
            this.vid = pvid;
            this.pid = ppid;
        }

        public bool IsDeviceConnected
        {
            get { return this.connected; }
        }

        public string SN { get { return setting("serial", "MT1200-000001"); } }
        public string Version { get { return setting("firmware", "110"); } }
        public string Product { get { return setting("product", "Mototest 1200"); } }

        public string DevicePath
        {
            get { return string.Format(@"\\?\hid#vid_{0:x4}&pid_{1:x4}#stand-in", this.vid, this.pid); }
        }

        public void setProducts(List<string> prods)
        {
            this.products = prods;
        }

        private static string folder()
        {
            return Environment.GetEnvironmentVariable("USBHID_DEVICE");
        }

        private string setting(string sName, string sDefault)
        {
            string sValue;
            return this.settings != null && this.settings.TryGetValue(sName, out sValue) ? sValue : sDefault;
        }

        /// <summary>
        /// Plugs in the configured device when its vid/pid is the one asked for (and its product is
        /// in the list given to setProducts, when one was given); raises OnConnected then.
        /// </summary>
        public void Connect()
        {
            if (this.connected || string.IsNullOrEmpty(folder()) || !File.Exists(Path.Combine(folder(), "device.txt")))
                return;

            this.settings = new Dictionary<string, string>();
            foreach (string sLine in File.ReadAllLines(Path.Combine(folder(), "device.txt")))
            {
                string[] saParts = sLine.Split(new char[] { '=' }, 2);
                if (saParts.Length == 2)
                    this.settings[saParts[0].Trim()] = saParts[1].Trim();
            }

            if (Convert.ToInt32(setting("vid", "04d8"), 16) != this.vid || Convert.ToInt32(setting("pid", "f1ad"), 16) != this.pid)
                return;
            if (this.products != null && this.products.Count > 0 && !this.products.Contains(Product))
                return;

            this.connected = true;
            this.armed = false;
            this.validated = false;
            Action handler = OnConnected;
            if (handler != null)
                handler();
        }

        /// <summary>
        /// Takes one 65-byte report (report id 0, then the command letter and its data).
        /// </summary>
        public bool SendMessage(byte[] baReport)
        {
            if (!this.connected)
                return false;

            char cCommand = (char)baReport[1];
            if (cCommand == 'H')
            {
                this.halted = true;
            }
            else if (cCommand == 'G' && !this.validated)
            {
                this.armed = true;
            }
            else if (cCommand == 'R' && this.armed)
            {
                this.validated = true;
                byte[] baPotato = new byte[64];
                Encoding.ASCII.GetBytes(setting("potato", "00000000000000000000000000000000"), 0, 32, baPotato, 0);
                send(new List<byte[]> { toPacket(setting("uid", "4d54313230300001")), baPotato });
            }
            else if ((cCommand == 'D' || cCommand == 'S' || cCommand == 'G') && this.validated)
            {
                // The device streams its recording; it never answers a key, so a dump that waits
                // for a key's acceptance gets nothing but data it does not take.
                send(recording(cCommand));
            }
            return true;
        }

        private List<byte[]> recording(char cMode)
        {
            List<byte[]> lPackets = new List<byte[]>();
            string sFile = Path.Combine(folder(), cMode + ".txt");
            if (File.Exists(sFile))
            {
                foreach (string sLine in File.ReadAllLines(sFile))
                {
                    if (sLine.Trim().Length > 0 && !sLine.StartsWith("#"))
                        lPackets.Add(toPacket(sLine.Trim()));
                }
            }
            return lPackets;
        }

        private static byte[] toPacket(string sHex)
        {
            byte[] baPacket = new byte[64];
            for (int i = 0; i < Math.Min(64, sHex.Length / 2); i++)
                baPacket[i] = Convert.ToByte(sHex.Substring(i * 2, 2), 16);
            return baPacket;
        }

        /// <summary>
        /// Sends the packets as 65-byte reports from the device's own thread, until 'H' or unplug.
        /// </summary>
        private void send(List<byte[]> lPackets)
        {
            this.halted = false;
            Thread th = new Thread(() =>
            {
                for (int i = 0; i < lPackets.Count && this.connected && !this.halted; i++)
                {
                    byte[] baReport = new byte[65];
                    Array.Copy(lPackets[i], 0, baReport, 1, 64);
                    Action<byte[]> handler = DataReceived;
                    if (handler != null)
                        handler(baReport);
                    if (i % 16 == 15)
                        Thread.Sleep(2);
                }
            });
            th.IsBackground = true;
            th.Start();
        }

        public void Dispose()
        {
            this.halted = true;
            this.connected = false;
        }
    }
}
