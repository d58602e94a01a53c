/*
 * Holds app-wide settings in static state and keeps an in-memory translation table that relabels
 * WinForms controls. GlobalVars keeps the current language and unit selection in static fields
 * that every caller shares. LabelTrans reads and writes the default language through a registry
 * handler and stores translation rows in a flat list, looked up by language and label. Rows
 * carrying a reserved label map an English language name to its native name. The AutoTranslate
 * methods read GlobalVars.sDefaultLang, so the language should be loaded or set and the rows added
 * before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing.Imaging;


namespace CurrentTester2
{
    public static class GlobalVars
    {
        /// <summary>
        /// Starts as an empty string until loadDefaultLang, saveDefaultLang or the setter assigns
        /// it.
        /// </summary>
        static string _sDefaultLang = "";
        static int _iCurrentUnitIndex = 0;
        static string _sCurrentUnitShortname = "";
        static string _sCurrentUnitLongname = "";

        /// <summary>
        /// Recomputed on every read from the entry assembly's file version info, with periods
        /// removed from both names; e.g. company "A.B" and product "Tool" give
        /// "&lt;ApplicationData&gt;\AB\Tool\", always ending in a backslash.
        /// </summary>
        public static string sAppDataFolder
        {
            get
            {

                //make sure no "." in foldernames
                //e.g. company\product

                FileVersionInfo FVI = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
                string CompanyName = FVI.CompanyName.Replace(".", "");
                string ProductName = FVI.ProductName.Replace(".", "");

                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + CompanyName + @"\" + ProductName + @"\";
            }
        }



        public static string sDefaultLang
        {
            get { return _sDefaultLang; }
            set { _sDefaultLang = value; }
        }

        public static int iCurrentUnitIndex
        {
            get { return _iCurrentUnitIndex; }
            set { _iCurrentUnitIndex = value; }
        }
        public static string sCurrentUnitShortname
        {
            get { return _sCurrentUnitShortname; }
            set { _sCurrentUnitShortname = value; }
        }

        public static string sCurrentUnitLongname
        {
            get { return _sCurrentUnitLongname; }
            set { _sCurrentUnitLongname = value; }
        }


    }



    class LabelTrans
    {
        /// <summary>
        /// Supplied by the constructor and used only to load and save the default language.
        /// </summary>
        Helper.Registry.IRegistryHandler myReg;
        
        //keep empty key and value pairs to get language lists etc. (sEnglishName,sNativeLabel,sNativeName)
        string sNativeLabel="$NativE$"; 

        /// <summary>
        /// One table row: the English language name, a label (a control name or the reserved native
        /// marker), and the text for that pair.
        /// </summary>
        struct structTranslation
        {
            public string sLanguage;
            public string sLabel;
            public string sValue;
        }

        /// <summary>
        /// Rows are only appended, so duplicates can exist; lookups that stop at the first match
        /// return the earliest added row.
        /// </summary>
        List<structTranslation> lTrans = new List<structTranslation>();
        List<byte[]> lbaSource = new List<byte[]>(); //original binary data 
        
        public LabelTrans( Helper.Registry.IRegistryHandler regHandler)
        {
            myReg=regHandler;
        }
        /// <summary>
        /// Collects the native names of all languages in insertion order; returns an empty list,
        /// not null, when none are registered.
        /// </summary>
        public List<string> getAllNative()
        {
            List<string> lFull = new List<string>();
            foreach (structTranslation str in lTrans)
            {
                if (str.sLabel == sNativeLabel)
                {
                    lFull.Add(str.sValue);
                }
            }

            return lFull;
        }
        public void loadDefaultLang()
        {
            // Passes Helper.Constant.DefLang to the handler alongside the registry key and stores
            // the returned string globally.
            GlobalVars.sDefaultLang = myReg.getRegString(Helper.Constant.Reg_DefLang, Helper.Constant.DefLang);
        }

        /// <summary>
        /// An empty argument keeps the current global language, and a null global becomes "English"
        /// before it is written back to the registry.
        /// </summary>
        public void saveDefaultLang(string sDefaultLang="")
        {
            if (sDefaultLang != "")
            {
                GlobalVars.sDefaultLang = sDefaultLang;
            }

            if (GlobalVars.sDefaultLang == null)
            {
                GlobalVars.sDefaultLang = "English";
            }

            myReg.setRegString(Helper.Constant.Reg_DefLang, GlobalVars.sDefaultLang);

        }
        /// <summary>
        /// The loop has no break, so if several native rows share a name the last one's language is
        /// returned; "" when nothing matches.
        /// </summary>
        public string getEnglisByNative(string sNative)
        {
            string sTemp="";

            foreach (structTranslation str in lTrans)
            {
                if (str.sValue == sNative && str.sLabel == sNativeLabel) { sTemp = str.sLanguage; }
            }

            return sTemp;
        }
        public void setNative(string sEnglishName, string sNativeName)
        {
            structTranslation STR;
            STR.sLanguage = sEnglishName;
            STR.sLabel = sNativeLabel;
            STR.sValue = sNativeName;

            lTrans.Add(STR);

        }
        public string getNative(string sEnglishName)
        {
            string sTemp = "";

            foreach (structTranslation str in lTrans)
            {
                if (str.sLanguage == sEnglishName && str.sLabel == sNativeLabel)
                {
                    sTemp = str.sValue;
                    break;
                }
            }

            return sTemp;
        }
        /// <summary>
        /// Matches on language alone, so any row counts, including a native-name row added by
        /// setNative.
        /// </summary>
        public bool isLanguageExists(string sEnglishName)
        {
            bool bFound = false;

            foreach (structTranslation str in lTrans)
            {
                if (str.sLanguage == sEnglishName)
                {
                    bFound = true;
                    break;
                }
            }

            return bFound;

        }
        /// <summary>
        /// Always appends and returns true without checking for an existing label, so a second
        /// value for the same pair is shadowed by the first in getValue.
        /// </summary>
        public bool setValue(string sEnglishName, string sLabel, string sValue)
        {

            structTranslation STR;
            STR.sLanguage = sEnglishName;
            STR.sLabel = sLabel;
            STR.sValue = sValue;

            lTrans.Add(STR);

            return true;
        }

         public string getValue(string sEnglishName, string sLabel)
        {

            string sTemp = "";

            foreach (structTranslation str in lTrans)
            {
                if (str.sLanguage == sEnglishName && str.sLabel == sLabel)
                {
                    sTemp = str.sValue;
                    break;
                }
            }

            return sTemp;
        }
         /// <summary>
         /// Linear search for an exact language, label and value match; the result is a position in
         /// lTrans, or -1 when absent.
         /// </summary>
         public int getIndexOfValue(string sEnglishName, string sLabel, string sValue)
         {
             int iFound = -1;

             for (int i = 0; i < lTrans.Count; i++)
             {
                 structTranslation str = lTrans[i];
                 if (str.sLanguage == sEnglishName && str.sLabel == sLabel && str.sValue == sValue)
                 {
                     iFound = i;
                     break;
                 }

             }
             return iFound;


         }
         public bool isExists(string sEnglishName, string sLabel, string sValue)
         {
             int iIndex=getIndexOfValue(sEnglishName, sLabel,  sValue);

             if (iIndex == -1)
             {
                 return false;
             }
             else
             {
                 return true;
             }
         }

         /// <summary>
         /// Removes only the first matching row; later duplicates stay in the list.
         /// </summary>
         public bool removeValue(string sEnglishName, string sLabel, string sValue)
        {

            bool bFound = false;

            int idx = getIndexOfValue(sEnglishName, sLabel, sValue);
            if (idx >-1) 
            {
                lTrans.RemoveAt(idx);
                bFound = true;
            }
            
            return bFound;
        }
        /// <summary>
        /// Native-name rows are excluded, so the result holds only control labels.
        /// </summary>
        public Dictionary<string, string> getAllTransByLanguage(string sEnglishName)
        {
            Dictionary<string, string> dRet = new Dictionary<string, string>();

            bool bFound = false; 

            foreach (structTranslation str in lTrans)
            {
                if (str.sLanguage == sEnglishName && str.sLabel != sNativeLabel)
                {
                    // Dictionary.Add throws ArgumentException if the same label was added twice
                    // for this language.
                    dRet.Add(str.sLabel, str.sValue);
                    bFound = true;
                }
            }

            // Returns null rather than an empty dictionary, so callers must check before use.
            if (!bFound) { return null; }


            return dRet;
        }


        /// <summary>
        /// Only the form's direct children are visited; controls inside containers need a separate
        /// call such as the Panel overload.
        /// </summary>
        public void AutoTranslateForm(Form fTargetForm)
        {
            foreach (Control oControl in fTargetForm.Controls)
            {
                Type t = oControl.GetType();
                // The subclass checks let derived Label and Button types be translated as well.
                if (t == typeof(Label) || t.IsSubclassOf(typeof(Label)) || t == typeof(Button) || t.IsSubclassOf(typeof(Button)))
                {
                    // Any control whose name contains "_NOTRANS" keeps its designer text.
                    if (oControl.Name.IndexOf("_NOTRANS") == -1)
                    {
                        oControl.Text = getValue(GlobalVars.sDefaultLang, oControl.Name);

                        if (oControl.Text == "") { oControl.Text = "!!FIXME!! Missing " + GlobalVars.sDefaultLang + " translation!"; }
                    }
                } 
            }
        }

        /// <summary>
        /// Same logic as the Form overload, applied to a panel's direct children.
        /// </summary>
        internal void AutoTranslateForm(Panel pTargetPanel)
        {
            foreach (Control oControl in pTargetPanel.Controls)
            {
                Type t = oControl.GetType();
                if (t == typeof(Label) || t.IsSubclassOf(typeof(Label)) || t == typeof(Button) || t.IsSubclassOf(typeof(Button)))
                {
                    if (oControl.Name.IndexOf("_NOTRANS") == -1)
                    {
                        oControl.Text = getValue(GlobalVars.sDefaultLang, oControl.Name);

                        if (oControl.Text == "") { oControl.Text = "!!FIXME!! Missing " + GlobalVars.sDefaultLang + " translation!"; }
                    }
                } 
            }
        }

        //This is a magic function which will return all child menu items recursively
        IEnumerable<ToolStripMenuItem> GetItems(ToolStripMenuItem item)
        {
            // OfType skips separators and other non-menu entries; each item's descendants are
            // yielded before the item itself, depth first.
            foreach (ToolStripMenuItem i in item.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (i.HasDropDownItems)
                {
                    foreach (ToolStripMenuItem s in GetItems(i))
                        yield return s;
                }
                yield return i;
            }
        }

        public void AutoTranslateMenuStrip(MenuStrip msTargetMenustrip)
        {
            

            // Every top-level item and all of its nested items are gathered first, then translated
            // in a single pass.
            List<ToolStripMenuItem> tsMenuitem = new List<ToolStripMenuItem>();
            foreach (ToolStripMenuItem tsItem in msTargetMenustrip.Items.OfType<ToolStripMenuItem>())
            {
                tsMenuitem.Add(tsItem);
                tsMenuitem.AddRange(GetItems(tsItem));
            }

            foreach(ToolStripMenuItem item in tsMenuitem)
            {
                if (item.Name.IndexOf("_NOTRANS") == -1)
                {
                    // Unlike the form overloads, a missing translation leaves the menu text empty
                    // with no placeholder.
                    item.Text = getValue(GlobalVars.sDefaultLang, item.Name);
                }
            }
        }
    }



    /// <summary>
    /// A value type, so assigning or passing a sample copies all seven fields.
    /// </summary>
    struct MeasureStruct
    {
        public double timeStamp
        {
            get;
            set;
        }
        public double current
        {
            get;
            set;
        }
        public double voltage
        {
            get;
            set;
        }
        public double voltage2
        {
            get;
            set;
        }
        public double voltage3
        {
            get;
            set;
        }

        public int cylinder
        {
            get;
            set;
        }
        public double rpm
        {
            get;
            set;
        }
    }
}
