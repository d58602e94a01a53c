using System;
using Microsoft.Win32;

namespace CurrentTester2
{
    /// <summary>
    /// Stores shop settings as strings under one per-user registry key.
    /// </summary>
    public class PTRegistry
    {
        //Characters
        const string sUserRoot = "HKEY_CURRENT_USER";
        const string sSubkey = "ZalvoZa";
        const string sKeyName = sUserRoot + "\\" + sSubkey;

        //Methods
        /// <summary>
        /// Setting the application's registry value for host computer.
        /// </summary>
        public void setRegistry(string sKey, string sValue)
        {
            Registry.SetValue(sKeyName, sKey, sValue);
        }

        /// <summary>
        /// Getting the application's registry value for host computer.
        /// </summary>
        public string getRegistry(string sKey)
        {
            // A missing key makes GetValue return null and ToString throw, which is caught and
            // turned into an empty string.
            string sResult = "";
            
            try
            {
                    sResult = Registry.GetValue(sKeyName, sKey, "").ToString();
            }
            catch (NullReferenceException)
            {
                sResult = "";
            }
            return sResult; 
        }
    }
}
