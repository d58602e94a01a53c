/*
 * Holds the theme's colours as writable static fields that themed controls such as PTButton read
 * in their constructors, so a change reaches only controls made afterwards.
 */
using System.Drawing;

namespace Design
{
    /// <summary>
    /// The dark-blue theme: blue background, white text, a header a shade lighter.
    /// </summary>
    public static class PTColor
    {
        public static Color Background = Color.FromArgb(16, 32, 72);
        public static Color Background2 = Color.FromArgb(8, 16, 40);
        public static Color Header = Color.FromArgb(28, 48, 100);
        public static Color Frame = Color.FromArgb(70, 110, 190);
        public static Color Caption = Color.White;

        /// <summary>
        /// Color is a struct, so this copies Header once when the class is initialised; assigning
        /// Header later leaves HeadButton unchanged.
        /// </summary>
        public static Color HeadButton = Header;
        public static Color HeadButtonHover = Color.FromArgb(50, 80, 150);
        public static Color HeadButtonClick = Color.FromArgb(90, 130, 210);
        public static Color HeadButtonText = Color.White;

        public static Color LabelNormalBack = Color.Transparent;
        public static Color LabelNormalFore = Color.White;

        public static Color zalvozalogoColor = Color.FromArgb(0, 84, 166);
    }
}
