/*
 * Holds the display settings for a chart: visibility flags for the current, three voltage,
 * ignition and RPM series, plus flags for filtering and delta conversion. Each flag is private and
 * is read or changed through its own get/set method pair. The class does no validation and raises
 * no events, so a change is seen only when a caller next reads the flag.
 */
namespace CurrentTester2
{
    class ChartProperties
    {
        /// <summary>
        /// Defaults: every series except ignition starts visible.
        /// </summary>
        private bool CurrentIsVisible = true;
        private bool VoltageIsVisible = true;
        private bool Voltage2IsVisible = true;
        private bool Voltage3IsVisible = true;
        /// <summary>
        /// Ignition is the only series hidden until a caller turns it on.
        /// </summary>
        private bool IgnitionIsVisible = false;
        private bool RPMIsVisible = true;
        private bool CurrentIsSmooth = true;
        private bool VoltageIsSmooth = true;
        /// <summary>
        /// Filtering and delta conversion both start off.
        /// </summary>
        private bool UseFilter = false;
        private bool DeltaConversion = false;

        public bool getCurrentIsVisible()
        {
            return CurrentIsVisible;

        }
        public void setCurrentIsVisible(bool b)
        {
            CurrentIsVisible = b;
        }

        public bool getVoltageIsVisible()
        {
            return VoltageIsVisible;
        }

        public void setVoltageIsVisible(bool b)
        {
            VoltageIsVisible = b;
        }

        public bool getVoltage2IsVisible()
        {
            return Voltage2IsVisible;
        }

        public void setVoltage2IsVisible(bool b)
        {
            Voltage2IsVisible = b;
        }

        public bool getVoltage3IsVisible()
        {
            return Voltage3IsVisible;
        }

        public void setVoltage3IsVisible(bool b)
        {
            Voltage3IsVisible = b;
        }

        public bool getIgnitionIsVisible()
        {
            return IgnitionIsVisible;
        }

        public void setIgnitionIsVisible(bool b)
        {
            IgnitionIsVisible = b;
        }

        public bool getRPMIsVisible()
        {
            return RPMIsVisible;
        }

        public void setRPMIsVisible(bool b)
        {
            RPMIsVisible = b;
        }
        /// <summary>
        /// The UseFilter flag is exposed under the name FilterUsage.
        /// </summary>
        public bool getFilterUsage()
        {
            return UseFilter;
        }
        public void setFilterUsage(bool b)
        {
            UseFilter = b;
        }

        public bool getDeltaConvert()
        {
            return DeltaConversion;
        }

        public void setDeltaConvert(bool b)
        {
            DeltaConversion = b;
        }
    }
}
