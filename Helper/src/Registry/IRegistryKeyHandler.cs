/*
 * Tracks a stored key list: handing keys out, marking the last one used, and replacing or clearing
 * the list.
 */
namespace Helper.Registry
{
    public interface IRegistryKeyHandler
    {
        bool isStoredKeys();
        string getLastUsedKey();
        string getNextKey();
        void setKeyToUsed();
        void setKeys(string sKeys);
        void deleteKeys();
        int getUnusedKeyNumber();
    }
}
