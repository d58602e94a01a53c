/*
 * Base form that sets the shared background image from both constructors and builds the shared
 * fonts in OnLoad. Because that happens after base.OnLoad, the first form's Load handlers run
 * before any font exists.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace MIROVIA
{
  public class HTForm : Form
  {
    protected HTForm(string sFormCaption)
    {
      Text = sFormCaption;
      Init();
    }
    protected HTForm()
    {
      Init();
    }
    protected void Init()
    {
         BackgroundImage = MIROVIA.Properties.Resources.karbon_bg;
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      Fonts.SetFonts();
    }

    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // PTForm
      // 
      this.ClientSize = new System.Drawing.Size(292, 273);
      this.Name = "PTForm";
      this.ResumeLayout(false);

    }

  }
}
