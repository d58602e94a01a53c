using Microsoft.Win32;

namespace Helper.Registry
{
    /// <summary>
    /// String values under HKEY_CURRENT_USER\Software\company\product.
    /// </summary>
    public class RegistryHandler : IRegistryHandler
    {
        private string sKeyPath;

        public RegistryHandler(string sCompany, string sProduct)
        {
            this.sKeyPath = @"Software\" + sCompany + @"\" + sProduct;
        }

        /// <summary>
        /// The stored value, or sDefault when the key or the value is missing.
        /// </summary>
        public string getRegString(string sName, string sDefault)
        {
            using (RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(this.sKeyPath))
            {
                object oValue = rk == null ? null : rk.GetValue(sName);
                return oValue == null ? sDefault : oValue.ToString();
            }
        }

        public void setRegString(string sName, string sValue)
        {
            using (RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(this.sKeyPath))
            {
                rk.SetValue(sName, sValue);
            }
        }
    }
}
