/*
 * Stores and reads string values under one fixed subkey of HKEY_CURRENT_USER. Registry.SetValue
 * creates the key on first write. getRegistry returns an empty string when the key is missing,
 * because GetValue then yields null and ToString throws NullReferenceException.
 */
using System;
using Microsoft.Win32;


namespace MIROVIA
{
    public class HTRegistry
    {
        private const string sUserRoot = "HKEY_CURRENT_USER";
        private const string sSubkey = "TelteTix";
        private const string sKeyName = sUserRoot + "\\" + sSubkey;

        public void setRegistry(string sKey, string sValue)
        {
            Registry.SetValue(sKeyName, sKey, sValue);
        }
        public string getRegistry(string sKey)
        {
            string sValue = "";
            
            try
            {
                sValue = Registry.GetValue(sKeyName, sKey, "").ToString();
            }
            catch (NullReferenceException)
            {
                sValue = "";
            }
            return sValue;
        }
    }

}
