/*
 * Loads six font resources embedded in the program, registers each with both GDI and GDI+, and
 * publishes the resulting families and fixed-size Font objects as public static fields that the
 * label and button classes read. SetFonts is the only public entry point. It runs the six loaders
 * in turn, and each loader adds one PrivateFontCollection to lFontCollections, whose count also
 * serves as the already-loaded flag. Every font field stays null until SetFonts has run, so
 * anything that reads them earlier gets null. Under Mono, usableFamily swaps each private family
 * for an installed family of the same name when one exists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Text;

namespace MIROVIA
{
  public static class Fonts
  {
    /// <summary>
    /// GDI call that installs a font from a memory block for this process only; pdv must be zero,
    /// and pcFonts receives the number of fonts installed, which the loaders do not read. GDI-based
    /// drawing such as TextRenderer finds the family through this registration, since AddMemoryFont
    /// registers it only with GDI+.
    /// </summary>
    [DllImport("gdi32.dll")]
    static extern IntPtr AddFontMemResourceEx(IntPtr pbFont,
        uint cbFont,
        IntPtr pdv,
        [System.Runtime.InteropServices.In] ref uint pcFonts);

    /// <summary>
    /// Each is set by usableFamily in its loader, so under Mono these may be installed families
    /// rather than members of a private collection.
    /// </summary>
    public static FontFamily iconFontFamily;
    public static FontFamily labelFontFamily;
    public static FontFamily boldlabelFontFamily;
    public static FontFamily digitFontFamily;
    public static FontFamily electroFontFamily;
    public static FontFamily headingFontFamily;

    /// <summary>
    /// Icon sizes run from 11 to 100 points; at 96 DPI, a 24-point font is 24 × 96 / 72 = 32 pixels
    /// to the em.
    /// </summary>
    public static Font fontIcon_S;
    public static Font fontIcon_M;
    public static Font fontIcon_L;
    public static Font fontIcon_XL;
    public static Font fontIcon_XXL;
    public static Font fontIcon_XXXL;
    public static Font fontIcon_XXXXL;

    public static Font fontLabel_S;
    public static Font fontLabel_M;
    public static Font fontLabel_L;
    public static Font fontLabel_XL;

    /// <summary>
    /// Built from the same resource as the label fonts, with FontStyle.Bold; see f_boldlabel.
    /// </summary>
    public static Font fontLabelBold_S;
    public static Font fontLabelBold_M;
    public static Font fontLabelBold_L;
    public static Font fontLabelBold_XL;

    /// <summary>
    /// Italic digit fonts from 8 to 52 points; there is no XXXXL field, so the size after XXXL is
    /// XXXXXL.
    /// </summary>
    public static Font fontDigit_S;
    public static Font fontDigit_M;
    public static Font fontDigit_L;
    public static Font fontDigit_XL;
    public static Font fontDigit_XXL;
    public static Font fontDigit_XXXL;
    public static Font fontDigit_XXXXXL;

    public static Font fontElectro_S;
    public static Font fontElectro_M;
    public static Font fontElectro_L;
    public static Font fontElectro_XL;

    /// <summary>
    /// Heading sizes run 8, 11, 15, 20, 24, 28, then 58 points.
    /// </summary>
    public static Font fontHeading_S;
    public static Font fontHeading_M;
    public static Font fontHeading_L;
    public static Font fontHeading_XL;
    public static Font fontHeading_XXL;
    public static Font fontHeading_XXXL;
    public static Font fontHeading_XXXXXXL;

    static PrivateFontCollection myFontCollection = new PrivateFontCollection();

    /// <summary>
    /// The loaded collections, kept for as long as their families and fonts are used. Each reads
    /// its font from its unmanaged buffer while it lives, so those buffers are never freed.
    /// </summary>
    static List<PrivateFontCollection> lFontCollections = new List<PrivateFontCollection>();

    /// <summary>
    /// Mono's libgdiplus measures no text in a private font family (heights throw or come out
    /// huge), so under Mono the installed family of the same name is taken when there is one.
    /// </summary>
    static FontFamily usableFamily(PrivateFontCollection pfc)
    {
      // Type.GetType finds Mono.Runtime only when running on Mono, so on .NET Framework the
      // private family is used as it is.
      if (Type.GetType("Mono.Runtime") != null)
      {
        // Constructing a family by name throws ArgumentException when no installed family has that
        // name; the empty catch then falls through to the private family.
        try { return new FontFamily(pfc.Families[0].Name); } catch (ArgumentException) { }
      }
      // Takes the first family only; a resource that holds no font leaves Families empty, and this
      // index throws.
      return pfc.Families[0];
    }

    /// <summary>
    /// Builds every family and every size on the first call; HTForm calls this from OnLoad, and
    /// later loads keep the fonts already made. A control constructed before the first call reads
    /// null from these fields.
    /// </summary>
    public static void SetFonts()
    {
      // After a full run the list holds six collections, one per loader, so any later call returns
      // here. If a loader throws partway, the collections already added still make the count
      // non-zero, so the fields of the loaders not reached stay null.
      if (lFontCollections.Count > 0)
        return;
      // No loader reads another loader's fields; the order only decides which fields are already
      // set if one of them throws.
      f_icon();
      f_label();
      f_boldlabel();
      f_digit();
      f_electro();
      f_heading();
    }

    /// <summary>
    /// Each loader follows the same steps: copy the resource into unmanaged memory, register it
    /// with GDI and with a new PrivateFontCollection, keep the collection, then take the first
    /// family.
    /// All sizes are in points.
    /// </summary>
    static void f_icon()
    {
      // A fresh collection per resource keeps Families[0] on this resource's family rather than on
      // one added earlier.
      PrivateFontCollection pfc = new PrivateFontCollection();

      Byte[] fontData = MIROVIA.Properties.Resources.icons;
      Int32 dataLength = fontData.Length;
      // Both registration calls take a pointer, so the bytes are copied out of the managed array
      // into a block the garbage collector cannot move.
      IntPtr unsafePtr = Marshal.AllocCoTaskMem(dataLength);
      Marshal.Copy(fontData, 0, unsafePtr, dataLength);
      uint cFonts = 0;
      AddFontMemResourceEx(unsafePtr, (uint)dataLength, IntPtr.Zero, ref cFonts);
      pfc.AddMemoryFont(unsafePtr, dataLength);
      // Keeping the collection in the static list lets it outlive this method and makes SetFonts
      // see a non-zero count on its next call.
      lFontCollections.Add(pfc);

      // Every size below is built from this one family, so on Mono they all come from the
      // installed family whenever usableFamily found one.
      iconFontFamily = usableFamily(pfc);
      fontIcon_S = new Font(iconFontFamily, 11, FontStyle.Regular, GraphicsUnit.Point);
      fontIcon_M = new Font(iconFontFamily, 16, FontStyle.Regular, GraphicsUnit.Point);
      fontIcon_L = new Font(iconFontFamily, 24, FontStyle.Regular, GraphicsUnit.Point);
      fontIcon_XL = new Font(iconFontFamily, 32, FontStyle.Regular, GraphicsUnit.Point);
      fontIcon_XXL = new Font(iconFontFamily, 40, FontStyle.Regular, GraphicsUnit.Point);
      fontIcon_XXXL = new Font(iconFontFamily, 60, FontStyle.Regular, GraphicsUnit.Point);
      fontIcon_XXXXL = new Font(iconFontFamily, 100, FontStyle.Regular, GraphicsUnit.Point);
    }

    static void f_label()
    {
      PrivateFontCollection pfc = new PrivateFontCollection();

      // Regular label text; f_boldlabel loads this same resource a second time into its own
      // collection.
      Byte[] fontData = MIROVIA.Properties.Resources.font_regular;
      Int32 dataLength = fontData.Length;
      IntPtr unsafePtr = Marshal.AllocCoTaskMem(dataLength);
      Marshal.Copy(fontData, 0, unsafePtr, dataLength);
      uint cFonts = 0;
      AddFontMemResourceEx(unsafePtr, (uint)dataLength, IntPtr.Zero, ref cFonts);
      pfc.AddMemoryFont(unsafePtr, dataLength);
      lFontCollections.Add(pfc);

      labelFontFamily = usableFamily(pfc);
      fontLabel_S = new Font(labelFontFamily, 8, FontStyle.Regular, GraphicsUnit.Point);
      fontLabel_M = new Font(labelFontFamily, 11, FontStyle.Regular, GraphicsUnit.Point);
      fontLabel_L = new Font(labelFontFamily, 15, FontStyle.Regular, GraphicsUnit.Point);
      fontLabel_XL = new Font(labelFontFamily, 20, FontStyle.Regular, GraphicsUnit.Point);
    }

    static void f_boldlabel()
    {
      PrivateFontCollection pfc = new PrivateFontCollection();

      // Same resource as f_label; the bold weight here comes only from the FontStyle.Bold passed
      // to each Font below.
      Byte[] fontData = MIROVIA.Properties.Resources.font_regular;
      Int32 dataLength = fontData.Length;
      IntPtr unsafePtr = Marshal.AllocCoTaskMem(dataLength);
      Marshal.Copy(fontData, 0, unsafePtr, dataLength);
      uint cFonts = 0;
      AddFontMemResourceEx(unsafePtr, (uint)dataLength, IntPtr.Zero, ref cFonts);
      pfc.AddMemoryFont(unsafePtr, dataLength);
      lFontCollections.Add(pfc);

      boldlabelFontFamily = usableFamily(pfc);
      fontLabelBold_S = new Font(boldlabelFontFamily, 8, FontStyle.Bold, GraphicsUnit.Point);
      fontLabelBold_M = new Font(boldlabelFontFamily, 11, FontStyle.Bold, GraphicsUnit.Point);
      fontLabelBold_L = new Font(boldlabelFontFamily, 15, FontStyle.Bold, GraphicsUnit.Point);
      fontLabelBold_XL = new Font(boldlabelFontFamily, 20, FontStyle.Bold, GraphicsUnit.Point);
    }

    static void f_digit()
    {
      PrivateFontCollection pfc = new PrivateFontCollection();

      Byte[] fontData = MIROVIA.Properties.Resources.digimono;
      Int32 dataLength = fontData.Length;
      IntPtr unsafePtr = Marshal.AllocCoTaskMem(dataLength);
      Marshal.Copy(fontData, 0, unsafePtr, dataLength);
      uint cFonts = 0;
      AddFontMemResourceEx(unsafePtr, (uint)dataLength, IntPtr.Zero, ref cFonts);
      pfc.AddMemoryFont(unsafePtr, dataLength);
      lFontCollections.Add(pfc);

      digitFontFamily = usableFamily(pfc);
      // Every digit size is italic; the HTDigit labels draw with these fields directly.
      fontDigit_S = new Font(digitFontFamily, 8, FontStyle.Italic, GraphicsUnit.Point);
      fontDigit_M = new Font(digitFontFamily, 11, FontStyle.Italic, GraphicsUnit.Point);
      fontDigit_L = new Font(digitFontFamily, 15, FontStyle.Italic, GraphicsUnit.Point);
      fontDigit_XL = new Font(digitFontFamily, 20, FontStyle.Italic, GraphicsUnit.Point);
      fontDigit_XXL = new Font(digitFontFamily, 25, FontStyle.Italic, GraphicsUnit.Point);
      fontDigit_XXXL = new Font(digitFontFamily, 32, FontStyle.Italic, GraphicsUnit.Point);
      fontDigit_XXXXXL = new Font(digitFontFamily, 52, FontStyle.Italic, GraphicsUnit.Point);
    }

    static void f_electro()
    {
      PrivateFontCollection pfc = new PrivateFontCollection();

      // The electro fonts back the HTElectro labels and also serve as the default font of
      // HTBtnYellow and its derived buttons.
      Byte[] fontData = MIROVIA.Properties.Resources.electrolize_regular;
      Int32 dataLength = fontData.Length;
      IntPtr unsafePtr = Marshal.AllocCoTaskMem(dataLength);
      Marshal.Copy(fontData, 0, unsafePtr, dataLength);
      uint cFonts = 0;
      AddFontMemResourceEx(unsafePtr, (uint)dataLength, IntPtr.Zero, ref cFonts);
      pfc.AddMemoryFont(unsafePtr, dataLength);
      lFontCollections.Add(pfc);

      electroFontFamily = usableFamily(pfc);
      fontElectro_S = new Font(electroFontFamily, 8, FontStyle.Regular, GraphicsUnit.Point);
      fontElectro_M = new Font(electroFontFamily, 11, FontStyle.Regular, GraphicsUnit.Point);
      fontElectro_L = new Font(electroFontFamily, 15, FontStyle.Regular, GraphicsUnit.Point);
      fontElectro_XL = new Font(electroFontFamily, 20, FontStyle.Regular, GraphicsUnit.Point);
    }

    static void f_heading()
    {
      PrivateFontCollection pfc = new PrivateFontCollection();

      Byte[] fontData = MIROVIA.Properties.Resources.heading;
      Int32 dataLength = fontData.Length;
      IntPtr unsafePtr = Marshal.AllocCoTaskMem(dataLength);
      Marshal.Copy(fontData, 0, unsafePtr, dataLength);
      uint cFonts = 0;
      AddFontMemResourceEx(unsafePtr, (uint)dataLength, IntPtr.Zero, ref cFonts);
      pfc.AddMemoryFont(unsafePtr, dataLength);
      lFontCollections.Add(pfc);

      headingFontFamily = usableFamily(pfc);
      // The HTHeading labels read these fields each time they paint, not only when they are
      // constructed.
      fontHeading_S = new Font(headingFontFamily, 8, FontStyle.Regular, GraphicsUnit.Point);
      fontHeading_M = new Font(headingFontFamily, 11, FontStyle.Regular, GraphicsUnit.Point);
      fontHeading_L = new Font(headingFontFamily, 15, FontStyle.Regular, GraphicsUnit.Point);
      fontHeading_XL = new Font(headingFontFamily, 20, FontStyle.Regular, GraphicsUnit.Point);
      fontHeading_XXL = new Font(headingFontFamily, 24, FontStyle.Regular, GraphicsUnit.Point);
      fontHeading_XXXL = new Font(headingFontFamily, 28, FontStyle.Regular, GraphicsUnit.Point);
      fontHeading_XXXXXXL = new Font(headingFontFamily, 58, FontStyle.Regular, GraphicsUnit.Point);
    }
  }
}
