/*
 * Plain holder of four device strings; Firmware starts preset, the others start null.
 */
using System;

namespace CurrentTester2
{
    public class USBDeviceData
    {   
        
        public string Name { get; set; }
        public string Type { get; set; }
        public string Serial { get; set; }
        public string Firmware { get; set; } = "110";

    }
}
