/*
 * Stores and reads string settings as named values under one fixed subkey of HKEY_CURRENT_USER.
 * Reads return an empty string when the key or the value is absent.
 */
using Microsoft.Win32;
using System;

namespace CurrentTester
{
    public class PTRegistry
    {
        private static string sUserRoot = "HKEY_CURRENT_USER";
        private static string sSubkey = "ZalvoZa";
        private static string sKeyName =  sUserRoot + "\\" + sSubkey;
        

        public void setRegistry(string sKey, string sValue)
        {
            Registry.SetValue(sKeyName, sKey, sValue);
        }

        public string getRegistry(string sKey)
        {
            string sValue = "";
            try
            {
                // Registry.GetValue returns null when the subkey does not exist, so ToString
                // throws and the catch turns that into "". A missing value name yields the ""
                // default directly.
                sValue = Registry.GetValue(sKeyName, sKey, "").ToString();
            }
            catch (System.NullReferenceException)
            {
                sValue = "";
            }

            return sValue;
        }
    }
}
