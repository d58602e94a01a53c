using System;

namespace Helper.Registry
{
    /// <summary>
    /// Keeps, per device serial, the key list that the key server sent and how far it is used.
    /// It makes no key: with nothing stored every getter answers "" or 0.
    /// </summary>
    public class RegistryKeyHandler : IRegistryKeyHandler
    {
        private RegistryHandler regHandler;
        private string sKeysName;
        private string sUsedName;
        // Index of the key handed out last by getLastUsedKey or getNextKey.
        private int iHanded = -1;

        public RegistryKeyHandler(RegistryHandler pRegHandler, string sSerial)
        {
            this.regHandler = pRegHandler;
            this.sKeysName = CryptoClass.encrypt("Keys" + sSerial);
            this.sUsedName = CryptoClass.encrypt("Used" + sSerial);
        }

        private string[] getKeys()
        {
            return this.regHandler.getRegString(this.sKeysName, "").Split(new char[] { ';', ',', ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Index of the last key the device accepted, -1 when none was.
        /// </summary>
        private int getUsedIndex()
        {
            return Int32.Parse(this.regHandler.getRegString(this.sUsedName, "-1"));
        }

        public bool isStoredKeys()
        {
            return getKeys().Length > 0;
        }

        public string getLastUsedKey()
        {
            string[] saKeys = getKeys();
            int iUsed = getUsedIndex();
            if (iUsed < 0 || iUsed >= saKeys.Length)
                return "";
            this.iHanded = iUsed;
            return saKeys[iUsed];
        }

        public string getNextKey()
        {
            string[] saKeys = getKeys();
            int iNext = getUsedIndex() + 1;
            if (iNext >= saKeys.Length)
                return "";
            this.iHanded = iNext;
            return saKeys[iNext];
        }

        /// <summary>
        /// The key handed out last was accepted by the device.
        /// </summary>
        public void setKeyToUsed()
        {
            if (this.iHanded >= 0)
                this.regHandler.setRegString(this.sUsedName, this.iHanded.ToString());
        }

        /// <summary>
        /// A new list from the key server replaces the old one; none of it is used yet.
        /// </summary>
        public void setKeys(string sKeys)
        {
            this.regHandler.setRegString(this.sKeysName, sKeys);
            this.regHandler.setRegString(this.sUsedName, "-1");
            this.iHanded = -1;
        }

        public void deleteKeys()
        {
            setKeys("");
        }

        public int getUnusedKeyNumber()
        {
            return Math.Max(0, getKeys().Length - getUsedIndex() - 1);
        }
    }
}
