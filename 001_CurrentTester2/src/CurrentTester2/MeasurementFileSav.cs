using System;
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
    /// This element name and namespace have to stay the same, or saved measurement files will no
    /// longer deserialize.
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
        /// Every section is created here so that serializing an empty header never writes null
        /// elements.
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
}
