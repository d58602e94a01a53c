/*
 * Reads and writes named string values, with a caller's default for a value that is not stored.
 */
namespace Helper.Registry
{
    public interface IRegistryHandler
    {
        string getRegString(string sName, string sDefault);
        void setRegString(string sName, string sValue);
    }
}
