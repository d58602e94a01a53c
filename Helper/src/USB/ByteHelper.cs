using System;
using System.Text;

namespace Helper.USB
{
    public static class ByteHelper
    {
        /// <summary>
        /// A HID report of iLength bytes: byte 0 is the report id 0, the ASCII text follows from
        /// byte 1 and the rest stays 0.
        /// </summary>
        public static byte[] ConvertToUSBByteArray(string sMsg, int iLength)
        {
            byte[] baReport = new byte[iLength];
            byte[] baText = Encoding.ASCII.GetBytes(sMsg);
            Array.Copy(baText, 0, baReport, 1, Math.Min(baText.Length, iLength - 1));
            return baReport;
        }

        /// <summary>
        /// Hex text, two digits a byte, to its bytes: "4400ff" gives { 0x44, 0x00, 0xFF }.
        /// </summary>
        public static byte[] StringToByteArray(string sHex)
        {
            byte[] baRet = new byte[sHex.Length / 2];
            for (int i = 0; i < baRet.Length; i++)
            {
                baRet[i] = Convert.ToByte(sHex.Substring(i * 2, 2), 16);
            }
            return baRet;
        }
    }
}
