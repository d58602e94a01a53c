/*
 * Tests USBHardware against a device described by files in the folder named by the USBHID_DEVICE
 * environment variable. Each test sets or clears that variable before building USBHardware over a
 * NetCom, subscribes to the connect and message events, calls Start and then polls or sleeps,
 * because events arrive on other threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NC;
using USBBase;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The device stand-in reads the process environment, so these run one at a time.
    /// </summary>
    [Collection("device")]
    public class USBHardwareTests
    {
        public static string SampleFolder
        {
            // Resolves to a "sample" folder beside the test assembly, so the test data must be
            // copied to the build output.
            get { return Path.Combine(Path.GetDirectoryName(typeof(USBHardwareTests).Assembly.Location), "sample"); }
        }

        [Fact]
        public void DumpDeliversTheRecordedPacketsAfterValidation()
        {
            Environment.SetEnvironmentVariable("USBHID_DEVICE", SampleFolder);
            USBHardware usb = new USBHardware(new NetCom());
            ManualResetEvent evAuth = new ManualResetEvent(false);
            List<byte[]> lPackets = new List<byte[]>();
            usb.RaiseConnectEvent += (s, e) => { if (e.Connected && e.Authenticated) evAuth.Set(); };
            usb.RaiseMsgEvent += (s, e) => { lock (lPackets) lPackets.Add(e.Msg); };

            usb.Start();
            // Waits up to 10 seconds for one connect event that reports both Connected and
            // Authenticated.
            Assert.True(evAuth.WaitOne(10000));
            Assert.True(usb.isConnected());
            Assert.Equal("Mototest 1200", usb.getProduct());

            Assert.True(usb.Dump((byte)'D'));
            // The expected packet count is the line count of D.txt minus one, so a file of 11
            // lines means 10 packets.
            int iExpected = File.ReadAllLines(Path.Combine(SampleFolder, "D.txt")).Length - 1;
            // Polls at most 100 times 50 ms, about 5 seconds, and stops early once enough packets
            // have arrived.
            for (int i = 0; i < 100 && lPackets.Count < iExpected; i++)
                Thread.Sleep(50);
            Assert.True(usb.Halt());
            Assert.Equal(iExpected, lPackets.Count);
            Assert.Equal(0xFF, lPackets[0][0]);
            Assert.Equal(64, lPackets[0].Length);

            // The first packet after a buffer request is its answer; what follows reaches the
            // listeners again.
            usb.BufferErease();
            // Cleared so that only packets from the second dump are counted against the reduced
            // total.
            lPackets.Clear();
            Assert.True(usb.Dump((byte)'D'));
            for (int i = 0; i < 100 && lPackets.Count < iExpected - 1; i++)
                Thread.Sleep(50);
            Assert.True(usb.Halt());
            Assert.Equal(iExpected - 1, lPackets.Count);
            usb.Stop();
        }

        [Fact]
        public void KeyedProductIsNotValidatedAndItsDumpGetsNoData()
        {
            // A random name keeps this copy of the sample data apart from other runs.
            string sFolder = Path.Combine(Path.GetTempPath(), "keyed" + Path.GetRandomFileName());
            Directory.CreateDirectory(sFolder);
            foreach (string sFile in Directory.GetFiles(SampleFolder))
                File.Copy(sFile, Path.Combine(sFolder, Path.GetFileName(sFile)));
            // Only the product name in device.txt changes, so the keyed product is the one
            // difference from the first test.
            File.WriteAllText(Path.Combine(sFolder, "device.txt"), File.ReadAllText(Path.Combine(SampleFolder, "device.txt")).Replace("Mototest 1200", "Mototest II 1200"));
            Environment.SetEnvironmentVariable("USBHID_DEVICE", sFolder);

            USBHardware usb = new USBHardware(new NetCom());
            List<ConnectEventArgs> lEvents = new List<ConnectEventArgs>();
            int iPackets = 0;
            usb.RaiseConnectEvent += (s, e) => { lock (lEvents) lEvents.Add(e); };
            usb.RaiseMsgEvent += (s, e) => Interlocked.Increment(ref iPackets);
            usb.Start();
            // Waits for two connect events: the first is expected to report the connection and the
            // second the failed validation.
            for (int i = 0; i < 100 && lEvents.Count < 2; i++)
                Thread.Sleep(50);
            Assert.True(lEvents[0].Connected);
            Assert.False(lEvents[1].Authenticated);

            usb.Dump((byte)'D');
            // A fixed wait is used because no packet is expected, so there is nothing to stop the
            // wait early.
            Thread.Sleep(1000);
            Assert.Equal(0, iPackets);
            usb.Stop();
        }

        [Fact]
        public void UnpluggedDeviceGivesNoConnectEventAndRefusesSend()
        {
            // Setting the variable to null removes it, so no device folder is named.
            Environment.SetEnvironmentVariable("USBHID_DEVICE", null);
            USBHardware usb = new USBHardware(new NetCom());
            bool bEvent = false;
            usb.RaiseConnectEvent += (s, e) => bEvent = true;
            usb.Start();
            Thread.Sleep(500);
            Assert.False(bEvent);
            Assert.False(usb.isConnected());
            Assert.False(usb.Send("D"));
        }
    }
}
