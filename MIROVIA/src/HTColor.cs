/*
 * Shared palette of static Color fields read by the buttons and labels; the three-argument
 * FromArgb calls give fully opaque colors. HTButtonBack copies HTYellow's value during type
 * initialization, because Color is a struct. Reassigning HTYellow later therefore leaves the
 * button color unchanged.
 */
using System.Drawing;

namespace MIROVIA {
  public static class HTColor {

    public static Color HTYellow = Color.FromArgb( 254, 253, 56);
    public static Color HTYellowMenuSelected = Color.FromArgb(90, 70, 5);
    public static Color HTGrayMedium = Color.FromArgb(60, 60, 60);
    public static Color HTGrayLight = Color.FromArgb(161, 161, 161);
    public static Color HTGrayGraphBackground = Color.FromArgb(73, 73, 73);
    public static Color HTGray = Color.FromArgb(51, 51, 51);
    public static Color HTGrayDark = Color.FromArgb(41, 41, 41);
    public static Color HTGrayDarker = Color.FromArgb(30, 30, 30);
    public static Color HTGrayText = Color.FromArgb(200, 220, 240);
    public static Color HTTextboxBg = Color.FromArgb(220, 220, 220);
    public static Color HTTextboxFore = Color.FromArgb(33, 33, 33);
    /// <summary>
    /// Four-argument form, with alpha first: alpha 255, red 120, green 160, blue 33, so this color
    /// is as opaque as the others.
    /// </summary>
    public static Color HTSelectorYellow = Color.FromArgb(255, 120, 160, 33);

    // 버튼 색상
    public static Color HTButtonBack = HTYellow;
    public static Color HTButtonBackHover = Color.FromArgb(208, 188, 2);
    public static Color HTButtonBackClick = Color.FromArgb(255, 255, 2);
    public static Color HTButtonFore = Color.Black;

    // 다이얼로그 색상
    public static Color HTDiaBACKGROUND = Color.FromArgb(240, 240, 240);
    public static Color HTDiaBLACK = Color.FromArgb(0, 0, 0);
    public static Color HTDiaBLACK_shadow = Color.FromArgb(216, 216, 216);
    /// <summary>
    /// The red and green shadows are their base color plus 30 on each channel, so 187, 30, 16
    /// becomes 217, 60, 46. The yellow shadow follows the same step, except that red stays at the
    /// byte maximum of 255.
    /// </summary>
    public static Color HTDiaRED = Color.FromArgb(187, 30, 16);
    public static Color HTDiaRED_shadow = Color.FromArgb(217, 60, 46);
    public static Color HTDiaYELLOW = Color.FromArgb(255, 220, 0);
    public static Color HTDiaYELLOW_shadow = Color.FromArgb(255, 250, 30);
    public static Color HTDiaGREEN = Color.FromArgb(97, 153, 59);
    public static Color HTDiaGREEN_shadow = Color.FromArgb(127, 183, 89);
  }
}
