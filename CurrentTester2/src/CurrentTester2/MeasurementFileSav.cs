/*
 * Saves and loads measurement files as a zip archive with two entries: an XML-serialized
 * MeasurementDataSaveHeader and a flat stream of 64-byte packets. The header groups vehicle,
 * company, measurement, device and program data. save writes the header first and then the
 * packets. load reads the entries in the same order and cuts the packet entry back into 64-byte
 * arrays. Both log failures through Logger and report them by return value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;

using GenericLogger;
using USBBase;


namespace CurrentTester2
{
    public class ProgramData
    {
        public string Name { get; set; }
        public string Version { get; set; }
    }

    public class MeasurementData
    {
        public string Type { get; set; }
        public DateTime DateTime { get; set; }
        public string Comment { get; set; }
    }


    /// <summary>
    /// The root name and namespace are part of the file format; load deserializes with this same
    /// type, so changing either makes files saved earlier unreadable.
    /// </summary>
    [XmlRoot("ZalvoZa", Namespace = "http://www.tools.example")]
    public class MeasurementDataSaveHeader
    {
        [XmlElement("Vehicle")]
        public VehicleData vehicle;

        [XmlElement("Company")]
        public CompanyData company;

        [XmlElement("Measurement")]
        public MeasurementData measurement;

        [XmlElement("Device")]
        public USBDeviceData device;

        [XmlElement("App")]
        public ProgramData app;

        /// <summary>
        /// Every section starts as an empty object, so none is null when serialized. XmlSerializer
        /// runs this constructor before reading, so an element missing from the XML keeps its empty
        /// instance.
        /// </summary>
        public MeasurementDataSaveHeader()
        {
            vehicle = new VehicleData();
            company = new CompanyData();
            measurement = new MeasurementData();
            device = new USBDeviceData();
            app = new ProgramData();
        }

    }

    /// <summary>
    /// A saved measurement: one zip file holding the header as XML and the raw 64-byte packets.
    /// </summary>
    public static class MeasurementFile
    {
        /// <summary>
        /// File dialog filter in description|pattern form.
        /// </summary>
        public const string sFilter = "Measurement|*.ctm";
        const string sHeaderEntry = "header.xml";
        const string sPacketsEntry = "packets.bin";
        const int iPacketSize = 64;

        /// <summary>
        /// Fills a CompanyData from seven registry values; PTRegistry.getRegistry gives an empty
        /// string for any value or key that is missing.
        /// </summary>
        public static CompanyData companyFromRegistry()
        {
            PTRegistry reg = new PTRegistry();
            CompanyData cd = new CompanyData();
            cd.CompanyName = reg.getRegistry("CompanyName");
            cd.Street = reg.getRegistry("Street");
            cd.ZIP = reg.getRegistry("ZIP");
            cd.City = reg.getRegistry("City");
            cd.Phone = reg.getRegistry("Phone");
            cd.Email = reg.getRegistry("Email");
            cd.Web = reg.getRegistry("Web");
            return cd;
        }

        /// <summary>
        /// Create mode refuses a file that already exists at sPath, so that case also lands in the
        /// catch and returns false.
        /// </summary>
        public static bool save(string sPath, MeasurementDataSaveHeader header, List<byte[]> lPackets)
        {
            try
            {
                using (ZipArchive zip = ZipFile.Open(sPath, ZipArchiveMode.Create))
                {
                    using (Stream s = zip.CreateEntry(sHeaderEntry).Open())
                    {
                        new XmlSerializer(typeof(MeasurementDataSaveHeader)).Serialize(s, header);
                    }
                    using (Stream s = zip.CreateEntry(sPacketsEntry).Open())
                    {
                        // Each packet must hold at least 64 bytes; exactly its first 64 are
                        // written, back to back, with no count or separator.
                        foreach (byte[] baPacket in lPackets)
                            s.Write(baPacket, 0, iPacketSize);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.error("Measurement file not saved: " + sPath + " " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The header, with the packets added to lPackets; null when the file can't be read.
        /// </summary>
        public static MeasurementDataSaveHeader load(string sPath, List<byte[]> lPackets)
        {
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(sPath))
                {
                    MeasurementDataSaveHeader header;
                    // GetEntry returns null for a missing entry, so Open throws and load returns
                    // null.
                    using (Stream s = zip.GetEntry(sHeaderEntry).Open())
                    {
                        header = (MeasurementDataSaveHeader)new XmlSerializer(typeof(MeasurementDataSaveHeader)).Deserialize(s);
                    }
                    using (Stream s = zip.GetEntry(sPacketsEntry).Open())
                    {
                        byte[] baPacket = new byte[iPacketSize];
                        // Reading stops at the first read that doesn't fill a whole 64-byte
                        // packet, so a short tail is dropped.
                        while (s.Read(baPacket, 0, iPacketSize) == iPacketSize)
                        {
                            lPackets.Add(baPacket);
                            // A fresh buffer for each packet keeps the list entries from sharing
                            // one array.
                            baPacket = new byte[iPacketSize];
                        }
                    }
                    return header;
                }
            }
            catch (Exception ex)
            {
                // Packets added before a failure stay in lPackets even though null is returned.
                Logger.error("Measurement file not read: " + sPath + " " + ex.Message);
                return null;
            }
        }
    }
}
