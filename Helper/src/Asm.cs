/*
 * Reads the company and product attributes of the entry assembly, the executable that started the
 * process; each getter gives "" when its attribute is missing.
 */
using System.Reflection;

namespace Helper
{
    /// <summary>
    /// Company and product of the program that runs, read from its entry assembly.
    /// </summary>
    public class Asm
    {
        public string AssemblyCompany
        {
            get
            {
                // GetEntryAssembly returns null when the process was started from unmanaged code,
                // and this call then throws NullReferenceException.
                object[] oaAttr = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                return oaAttr.Length == 0 ? "" : ((AssemblyCompanyAttribute)oaAttr[0]).Company;
            }
        }

        public string AssemblyProduct
        {
            get
            {
                object[] oaAttr = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                return oaAttr.Length == 0 ? "" : ((AssemblyProductAttribute)oaAttr[0]).Product;
            }
        }
    }
}
