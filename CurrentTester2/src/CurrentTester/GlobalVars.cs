/*
 * Process-wide settings shared through static properties: the interface language that LabelTrans
 * reads and writes, the values held in iCurrentUnitIndex, sCurrentUnitShortname and
 * sCurrentUnitLongname, and a per-user data folder path.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace CurrentTester
{
    public static class GlobalVars
    {
        private static string _sDefaultLang = "";
        private static int _iCurrentUnitIndex = 0;
        private static string _sCurrentUnitShortname = "";
        private static string _sCurrentUnitLongname = "";
        
        /// <summary>
        /// Computed again on every read from the entry assembly's company and product names with
        /// their dots removed. It sits under the roaming application-data folder and ends in a
        /// backslash. The folder is not created here.
        /// </summary>
        public static string sAppDataFolder
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly();
                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                string text = fileVersionInfo.CompanyName.Replace(".", "");
                string text2 = fileVersionInfo.ProductName.Replace(".", "");
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + text + "\\" + text2 + "\\";
            }
        }

        public static string sDefaultLang
        {
            get { return _sDefaultLang; }
            set { _sDefaultLang = value; }
        }
        public static int iCurrentUnitIndex { get { return _iCurrentUnitIndex; } set { _iCurrentUnitIndex = value; } }
        public static string sCurrentUnitShortname { get { return _sCurrentUnitShortname; } set { _sCurrentUnitShortname = value; } }
        public static string sCurrentUnitLongname { get { return _sCurrentUnitLongname; } set { _sCurrentUnitLongname = value; } }
    }
}
