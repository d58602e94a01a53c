using System;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace Design
{
    /// <summary>
    /// The theme's fonts, loaded from the embedded TrueType resources. Every field stays null until
    /// setFonts has run.
    /// </summary>
    public static class PTFont
    {
        public static Font fontUbuntu;
        public static Font fontUbuntuM;
        public static Font fontUbuntuXL;

        public static Font fontFlaticonS;
        public static Font fontFlaticonM;
        public static Font fontFlaticonL;
        public static Font fontFlaticonXL;
        public static Font fontFlaticonXXL;
        public static Font fontFlaticonXXXL;

        public static Font fontDigimono;
        public static Font fontDigimonoM;
        public static Font fontDigimonoL;
        public static Font fontDigimonoXXL;
        public static Font fontDigimonoXXXL;

        // The collections are kept, since their families are used by the fonts above; each reads
        // its font from its unmanaged buffer while it lives, so those buffers are never freed.
        static PrivateFontCollection pfcUbuntu;
        static PrivateFontCollection pfcFlaticon;
        static PrivateFontCollection pfcDigimono;

        public static void setFonts()
        {
            if (fontUbuntu != null)
                return;

            pfcUbuntu = load(Properties.Resources.ubuntu);
            FontFamily ffUbuntu = family(pfcUbuntu);
            fontUbuntu = new Font(ffUbuntu, 10, FontStyle.Regular, GraphicsUnit.Point);
            fontUbuntuM = new Font(ffUbuntu, 12, FontStyle.Regular, GraphicsUnit.Point);
            fontUbuntuXL = new Font(ffUbuntu, 18, FontStyle.Regular, GraphicsUnit.Point);

            pfcFlaticon = load(Properties.Resources.flaticon);
            FontFamily ffFlaticon = family(pfcFlaticon);
            fontFlaticonS = new Font(ffFlaticon, 11, FontStyle.Regular, GraphicsUnit.Point);
            fontFlaticonM = new Font(ffFlaticon, 16, FontStyle.Regular, GraphicsUnit.Point);
            fontFlaticonL = new Font(ffFlaticon, 24, FontStyle.Regular, GraphicsUnit.Point);
            fontFlaticonXL = new Font(ffFlaticon, 32, FontStyle.Regular, GraphicsUnit.Point);
            fontFlaticonXXL = new Font(ffFlaticon, 40, FontStyle.Regular, GraphicsUnit.Point);
            fontFlaticonXXXL = new Font(ffFlaticon, 60, FontStyle.Regular, GraphicsUnit.Point);

            pfcDigimono = load(Properties.Resources.digimono);
            FontFamily ffDigimono = family(pfcDigimono);
            fontDigimono = new Font(ffDigimono, 10, FontStyle.Regular, GraphicsUnit.Point);
            fontDigimonoM = new Font(ffDigimono, 14, FontStyle.Regular, GraphicsUnit.Point);
            fontDigimonoL = new Font(ffDigimono, 20, FontStyle.Regular, GraphicsUnit.Point);
            fontDigimonoXXL = new Font(ffDigimono, 32, FontStyle.Regular, GraphicsUnit.Point);
            fontDigimonoXXXL = new Font(ffDigimono, 48, FontStyle.Regular, GraphicsUnit.Point);
        }

        /// <summary>
        /// Mono's libgdiplus measures no text in a private font family (heights throw or come out
        /// huge), so under Mono the installed family of the same name is taken when there is one.
        /// </summary>
        static FontFamily family(PrivateFontCollection pfc)
        {
            if (Type.GetType("Mono.Runtime") != null)
            {
                try { return new FontFamily(pfc.Families[0].Name); } catch (ArgumentException) { }
            }
            return pfc.Families[0];
        }

        static PrivateFontCollection load(byte[] baFont)
        {
            PrivateFontCollection pfc = new PrivateFontCollection();
            IntPtr unsafePtr = Marshal.AllocCoTaskMem(baFont.Length);
            Marshal.Copy(baFont, 0, unsafePtr, baFont.Length);
            pfc.AddMemoryFont(unsafePtr, baFont.Length);
            return pfc;
        }
    }
}
