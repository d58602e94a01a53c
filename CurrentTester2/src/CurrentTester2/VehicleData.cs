/*
 * Stores partnerName, id and km strings; validity depends on id alone.
 */
using System;

namespace CurrentTester2
{
    public class VehicleData
    {
        public string partnerName { get; set; }
        public string id { get; set; }
        public string km { get; set; }

        /// <summary>
        /// Any non-empty id passes, whitespace included; null or empty fails.
        /// </summary>
        public Boolean getValid()
        {
            if (id != null && id.Length > 0)
            {
                return true;
            }
            return false;
        }
    }
}
