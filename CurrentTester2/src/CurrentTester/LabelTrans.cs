/*
 * Keeps an in-memory table of translation records, each holding a language, a label and a value,
 * and uses it to fill the Text of WinForms labels, buttons and menu items for the language in
 * GlobalVars.sDefaultLang. A language's own name is stored as an ordinary record under the
 * reserved label in sNativeLabel, so lookups either target that label or skip it. The chosen
 * language is read from and written to the registry key DefaultLang through myReg. Records are
 * only ever appended or removed here, so callers must fill the table with setValue and setNative
 * before translating anything.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace CurrentTester
{
    class LabelTrans
    {

        /// <summary>
        /// One table row. Rows that hold a language's native name carry sNativeLabel in sLabel.
        /// </summary>
        struct structTranslation
        {
            public string sLanguage;
            public string sLabel;
            public string sValue;
        }

        private PTRegistry myReg = new PTRegistry();
        string sNativeLabel = "$NativE$";
        private List<structTranslation> lTrans = new List<structTranslation>();
        private List<byte[]> lbaSource = new List<byte[]>();

        /// <summary>
        /// Returns the native names of every language in insertion order. A duplicate stays in the
        /// result if setNative was called twice for the same language.
        /// </summary>
        public List<string> getAllNative()
        {
            List<string> lsNative = new List<string>();
            foreach (structTranslation st in lTrans)
            {
                if (st.sLabel == sNativeLabel)
                {
                    lsNative.Add(st.sValue);
                }
            }
            return lsNative;
        }

        /// <summary>
        /// An empty registry value falls back to English. The result goes into GlobalVars, which
        /// the AutoTranslate methods read.
        /// </summary>
        public void loadDefaultLang()
        {
            GlobalVars.sDefaultLang = myReg.getRegistry("DefaultLang");
            if (GlobalVars.sDefaultLang == "")
            {
                GlobalVars.sDefaultLang = "English";
            }
        }

        /// <summary>
        /// An empty argument keeps whatever GlobalVars already holds and saves that. A null global
        /// is replaced by English before it is written.
        /// </summary>
        public void saveDefaultLang(string sDefaultLang = "")
        {
            if (sDefaultLang != "")
            {
                GlobalVars.sDefaultLang = sDefaultLang;
            }
            if (GlobalVars.sDefaultLang == null)
            {
                GlobalVars.sDefaultLang = "English";
            }

            myReg.setRegistry("DefaultLang", GlobalVars.sDefaultLang);
        }

        /// <summary>
        /// There is no break, so when several languages share a native name the last matching
        /// record wins, unlike getNative, which returns the first. Returns an empty string when
        /// nothing matches.
        /// </summary>
        public string getEnglisByNative(string sNative)
        {
            string sTmp = "";
            foreach (structTranslation st in lTrans)
            {
                if (st.sValue == sNative && st.sLabel == sNativeLabel)
                {
                    sTmp = st.sLanguage;
                }
            }
            return sTmp;
        }

        public void setNative(string sEnglishName, string sNativeName)
        {
            structTranslation trans;
            trans.sLanguage = sEnglishName;
            trans.sLabel = sNativeLabel;
            trans.sValue = sNativeName;
            lTrans.Add(trans);
        }

        public string getNative(string sEnglishName)
        {
            string sTmp = "";
            foreach (structTranslation st in lTrans)
            {
                if (st.sLanguage == sEnglishName && st.sLabel == sNativeLabel)
                {
                    sTmp = st.sValue;
                    break;
                }
            }
            return sTmp;
        }

        /// <summary>
        /// Matches any record of the language, native-name rows included, so a language added only
        /// through setNative counts as existing.
        /// </summary>
        public bool isLanguageExists(string sEnglishName)
        {
            bool blnReturn = false;
            foreach (structTranslation st in lTrans)
            {
                if (st.sLanguage == sEnglishName)
                {
                    blnReturn = true;
                    break;
                }
            }
            return blnReturn;
        }

        /// <summary>
        /// Appends without looking for an existing label, so a repeated label is stored twice and
        /// getValue keeps returning the first one. Always returns true.
        /// </summary>
        public bool setValue(string sEnglishName, string sLabel, string sValue)
        {
            structTranslation trans;
            trans.sLanguage = sEnglishName;
            trans.sLabel = sLabel;
            trans.sValue = sValue;
            lTrans.Add(trans);
            return true;
        }

        /// <summary>
        /// Returns the first matching value, or an empty string when none exists. The control
        /// overloads of AutoTranslateForm treat that empty string as a missing translation.
        /// </summary>
        public string getValue(string sEnglishName, string sLabel)
        {
            string sTmp = "";
            foreach (structTranslation st in lTrans)
            {
                if (st.sLanguage == sEnglishName && st.sLabel == sLabel)
                {
                    sTmp = st.sValue;
                    break;
                }
            }
            return sTmp;
        }

        /// <summary>
        /// Gives the index of the first record matching all three fields, or -1. isExists and
        /// removeValue build on it.
        /// </summary>
        public int getIndexOfValue(string sEnglishName, string sLabel, string sValue)
        {
            int iReturn = -1;
            for (int i = 0; i < lTrans.Count; i++)
            {
                structTranslation st = lTrans[i];
                if (st.sLanguage == sEnglishName && st.sLabel == sLabel && st.sValue == sValue)
                {
                    iReturn = i;
                    break;
                }
            }
            return iReturn;
        }

        public bool isExists(string sEnglishName, string sLabel, string sValue)
        {
            if (getIndexOfValue(sEnglishName, sLabel, sValue) == -1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes only the first exact match, so any further duplicates stay in the table.
        /// </summary>
        public bool removeValue(string sEnglishName, string sLabel, string sValue)
        {
            bool blnReturn = false;
            int iIndex = getIndexOfValue(sEnglishName, sLabel, sValue);
            if (iIndex > -1)
            {
                lTrans.RemoveAt(iIndex);
                blnReturn = true;
            }
            return blnReturn;
        }

        /// <summary>
        /// Collects every non-native label of a language and returns null, rather than an empty
        /// dictionary, when there are none. Dictionary.Add throws ArgumentException if the language
        /// holds the same label twice.
        /// </summary>
        public Dictionary<string, string> getAllTransByLanguage(string sEnglishName)
        {
            Dictionary<string, string> returnDictionary = new Dictionary<string, string>();
            bool blnReturn = false;
            foreach (structTranslation st in lTrans)
            {
                if (st.sLanguage == sEnglishName)
                {
                    if (st.sLabel != sNativeLabel)
                    {
                        returnDictionary.Add(st.sLabel, st.sValue);
                        blnReturn = true;
                    }
                }
            }
            if (blnReturn == false)
            {
                return null;
            }
            return returnDictionary;
        }

        /// <summary>
        /// Only the form's direct child controls are visited, so labels or buttons inside
        /// containers need the Panel overload. A control whose Name contains _NOTRANS keeps its
        /// text. Any other gets the value stored under its Name, or a visible placeholder when no
        /// value exists.
        /// </summary>
        public void AutoTranslateForm(Form fTargetForm)
        {
            foreach (Control ctrTmp in fTargetForm.Controls)
            {
                Type tyTmp = ctrTmp.GetType();
                if (tyTmp == typeof(Label) || tyTmp.IsSubclassOf(typeof(Label)) || tyTmp == typeof(Button) || tyTmp.IsSubclassOf(typeof(Button)))
                {
                    if (ctrTmp.Name.IndexOf("_NOTRANS") == -1)
                    {
                        ctrTmp.Text = getValue(GlobalVars.sDefaultLang, ctrTmp.Name);
                        if (ctrTmp.Text == "")
                        {
                            ctrTmp.Text = "!!FIXME!! Missing " + GlobalVars.sDefaultLang + " translation!";
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Applies the same rules as the Form overload to the direct children of one panel.
        /// </summary>
        internal void AutoTranslateForm(Panel pTargetPanel)
        {
            foreach (Control ctrTmp in pTargetPanel.Controls)
            {
                Type tyTmp = ctrTmp.GetType();
                if (tyTmp == typeof(Label) || tyTmp.IsSubclassOf(typeof(Label)) || tyTmp == typeof(Button) || tyTmp.IsSubclassOf(typeof(Button)))
                {
                    if (ctrTmp.Name.IndexOf("_NOTRANS") == -1)
                    {
                        ctrTmp.Text = getValue(GlobalVars.sDefaultLang, ctrTmp.Name);
                        if (ctrTmp.Text == "")
                        {
                            ctrTmp.Text = "!!FIXME!! Missing " + GlobalVars.sDefaultLang + " translation!";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks drop-down items depth first and yields an item's descendants before the item
        /// itself. Every entry is cast to ToolStripMenuItem.
        /// </summary>
        private IEnumerable<ToolStripMenuItem> GetItems(ToolStripMenuItem item)
        {
            foreach (ToolStripItem currentItem in item.DropDownItems)
            {
                if (((ToolStripMenuItem)currentItem).HasDropDownItems)
                {
                    foreach (var subItem in GetItems(((ToolStripMenuItem)currentItem)))
                    {
                        yield return subItem;
                    }
                }
                yield return ((ToolStripMenuItem)currentItem);
            }
        }

        /// <summary>
        /// Gathers the top-level items and all nested ones, then sets each item's text from the
        /// table, keyed by its Name. Unlike the control overloads, no placeholder is written, so a
        /// missing translation leaves the text empty.
        /// </summary>
        public void AutoTranslateMenuStrip(MenuStrip msTargetMenustrip)
        {

            List<ToolStripMenuItem> ltsmiTMP = new List<ToolStripMenuItem>();
            foreach (ToolStripMenuItem tsmi in msTargetMenustrip.Items)
            {
                ltsmiTMP.Add(tsmi);
                ltsmiTMP.AddRange(GetItems(tsmi));
            }

            foreach (ToolStripMenuItem tsmi in ltsmiTMP)
            {
                if (tsmi.Name.IndexOf("_NOTRANS") == -1)
                {
                    tsmi.Text = getValue(GlobalVars.sDefaultLang, tsmi.Name);
                }
            }

        }
    }
}
