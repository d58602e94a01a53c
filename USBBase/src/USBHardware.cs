/*
 * Drives one USB HID device from connection through validation to keyed data exchange, and reports
 * progress to subscribers through connect, auth, message and buffer-status events. Start opens the
 * registry handlers, starts a data-handler thread that drains a ring buffer of 64-byte reports,
 * and starts a connection thread that polls the device until it first connects. On connect, the
 * product and firmware version pick an old or new validation sequence, which runs on chained
 * threads with fixed sleeps. Replies collected before validation decide the result. Later, Dump
 * sends a dump command or a key taken from the registry and refreshed over NetCom, and waits for
 * the device's answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using UsbHid;
using Newtonsoft.Json;
using Microsoft.Win32;
using Helper;
using Helper.USB;
using Helper.Registry;
using NC;
using System.Collections;
using USBBase.Interfaces;

namespace USBBase
{
    /// <summary>
    /// Public members form the IUSB surface. Call setProducts and setVidPid before Start, because
    /// Start copies both into the device objects it creates.
    /// </summary>
    public class USBHardware : IUSB
    {
        //Private property
        private List<string> products;

        /// <summary>
        /// Payload size of one HID report; outgoing buffers add one leading byte, giving 65.
        /// </summary>
        private static int USB_BUFFER_SIZE = 64;
        private static int RECEIVE_BUFFER_SIZE = (1024 * 1024);
        /// <summary>
        /// 1048576 / 64 = 16384 slots, a power of two, so "&amp; (count - 1)" wraps an index: 16383
        /// + 1 becomes 0.
        /// </summary>
        private static int RECEIVE_BUFFER_ELEMENTS_CNT = RECEIVE_BUFFER_SIZE / USB_BUFFER_SIZE;

        private string sn;
        private string version;
        private string product;

        int vid;
        int pid;

        bool bValidated;        //Validated Flag, before data recieved and send
        /// <summary>
        /// When set, both ProcessValidity variants mark the device validated even if the expected
        /// replies never arrive.
        /// </summary>
        bool bIsAlwaysValid;    //this is only for (Debug) uSB Device without Potato (raw device)

        /// <summary>
        /// Device is the single active handle once a device is known; Device1 and Device2 exist
        /// only while Start probes two fixed vid/pid pairs.
        /// </summary>
        private UsbHid.UsbHidDevice Device;
        //one for control transfer (usefull)
        private UsbHid.UsbHidDevice Device1;
        //the other for interrupt read (useless)
        private UsbHid.UsbHidDevice Device2;

        private Thread thDataHandler;
        private Thread thProcessValidity;
        private Thread thValidatorStarter;

        //receive buffer
        private byte[] baReceiveBuffer = new byte[RECEIVE_BUFFER_SIZE];
        /// <summary>
        /// Written only by DeviceDataReceived and read only by DataHandlerThread; equal values mean
        /// the ring is empty.
        /// </summary>
        private volatile int ReadPtr = 0;
        private volatile int WritePtr = 0;
        /// <summary>
        /// Set by the receive callback when a report is dropped because the ring is full.
        /// </summary>
        private volatile bool bufferFULL = false;

        private Thread thConnection;

        public event EventHandler<ConnectEventArgs> RaiseConnectEvent;
        public event EventHandler<MessageEventArgs> RaiseMsgEvent;
        public event EventHandler<AuthEventArgs> RaiseAuthEvent;
        public event EventHandler<BufferStatusEventArgs> RaiseBufferStatusEvent;

        private bool bCanHandlePCChange = true;
        /// <summary>
        /// Stays false until the first DeviceOnConnected; ConnectionThread keeps calling Connect
        /// while it is false.
        /// </summary>
        public bool isFirstTimeConnected = false;

        /// <summary>
        /// Reports gathered while not validated; the validation checks read its count and the first
        /// one or two entries.
        /// </summary>
        private volatile List<Byte[]> lbaNativeData = new List<Byte[]>();
        /// <summary>
        /// When true, DataHandlerThread routes the next report to the buffer-status check instead
        /// of the message event.
        /// </summary>
        private bool waitForDeviceAnswer = false;

        /// <summary>
        /// Last buffer answer reported ("P", "F" or "B"); BufferStatus events fire only when a new
        /// answer differs from it.
        /// </summary>
        public string dBufferStatus = "";

        private RegistryHandler regHandler;
        private RegistryHandler univRegHandler;
        private RegistryHandler hwRegHandler;

        private IRegistryKeyHandler iRegKeyHandler;

        private Asm asm = new Asm();
        private NetCom nc;

        private bool bPcChanged = false;

        private string sCustomerID = "1";

        /// <summary>
        /// First 20 hex characters of an MD5 over the CPU and disk ids; ValidatorThreadNew sends it
        /// to the device prefixed with "@".
        /// </summary>
        private string pcUID = CryptoClass.CreateMD5(HWInfo.CPUID() + HWInfo.HDDID()).Substring(0, 20);

        /// <summary>
        /// Switched on when a dump answer begins with "N".
        /// </summary>
        private bool ManualMode = false;

        public void OnRaiseAuthEvent(AuthEventArgs e)
        {
            // Copying the delegate to a local means a handler removed after the null check cannot
            // cause a null call.
            EventHandler<AuthEventArgs> handler = RaiseAuthEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void OnRaiseConnectEvent(ConnectEventArgs e)
        {
            EventHandler<ConnectEventArgs> handler = RaiseConnectEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void OnRaiseBufferStatusEvent(BufferStatusEventArgs e)
        {
            EventHandler<BufferStatusEventArgs> handler = RaiseBufferStatusEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Only stores the NetCom link; no device work happens until Start.
        /// </summary>
        public USBHardware(NetCom n)
        {
            nc = n; 
        }

        public void Start()
        {
            // The registry handlers are created lazily, so a second call to Start keeps the
            // existing ones.
            if (regHandler == null)
                regHandler = new RegistryHandler(this.asm.AssemblyCompany, this.asm.AssemblyProduct);

            if (univRegHandler == null)
                univRegHandler = new RegistryHandler(this.asm.AssemblyCompany, "UniversalInstaller");

            if (sCustomerID == null)
                sCustomerID = univRegHandler.getRegString(CryptoClass.encrypt(Constant.Reg_Customer), "1");

            //Thread data Handler
            if (thDataHandler == null)
            {
                // The data handler is started only once and loops forever as a background thread,
                // so it never keeps the process alive.
                thDataHandler = new Thread(DataHandlerThread);
                thDataHandler.Priority = ThreadPriority.Highest;
                thDataHandler.IsBackground = true;
                thDataHandler.Start();
            }

            // With no vid/pid set, two fixed vid/pid pairs are probed at once; whichever connects
            // first replaces both with a single Device.
            if ((vid == 0) && (pid == 0))
            {
                //Workaround for bad HWs
                Device1 = new UsbHidDevice(0x04d8, 0xf1ad);
                Device2 = new UsbHidDevice(0x04d8, 0xf1f0);
                Device1.OnConnected += DeviceOnConnected1;
                Device1.OnDisConnected += DeviceOnDisConnected1;
                Device1.setProducts(products);

                Device2.OnConnected += DeviceOnConnected2;
                Device2.OnDisConnected += DeviceOnDisConnected2;
                Device2.setProducts(products);
            }
            else
            {
                // Only this Device receives data; the probe devices have no DataReceived handler.
                Device = new UsbHidDevice(vid, pid);
                Device.OnConnected += DeviceOnConnected;
                Device.OnDisConnected += DeviceOnDisConnected;
                Device.DataReceived += DeviceDataReceived;
                Device.setProducts(products);
            }

            //Thread connection
            thConnection = new Thread(ConnectionThread);
            thConnection.Priority = ThreadPriority.Highest;
            thConnection.IsBackground = true;
            thConnection.Start();
        }

        /// <summary>
        /// Releases only the single Device and its handlers; probe devices are left as they are.
        /// </summary>
        public void Stop()
        {
            if (Device != null)
            {
                Device.Dispose();

                Device.DataReceived -= DeviceDataReceived;
                Device.OnConnected -= DeviceOnConnected;
                Device.OnDisConnected -= DeviceOnDisConnected;

                Device = null;
            }
        }

        /// <summary>
        /// The first probe pair connected, so both probes are released and a full Device is opened
        /// on the same vid/pid. Nothing connects it here; ConnectionThread is still looping because
        /// isFirstTimeConnected is false, and its next pass connects the new Device.
        /// </summary>
        private void DeviceOnConnected1()
        {
            Device1.Dispose();

            Device1.OnConnected -= DeviceOnConnected1;
            Device1.OnDisConnected -= DeviceOnDisConnected1;
            Device2.Dispose();

            Device2.OnConnected -= DeviceOnConnected2;
            Device2.OnDisConnected -= DeviceOnDisConnected2;

            Device1 = null;
            Device2 = null;

            Device = new UsbHidDevice(0x04d8, 0xf1ad);
            Device.DataReceived += DeviceDataReceived;
            Device.OnConnected += DeviceOnConnected;
            Device.OnDisConnected += DeviceOnDisConnected;
            Device.setProducts(products);
        }

        private void DeviceOnDisConnected1()
        {
        }

        /// <summary>
        /// Same as DeviceOnConnected1, but for the second vid/pid pair.
        /// </summary>
        private void DeviceOnConnected2()
        {
            Device1.Dispose();

            Device1.OnConnected -= DeviceOnConnected1;
            Device1.OnDisConnected -= DeviceOnDisConnected1;
            Device2.Dispose();

            Device2.OnConnected -= DeviceOnConnected2;
            Device2.OnDisConnected -= DeviceOnDisConnected2;

            Device1 = null;
            Device2 = null;

            Device = new UsbHidDevice(0x04d8, 0xf1f0);
            Device.DataReceived += DeviceDataReceived;
            Device.OnConnected += DeviceOnConnected;
            Device.OnDisConnected += DeviceOnDisConnected;
            Device.setProducts(products);
        }

        private void DeviceOnDisConnected2()
        {
        }

        /// <summary>
        /// Runs on each connection. It resets key reuse, announces a connection that is not yet
        /// validated, reads the serial, version and product, counts connections per serial in the
        /// registry, halts the device, and then starts the validation sequence that matches product
        /// and version. An unknown version of a known product throws here. An unknown product
        /// starts no validation.
        /// </summary>
        private void DeviceOnConnected()
        {
            useLastKey = true;   //for eSync, Ignition Tool,...
            useLastKeyCnt = 0;   //for disizgx on mototest 1200

            if (!isFirstTimeConnected)
                isFirstTimeConnected = true;

            OnRaiseConnectEvent(new ConnectEventArgs(true, false, 0));

            // The serial, version and product are read 100 ms after connecting.
            Thread.Sleep(100);  // wait to hardware

            sn = getSN();
            version = getVersion();
            product = getProduct();

            hwRegHandler = new RegistryHandler(asm.AssemblyCompany, this.sn);

            // Connection counter kept under a registry key named by the device serial; a missing
            // value reads as "0", so the first connection stores 1.
            int iConnections = Int16.Parse(this.hwRegHandler.getRegString("CC", "0"));
            iConnections++;

            hwRegHandler.setRegString("CC", iConnections.ToString());

            //Send H befor we start Validation
            SendUSBMessage("H");

            Int32 mn;
            string sRounded;
            Int16 vn;

            // Integer division rounds down to tens: version "347" gives 340.
            mn = Int32.Parse(version) / 10 * 10;
            sRounded = mn.ToString();

            vn = Int16.Parse(version);

            switch (this.product)
            {
                case "E-sync":
                    {
                        // Versions above 340 take the rounded value, so "347" is matched as "340"
                        // while "350" still reaches the throwing default.
                        if (vn > 340)  //litte bug oin firmware vx3
                            version = sRounded;

                        switch (version)
                        {
                            case "200":
                            case "203":
                            case "204":
                                {
                                    // Runs on the calling event thread, which blocks for the
                                    // starter's 1000 ms sleep before the validator thread starts.
                                    ValidatorStarterThreadOld();
                                    break;
                                }

                            case "300":
                            case "301":
                                {
                                    // For these versions ProcessValidityNew accepts a single reply
                                    // and skips the PC-change check.
                                    bCanHandlePCChange = false;
                                    // Here the starter runs on its own thread, so the connect
                                    // callback returns without the 1000 ms wait.
                                    thConnection = new Thread(ValidatorStarterThreadNew);
                                    thConnection.Priority = ThreadPriority.Highest;
                                    thConnection.IsBackground = true;
                                    thConnection.Start();
                                    break;
                                }

                            case "310":
                            case "320":
                            case "330":
                            case "340":
                                {
                                    ValidatorStarterThreadNew();
                                    break;
                                }

                            default:
                                {
                                    throw new Exception("Unsupported hw version: " + this.product + " - " + version);
                                }
                        }

                        break;
                    }

                case "eSYNC Tool":
                    {
                        if (vn > 340)  //litte bug oin firmware vx3
                            version = sRounded;

                        switch (version)
                        {
                            case "310":
                            case "320":
                            case "330":
                            case "340":
                                {
                                    thConnection = new Thread(ValidatorStarterThreadNew);
                                    thConnection.Priority = ThreadPriority.Highest;
                                    thConnection.IsBackground = true;
                                    thConnection.Start();
                                    break;
                                }

                            default:
                                {
                                    //device was connected, but the hardware id was not validated

                                    throw new Exception("Unsupported hw version: " + this.product + " - " + version);
                                }
                        }

                        break;
                    }

                case "E-puff":
                    {
                        switch (version)
                        {
                            case "100":
                            case "101":
                                {
                                    thConnection = new Thread(ValidatorStarterThreadNew);
                                    thConnection.Priority = ThreadPriority.Highest;
                                    thConnection.IsBackground = true;
                                    thConnection.Start();
                                    break;
                                }

                            default:
                                {
                                    throw new Exception("Unsupported hw version: " + this.product + " - " + version);
                                }
                        }

                        break;
                    }

                case "E-PTOil":
                    {
                        switch (version)
                        {
                            case "100":
                            case "101":
                                {
                                    thConnection = new Thread(ValidatorStarterThreadNew);
                                    thConnection.Priority = ThreadPriority.Highest;
                                    thConnection.IsBackground = true;
                                    thConnection.Start();
                                    break;
                                }

                            default:
                                {
                                    throw new Exception("Unsupported hw version: " + this.product + " - " + version);
                                }
                        }

                        break;
                    }

                case "Mototest 300":
                case "Mototest 600":
                case "Mototest 1200":
                    {
                        ValidatorStarterThreadOld();
                        break;
                    }

                case "Mototest II 300":
                case "Mototest II 600":
                case "Mototest II 1200":
                    {
                        ValidatorStarterThreadNew();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Clears validation, ring indices, pending-answer flags and buffer status so the next
        /// connection starts from an empty state.
        /// </summary>
        private void DeviceOnDisConnected()
        {
            useLastKey = true; //for eSync, Ignition Tool,...
            useLastKeyCnt = 0; //für disizgx

            bValidated = false;
            ReadPtr = 0;
            WritePtr = 0;

            OnRaiseConnectEvent(new ConnectEventArgs(false, false, 0));

            waitForDeviceAnswer = false;
            waitForDumpAnswer = false;
            dBufferStatus = "";
        }

        /// <summary>
        /// Reports that are not exactly 65 bytes are ignored. The leading byte is dropped and the
        /// 64-byte payload is stored at slot WritePtr.
        /// </summary>
        private void DeviceDataReceived(Byte[] data)
        {
            if (data.Length == (USB_BUFFER_SIZE + 1))
            {
                // One slot always stays empty so that full and empty can be told apart; a report
                // arriving when the next index equals ReadPtr is dropped.
                if ((((WritePtr + 1) & (RECEIVE_BUFFER_ELEMENTS_CNT - 1)) == ReadPtr))
                {
                    bufferFULL = true;
                    return;
                }

                Array.Copy(data, 1, baReceiveBuffer, (USB_BUFFER_SIZE * (WritePtr)), USB_BUFFER_SIZE);
                WritePtr = ((WritePtr + 1) & (RECEIVE_BUFFER_ELEMENTS_CNT - 1));
            }
        }

        /// <summary>
        /// Unlike Send, this bypasses the validation and dump-wait checks; it is used for protocol
        /// commands during connect and validation.
        /// </summary>
        private bool SendUSBMessage(string msg)
        {
            // The string is packed into a 65-byte HID buffer.
            return Device.SendMessage(ByteHelper.ConvertToUSBByteArray(msg, (USB_BUFFER_SIZE + 1)));
        }

        /// <summary>
        /// Tries every existing device handle every 100 ms and ignores connect errors. The loop
        /// ends once DeviceOnConnected sets isFirstTimeConnected.
        /// </summary>
        private void ConnectionThread()
        {
            //wait until first time connected
            while (!isFirstTimeConnected)
            {
                try
                {
                    if (Device != null)
                        Device.Connect();

                    if (Device1 != null)
                        Device1.Connect();

                    if (Device2 != null)
                        Device2.Connect();
                }
                catch (Exception) { }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Refuses to send before validation or while a dump answer is pending, and returns false
        /// in those cases.
        /// </summary>
        public bool Send(string msg)
        {
            if (!bValidated)
                return false;

            if (this.waitForDumpAnswer)
                return false;

            return Device.SendMessage(ByteHelper.ConvertToUSBByteArray(msg, (USB_BUFFER_SIZE + 1)));
        }

        /// <summary>
        /// Old validation: it empties the ring and the collected replies, sends "G" and then "R",
        /// and leaves ProcessValidity to judge what arrived.
        /// </summary>
        private void ValidatorThreadOld()
        {
            // wait until threadstart
            Thread.Sleep(500);

            // Resetting both indices drops any report still queued, so only replies to the
            // commands below get collected.
            ReadPtr = 0;
            WritePtr = 0;
            lock (lbaNativeData)
            {
                lbaNativeData.Clear();
            }

            SendUSBMessage("G");
            Thread.Sleep(100);
            SendUSBMessage("R");

            thProcessValidity = new Thread(ProcessValidity);
            thProcessValidity.Priority = ThreadPriority.Highest;
            thProcessValidity.IsBackground = true;
            thProcessValidity.Start();
        }

        /// <summary>
        /// New validation: like the old sequence, but after "G" it sends "@" plus pcUID, so
        /// ProcessValidityNew can tell from the reply whether this PC was the last one seen.
        /// </summary>
        private void ValidatorThreadNew()
        {
            // wait until threadstart
            Thread.Sleep(500);

            ReadPtr = 0;
            WritePtr = 0;
            lock (lbaNativeData)
            {
                lbaNativeData.Clear();
            }

            SendUSBMessage("G");
            Thread.Sleep(200);
            SendUSBMessage(("@" + pcUID));

            thProcessValidity = new Thread(ProcessValidityNew);
            thProcessValidity.Priority = ThreadPriority.Highest;
            thProcessValidity.IsBackground = true;
            thProcessValidity.Start();
        }

        private string sPotato;
        private string sUID;
        private Byte[] potato;
        private Byte[] uid;

        private bool bIsOnNet = false;

        /// <summary>
        /// After 500 ms, exactly two collected reports mean success: the first is kept as the UID,
        /// shown as lowercase hex with no dashes, and the first 32 bytes of the second as the ASCII
        /// potato. Any other count fails unless bIsAlwaysValid is set.
        /// </summary>
        private void ProcessValidity()
        {
            Thread.Sleep(500);

            if (lbaNativeData.Count == 2)
            {
                this.uid = lbaNativeData[0];
                this.sUID = BitConverter.ToString(uid).Replace("-", "").ToLower();

                this.potato = new byte[32];
                Array.Copy(lbaNativeData[1], 0, potato, 0, 32);

                this.sPotato = ASCIIEncoding.ASCII.GetString(this.potato);

                bValidated = true;

                // The connect event reports connected, validated, and 10 as the third value.
                OnRaiseConnectEvent(new ConnectEventArgs(true, true, 10));
            }
            else
            {
                if (bIsAlwaysValid)
                {
                    bValidated = true;
                    OnRaiseConnectEvent(new ConnectEventArgs(true, true, 10));

                    return;
                }

                OnRaiseConnectEvent(new ConnectEventArgs(false, false, 0));
            }
        }

        /// <summary>
        /// After 500 ms this accepts two reports, or one when bCanHandlePCChange is false. It then
        /// checks for a PC change, marks the device validated, and reports either the stored-key
        /// count when offline or an auth event when NetCom is connected.
        /// </summary>
        private void ProcessValidityNew()
        {
            Thread.Sleep(500);

            if (lbaNativeData.Count == 2 || (lbaNativeData.Count == 1 && bCanHandlePCChange == false))
            {
                this.uid = lbaNativeData[0];
                this.sUID = BitConverter.ToString(uid).Replace("-", "").ToLower();
                
                if (bCanHandlePCChange)
                {
                    //His PCUID is different
                    this.bPcChanged = !(ASCIIEncoding.ASCII.GetString(lbaNativeData[1])).StartsWith("@");

                    if (iRegKeyHandler == null)
                        iRegKeyHandler = new RegistryKeyHandler(this.regHandler, getSN());

                    if (this.bPcChanged)
                    {
                        // On a PC change, the stored keys for this serial are deleted and a fresh
                        // key handler is created.
                        iRegKeyHandler.deleteKeys();
                        iRegKeyHandler = new RegistryKeyHandler(this.regHandler, getSN());
                    }
                }

                if (bIsAlwaysValid)
                {
                    bValidated = true;
                    OnRaiseConnectEvent(new ConnectEventArgs(true, true, 10));

                    return;
                }

                //check - here it seems nc.isConnected() returns correct state after connection
                bIsOnNet = nc.isConnected();

                bValidated = true;

                if (!bIsOnNet)
                {
                    // When offline, the third connect-event value is the number of unused stored
                    // keys, or 0 if none are stored.
                    if (iRegKeyHandler.isStoredKeys())
                        OnRaiseConnectEvent(new ConnectEventArgs(true, true, iRegKeyHandler.getUnusedKeyNumber()));
                    else
                        OnRaiseConnectEvent(new ConnectEventArgs(true, true, 0));
                }
                else
                {
                    // When online, the serial, UID and customer id are passed to NetCom before the
                    // auth event is raised.
                    nc.setHardware(getSN(), getUID(), sCustomerID);

                    bValidated = true;
                    OnRaiseAuthEvent(new AuthEventArgs(true, Comment.VALIDATED_HW));

                    OnRaiseConnectEvent(new ConnectEventArgs(true, true, 10));
                }
            }
            else
            {
                if (bIsAlwaysValid)
                {
                    bValidated = true;
                    OnRaiseConnectEvent(new ConnectEventArgs(true, true, 10));

                    return;
                }

                OnRaiseConnectEvent(new ConnectEventArgs(false, false, 0));
            }
        }

        /// <summary>
        /// Waits 1000 ms on the calling thread, then starts ValidatorThreadOld on a new background
        /// thread.
        /// </summary>
        private void ValidatorStarterThreadOld()
        {
            // wait until threadstart
            Thread.Sleep(1000);

            thConnection = new Thread(ValidatorThreadOld);
            thConnection.Priority = ThreadPriority.Highest;
            thConnection.IsBackground = true;
            thConnection.Start();
        }

        private void ValidatorStarterThreadNew()
        {
            // wait until threadstart
            Thread.Sleep(1000);

            thConnection = new Thread(ValidatorThreadNew);
            thConnection.Priority = ThreadPriority.Highest;
            thConnection.IsBackground = true;
            thConnection.Start();
        }

        /// <summary>
        /// Consumer side of the ring. Each report goes to the first matching route: a pending dump
        /// answer, a pending buffer-status answer, the validation list while not validated, or
        /// otherwise the message event. When the ring is empty it polls every 5 ms.
        /// </summary>
        private void DataHandlerThread()
        {
            // Thread loop
            while (true)
            {
                if (ReadPtr != WritePtr)
                {
                    // After a drop, this pass only clears the flag without advancing ReadPtr, so
                    // the same slot is processed on the next pass.
                    if (bufferFULL)
                    {
                        bufferFULL = false;
                    }
                    else
                    {
                        Byte[] buffer = new Byte[USB_BUFFER_SIZE];

                        Array.Copy(baReceiveBuffer, ReadPtr * USB_BUFFER_SIZE, buffer, 0, USB_BUFFER_SIZE);

                        // Checked under dumpHaltLock so that Halt cannot send while the answer is
                        // being classified.
                        if (this.waitForDumpAnswer)
                        {
                            //validated
                            lock (dumpHaltLock)
                            {
                                this.waitForDumpAnswer = false;
                                this.waitForDeviceAnswer = false;

                                string sb = ASCIIEncoding.ASCII.GetString(buffer);

                                // A reply starting with "D" accepts the key; reuse mode is
                                // restored so the next dumps resend the last used key.
                                if (ASCIIEncoding.ASCII.GetString(buffer).Substring(0, 1).ToUpper() == "D")
                                {
                                    //set key to used, key accpeted
                                    iRegKeyHandler.setKeyToUsed();

                                    useLastKey = true; //for eSync, Ignition Tool,...
                                    useLastKeyCnt = 0; //für disizgx on mototest 1200
                                }
                                else if (ASCIIEncoding.ASCII.GetString(buffer).Substring(0, 1).ToUpper() == "I")
                                {
                                    //set key to used, key accpeted
                                    iRegKeyHandler.setKeyToUsed();

                                    useLastKey = false; //for eSync, Ignition Tool,...

                                    StartPutKeys();
                                }
                                else if (ASCIIEncoding.ASCII.GetString(buffer).Substring(0, 1).ToUpper() == "N")
                                {
                                    setManualDeviceMode(true);
                                    OnRaiseBufferStatusEvent(new BufferStatusEventArgs("B"));
                                }
                                else
                                {
                                    //not validated
                                    this.waitForDumpAnswer = true;
                                }
                            }
                        }
                        else if (this.waitForDeviceAnswer)
                        {
                            // Only the first character is checked; anything other than P, F or B
                            // is read and discarded.
                            this.waitForDeviceAnswer = false;
                            string answer = ASCIIEncoding.ASCII.GetString(buffer).Substring(0, 1).ToUpper();

                            if (answer == "P" || answer == "F" || answer == "B")
                            {
                                // Buffer ready
                                if (answer != this.dBufferStatus)
                                {
                                    this.dBufferStatus = answer;
                                    OnRaiseBufferStatusEvent(new BufferStatusEventArgs(answer));
                                }
                            }
                        }
                        else
                        {
                            if (!this.bValidated)
                            {
                                lock (this.lbaNativeData)
                                {
                                    this.lbaNativeData.Add(buffer);
                                }
                            }
                            else
                            {
                                OnRaiseMsgEvent(new MessageEventArgs(buffer));
                            }
                        }

                        // Advances with the same power-of-two wrap as the writer.
                        ReadPtr = ((ReadPtr + 1) & (RECEIVE_BUFFER_ELEMENTS_CNT - 1));
                    }
                }
                else
                {
                    Thread.Sleep(5);
                }
            }
        }

        public void OnRaiseMsgEvent(MessageEventArgs e)
        {
            EventHandler<MessageEventArgs> handler = RaiseMsgEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Returns "none" for the product and version pairs that validate with the new sequence,
        /// and otherwise the potato read during old validation.
        /// </summary>
        public string getPotato()
        {
            switch (this.product)
            {
                case "E-sync":
                    {
                        switch (version)
                        {
                            case "300":
                            case "301":
                            case "310":
                            case "320":
                            case "330":
                            case "340":
                                return "none";

                            default:
                                return this.sPotato;
                        }
                    }

                case "eSYNC Tool":
                    {
                        switch (version)
                        {
                            case "310":
                            case "320":
                            case "330":
                            case "340":
                                return "none";

                            default:
                                return this.sPotato;
                        }
                    }

                case "E-puff":
                    {
                        switch (version)
                        {
                            case "100":
                            case "101":
                                return "none";

                            default:
                                return this.sPotato;
                        }
                    }

                case "E-PTOil":
                    {
                        switch (version)
                        {
                            case "100":
                            case "101":
                                return "none";

                            default:
                                return this.sPotato;
                        }
                    }
                default:
                    {
                        return this.sPotato;
                    }
            }
        }

        /// <summary>
        /// Takes exactly 32 characters; any other length throws. It sends "V" and then "V" with the
        /// potato, clears validation and reruns the old validation sequence, blocking the caller
        /// for about 1.2 seconds.
        /// </summary>
        public void setPotato(string potato)
        {
            if (potato.Length == 32)
            {
                // disable dump
                SendUSBMessage("V");
                Thread.Sleep(100);

                // tell the tool
                this.SendUSBMessage("V" + potato);
                Thread.Sleep(100);

                this.bValidated = false;

                ValidatorStarterThreadOld();
            }
            else
            {
                throw new Exception("invalid potato length");
            }
        }

        public bool getManualDeviceMode()
        {
            return this.ManualMode;
        }

        public void setManualDeviceMode(bool SwitchState)
        {
            this.ManualMode = SwitchState;
        }

        public string getUID()
        {
            return this.sUID;
        }

        /// <summary>
        /// Before a Device is created, for example while only the probes exist, this returns false.
        /// </summary>
        public bool isConnected()
        {
            if (Device != null)
                return Device.IsDeviceConnected;
            else
                return false;
        }

        /// <summary>
        /// Both zero makes Start probe the fixed pairs; it must be called before Start to take
        /// effect.
        /// </summary>
        public void setVidPid(int pvid, int ppid)
        {
            vid = pvid;
            pid = ppid;
        }

        public void setAlwaysValid(bool ba)
        {
            bIsAlwaysValid = ba;
        }

        /// <summary>
        /// Sends the caller's bytes as given and only checks validation; unlike the string
        /// overload, it does not block during a pending dump answer.
        /// </summary>
        public bool Send(Byte[] msg)
        {
            if (!bValidated)
                return false;

            return Device.SendMessage(msg);
        }

        public string getSN()
        {
            return Device.SN;
        }

        public string getVersion()
        {
            return Device.Version;
        }

        public string getProduct()
        {
            return Device.Product;
        }

        /// <summary>
        /// Builds a 65-byte buffer with "P" at offset 1 and the hex-decoded key from offset 2. It
        /// sends without any validation check.
        /// </summary>
        public void putKey(string key)
        {
            Byte[] bKey = this.stringToByteArray(key);
            Byte[] sendKey = new Byte[65];

            Byte[] startcommand = ASCIIEncoding.ASCII.GetBytes("P");

            Array.Copy(startcommand, 0, sendKey, 1, startcommand.Length);
            Array.Copy(bKey, 0, sendKey, 2, bKey.Length);

            Device.SendMessage(sendKey);
        }

        /// <summary>
        /// Decodes hex pairs: "0aFF" gives {0x0A, 0xFF}; with an odd length the last character is
        /// ignored.
        /// </summary>
        private byte[] stringToByteArray(String source)
        {
            byte[] retVal = new byte[source.Length / 2];

            for (int i = 0; i < source.Length / 2; i++)
            {
                retVal[i] = Convert.ToByte(source.Substring(i * 2, 2), 16);
            }

            return retVal;
        }

        /// <summary>
        /// The flag is set before sending so the reply is routed to the buffer-status check. The
        /// 100 ms sleep gives the reply time to arrive, but the result is only Send's return value.
        /// </summary>
        public bool BufferStatus()
        {
            this.waitForDeviceAnswer = true;
            bool bRet = this.Send("S");

            Thread.Sleep(100);

            return bRet;
        }

        /// <summary>
        /// Same pattern as BufferStatus with the "E" command; a P, F or B reply updates
        /// dBufferStatus.
        /// </summary>
        public bool BufferErease()
        {
            this.waitForDeviceAnswer = true;
            bool bRet = this.Send("E"); ;

            Thread.Sleep(100);

            return bRet;
        }

        private byte bDumpMode = 0x44;

        private bool bNeedAuth = true;

        #region Workaround

        /// <summary>
        /// useLastKey and useLastKeyCnt decide in StartPutKeys whether the last used key is resent
        /// or the next key is taken.
        /// </summary>
        private bool useLastKey = true;   //for eSync, Ignition Tool,...
        private int useLastKeyCnt = 0;   //for disizgx on mototest 1200

        #endregion

        /// <summary>
        /// Stores the dump mode and then acts by product and version. Older firmware gets a
        /// one-letter command through Send. The product strings without a version switch send the
        /// mode byte itself as a one-character command. Newer firmware goes through StartPutKeys
        /// and always returns true. Unknown products return false, and unlisted versions of listed
        /// products throw.
        /// </summary>
        public bool Dump(byte dumpmode = 0x44)
        {
            this.bDumpMode = dumpmode;

            switch (this.product)
            {
                case "E-sync":
                    {
                        switch (version)
                        {
                            case "200":
                            case "203":
                            case "204":
                                {
                                    return this.Send("D");
                                }

                            case "300":
                            case "301":
                            case "310":
                            case "320":
                            case "330":
                            case "340":
                                {
                                    this.StartPutKeys();
                                    return true;
                                }

                            default:
                                {
                                    throw new Exception("Unsupported hw version: " + this.product + " - " + version);
                                }
                        }
                    }

                case "eSYNC Tool":
                    {
                        switch (version)
                        {
                            case "310":
                            case "320":
                            case "330":
                            case "340":
                                {
                                    this.StartPutKeys();
                                    return true;
                                }

                            default:
                                {
                                    throw new Exception("Unsupported hw version: " + this.product + " - " + version);
                                }
                        }
                    }

                case "E-puff":
                    {
                        switch (version)
                        {
                            case "100":
                            case "101":
                                {
                                    this.StartPutKeys();
                                    return true;
                                }

                            default:
                                {
                                    throw new Exception("Unsupported hw version: " + this.product + " - " + version);
                                }
                        }
                    }

                case "E-PTOil":
                    {
                        switch (version)
                        {
                            case "100":
                            case "101":
                                {
                                    this.StartPutKeys();
                                    return true;
                                }

                            default:
                                {
                                    throw new Exception("Unsupported hw version: " + this.product + " - " + version);
                                }
                        }
                    }

                case "Mototest 300":
                case "Mototest 600":
                case "Mototest 1200":
                    {
                        string cmd = "";
                        cmd += (char)bDumpMode;

                        return this.Send(cmd);
                    }

                case "Mototest II 300":
                case "Mototest II 600":
                case "Mototest II 1200":
                    {
                        this.StartPutKeys();

                        return true;
                    }

                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// Sends the dump mode plus a key. It first refreshes the registry key list from NetCom
        /// when online, reporting the last used key if keys are already stored. A downloaded list
        /// is stored only if its "md5" field matches the MD5 of the "reason" text. Failures of the
        /// refresh with stored keys are swallowed; the one without stored keys is not wrapped in a
        /// try.
        /// </summary>
        private void StartPutKeys()
        {
            lock (lbaNativeData)
            {
                lbaNativeData.Clear();
            }

            if (iRegKeyHandler == null)
                iRegKeyHandler = new RegistryKeyHandler(this.regHandler, getSN());

            if (iRegKeyHandler.isStoredKeys())
            {
                //check the lastkey
                if (nc.isConnected())
                {
                    try
                    {
                        string lastkey = iRegKeyHandler.getLastUsedKey();
                        nc.setLastKey(lastkey);
                        nc.generateJSONString("getkeys");

                        Hashtable j = JsonConvert.DeserializeObject<Hashtable>(nc.readJSONString());

                        if (j["success"].ToString() == "true")
                        {
                            //and a new keylist is stored to registry
                            string keys = j["reason"].ToString();
                            if (j["md5"].ToString().ToLower() == CryptoClass.CreateMD5(keys))
                                iRegKeyHandler.setKeys(keys);
                        }
                    }
                    catch (Exception) { }
                }
            }
            else
            {
                if (nc.isConnected())
                {
                    nc.generateJSONString("getkeyswithoutlastused");

                    Hashtable j = JsonConvert.DeserializeObject<Hashtable>(nc.readJSONString());

                    if (j["success"].ToString() == "true")
                    {
                        //and a new keylist is stored to registry
                        string keys = j["reason"].ToString();
                        if (j["md5"].ToString().ToLower() == CryptoClass.CreateMD5(keys))
                            iRegKeyHandler.setKeys(keys);
                    }

                    // After a fresh download, a count of 100 skips the reuse branch, so the next
                    // key is sent at once.
                    this.useLastKey = false;   //for eSync, Ignition Tool,...
                    this.useLastKeyCnt = 100;  //for disizgx on mototest 1200
                }
            }

            // The mode in hex followed by "00": mode 0x44 gives "4400", which is prefixed to the
            // hex key.
            string sMode = string.Format("{0:X}00", (int)bDumpMode);

            string sKey;

            // Key choice. With a count below 2, the last key is resent and the count goes up. At 2
            // or more, the last key is sent while useLastKey holds; otherwise the next key is sent
            // and the count resets to 0. After connecting (count 0, reuse on), the first two calls
            // resend the last key.
            if (this.useLastKeyCnt < 2)
            {
                sKey = iRegKeyHandler.getLastUsedKey();
                this.useLastKeyCnt++;
            }
            else
            {
                if (this.useLastKey)
                    sKey = iRegKeyHandler.getLastUsedKey();
                else
                {
                    sKey = iRegKeyHandler.getNextKey();
                    this.useLastKeyCnt = 0;
                }
            }

            Byte[] sendKey = ByteHelper.StringToByteArray(sMode + sKey);

            // A decoded key longer than 64 bytes is not sent, and no dump answer is awaited.
            if (sendKey.Length <= 64)
            {
                Byte[] sendbuffer = new Byte[65];

                sendKey[0] = this.bDumpMode;
                Array.Copy(sendKey, 0, sendbuffer, 1, sendKey.Length);

                // Set before sending so that the device's reply is taken as a dump answer.
                this.waitForDumpAnswer = true;
                Device.SendMessage(sendbuffer);
            }
        }

        private readonly object dumpHaltLock = new object();
        private bool waitForDumpAnswer = false;

        /// <summary>
        /// Returns false without sending while a dump answer is pending; the lock keeps this check
        /// from overlapping the answer handling in DataHandlerThread.
        /// </summary>
        public bool Halt()
        {
            lock (this.dumpHaltLock)
            {
                if (this.waitForDumpAnswer)
                    return false;
                else
                    return SendUSBMessage("H");
            }
        }

        /// <summary>
        /// True for the same product and version pairs for which getPotato returns "none".
        /// </summary>
        public bool hasNewSecurityMethod()
        {
            switch (product)
            {
                case "E-sync":
                    {
                        switch (version)
                        {
                            case "300":
                            case "301":
                            case "310":
                            case "320":
                            case "330":
                            case "340":
                                return true;

                            default:
                                return false;
                        }
                    }

                case "eSYNC Tool":
                    switch (version)
                    {
                        case "310":
                        case "320":
                        case "330":
                        case "340":
                            return true;

                        default:
                            return false;
                    }

                case "E-puff":
                    switch (version)
                    {
                        case "100":
                        case "101":
                            return true;

                        default:
                            return false;
                    }

                case "E-PTOil":
                    switch (version)
                    {
                        case "100":
                        case "101":
                            return true;

                        default:
                            return false;
                    }

                default:
                    return false;
            }
        }

        public string getManufacturer()
        {
            throw new NotSupportedException();
        }

        public string getDescriptor()
        {
            throw new NotSupportedException();
        }

        public void setProducts(List<string> prods)
        {
            this.products = prods;
        }

        /// <summary>
        /// Reads the four characters after the first "vid_" in the device path; the search is case
        /// sensitive.
        /// </summary>
        public string getVID()
        {
            // Vid & Pid from DevicePath
            int tmp = Device.DevicePath.IndexOf("vid_");
            return Device.DevicePath.Substring(tmp + 4, 4);
        }

        /// <summary>
        /// Same as getVID, for the four characters after "pid_".
        /// </summary>
        public string getPID()
        {
            // Vid & Pid from DevicePath
            int tmp = Device.DevicePath.IndexOf("pid_");
            return Device.DevicePath.Substring(tmp + 4, 4);
        }
    }
}
