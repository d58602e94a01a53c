namespace Helper
{
    /// <summary>
    /// Registry value names and defaults shared by the programs.
    /// </summary>
    public static class Constant
    {
        public const string Reg_DefLang = "DefaultLanguage";
        public const string DefLang = "English";
        public const string Reg_Customer = "CustomerID";
    }
}
