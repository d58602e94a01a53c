// Stand-in for the maker's key-server client (NC.NetCom). That server sells dump keys, a purchase
// check: this stand-in is never connected and refuses every request. It makes no key.
namespace NC
{
    public class NetCom
    {
        public bool isConnected()
        {
            return false;
        }

        public void setLastKey(string sLastKey)
        {
        }

        public void setHardware(string sSerial, string sUID, string sCustomerID)
        {
        }

        public void generateJSONString(string sCommand)
        {
        }

        /// <summary>
        /// The server's answer to the last request: always a refusal.
        /// </summary>
        public string readJSONString()
        {
            return "{\"success\":false,\"reason\":\"no connection to the key server\",\"md5\":\"\"}";
        }
    }
}
