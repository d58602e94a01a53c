/*
 * A fixed-size, borderless base window that draws its own one-pixel frame, a header bar with logo,
 * caption and minimize/close buttons, and a vertical gradient background. The constructors only
 * set window properties and, optionally, the caption text. The visible frame and header are built
 * in OnLoad, after PTFont.setFonts, because the header buttons and the caption read those fonts.
 * Left mouse presses on the header are passed to Windows as title-bar clicks, so the borderless
 * window can still be dragged.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Design
{
    public class PTForm : Form
    {
        #region form
        /// <summary>
        /// Stores the caption before Init runs; the label already exists as a field, and
        /// initCaption applies sFormCaption to it again during OnLoad.
        /// </summary>
        protected PTForm(string sFormCaption)
        {
            setFormCaption(sFormCaption);
            Init();
        }

        protected PTForm()
        {
            Init();
        }
        #endregion

        #region events

        /// <summary>
        /// Sets minimum and maximum to the same 960×550 size, which locks the window at that size.
        /// Auto-scaling is turned off so the hard-coded pixel positions in Frame and FrameButtons
        /// stay valid.
        /// </summary>
        protected void Init()
        {
            SizeChanged += new EventHandler(mySizeEventHandler);

            BackColor = Color.DarkBlue;


            Size = new Size(960, 550);
            MinimumSize = Size;
            MaximumSize = Size;

            AutoScaleMode = AutoScaleMode.None;

            MaximizeBox = false;
            MinimizeBox = false;
            // With no system border or title bar, the frame panels and header built in OnLoad take
            // their place.
            FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// The order matters here. Fonts must be loaded before FrameButtons and initCaption read
        /// them, and logoPicture must run before initCaption because it computes the caption's x
        /// position.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            PTFont.setFonts();

            Frame();
            FrameButtons();

            CenterToScreen(); 
            logoPicture();
            initCaption();
            ForeColor = Color.White;
        }
        #endregion
        
        #region attributes
        /// <summary>
        /// Caption x offset inside the header; it stays 0 until logoPicture sets it from the logo
        /// width.
        /// </summary>
        int iDesiredXforCaption = 0;   
        /// <summary>
        /// Win32 message and hit-test values. A non-client left-button-down reported on the caption
        /// makes Windows start a normal window move.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,  // handle to window   
            int Msg,  // message
            int wParam,  // first message parameter  
            int lParam  // second message parameter  
            );

        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();   
        #endregion

        #region styles, setings
        /// <summary>
        /// Gap in pixels between the right edge of the logo and the caption.
        /// </summary>
        int   iLogoCaptionSpacer = 10;
        Label labelCaption  = new Label();
        public Button  buttonClose    = new Button();
        public Button  buttonMinimize = new Button();
        PictureBox pictureBoxLogo     = new PictureBox();
        Panel      panelHeader        = new Panel();

        /// <summary>
        /// Assigning this field directly does not change the label until initCaption runs in
        /// OnLoad; setFormCaption updates both the field and the label.
        /// </summary>
        public string sFormCaption = "ZalvoZa";

        public void autoCaption()
        {
            sFormCaption = getCurrentVersion;
            labelCaption.Text = sFormCaption;
        }

        public string getCurrentVersion
        {
            get
            {
                string
                    productName = Application.ProductName,
                    version =
                    System
                        .Deployment
                        .Application
                        .ApplicationDeployment
                        .IsNetworkDeployed
                    ?
                        System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString()
                    :
                        System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()
                    ;
                version = productName+" v"+version.Substring(0,version.LastIndexOf("."));
                return version;
            }
        }

        public void setFormCaption(string sCaption)
        {
            sFormCaption      = sCaption;
            labelCaption.Text = sFormCaption;
        }

        public string getFormCaption()
        {
            return sFormCaption;
        }

        /// <summary>
        /// Places the logo at (5,1) inside the header and sets the caption offset to logo width + 5
        /// + 10; for example, a 30-pixel-wide logo puts the caption at x = 45.
        /// </summary>
        protected void logoPicture()
        {
            int iMarg = 5;

            pictureBoxLogo.Image = Design.Properties.Resources.header_logo_25;
            pictureBoxLogo.Location = new Point(iMarg, 1);
            pictureBoxLogo.Width = Design.Properties.Resources.header_logo_25.Width;
            pictureBoxLogo.Height = Design.Properties.Resources.header_logo_25.Height;
            iDesiredXforCaption = Design.Properties.Resources.header_logo_25.Width + iMarg + iLogoCaptionSpacer;
            panelHeader.Controls.Add(pictureBoxLogo);
        }

        protected  void initCaption()
        {
            labelCaption.AutoSize = true;
            labelCaption.Location = new Point(iDesiredXforCaption, 3);
            labelCaption.Text     = sFormCaption;
            labelCaption.Font     = PTFont.fontUbuntu;
            panelHeader.Controls.Add(labelCaption);
            // Moves the header behind its sibling controls on the form, so the frame lines and the
            // buttons are drawn above it.
            panelHeader.SendToBack();
            labelCaption.ForeColor = PTColor.Caption;
        }

        /// <summary>
        /// Positions use the 960-pixel width set in Init: close sits at x = 960-1-25 = 934 and
        /// minimize at 934-25 = 909, both at y = 1, leaving the border line at x = 959 visible. The
        /// single-character texts are drawn as glyphs of PTFont.fontFlaticonS.
        /// </summary>
        protected void FrameButtons()
        {
            buttonClose.Text = "a";
            buttonMinimize.Text = "3";
            buttonClose.FlatStyle = FlatStyle.Flat;
            buttonMinimize.FlatStyle = FlatStyle.Flat;
            buttonClose.FlatAppearance.BorderSize = 0;
            buttonMinimize.FlatAppearance.BorderSize = 0;
            buttonClose.Height = 25;
            buttonClose.Width = 25;
            buttonMinimize.Height = 25;
            buttonMinimize.Width = 25;
            buttonClose.Location = new Point(Width - 1 - buttonClose.Width, 1);
            buttonMinimize.Location = new Point(Width - 1 - buttonClose.Width - buttonMinimize.Width, 1);

            buttonClose.FlatAppearance.MouseOverBackColor = PTColor.HeadButtonHover;
            buttonClose.FlatAppearance.MouseDownBackColor = PTColor.HeadButtonClick;
            buttonClose.BackColor = PTColor.HeadButton;
            buttonClose.ForeColor = PTColor.HeadButtonText;


            buttonMinimize.FlatAppearance.MouseOverBackColor = PTColor.HeadButtonHover;
            buttonMinimize.FlatAppearance.MouseDownBackColor = PTColor.HeadButtonClick;
            buttonMinimize.BackColor = PTColor.HeadButton;
            buttonMinimize.ForeColor = PTColor.HeadButtonText;

            buttonClose.Font    = PTFont.fontFlaticonS;
            buttonMinimize.Font = PTFont.fontFlaticonS;

            buttonClose.Click    += new EventHandler(buttonClose_Click);
            buttonMinimize.Click += new EventHandler(buttonMinimize_Click);
            Controls.Add(buttonClose);
            Controls.Add(buttonMinimize);

        }

        /// <summary>
        /// Builds the border from one-pixel panels: top at y = 0, bottom at y = 549, left at x = 0
        /// and right at x = 959. A further line at y = 26 runs just under the 25-pixel header,
        /// which starts at y = 1. The 908-pixel header spans x = 1 to 908 and ends where the
        /// minimize button begins.
        /// </summary>
        protected void Frame()
        {
            Panel panelLeft = new Panel();
            Panel panelRight = new Panel();
            Panel panelTop = new Panel();
            Panel panelUnder = new Panel();
            Panel panelDown = new Panel();
            panelLeft.Width = 1;
            panelRight.Width = 1;
            panelTop.Height = 1;
            panelUnder.Height = 1;
            panelDown.Height = 1;
            panelLeft.Height = Height;
            panelRight.Height = Height;
            panelTop.Width = Width;
            panelUnder.Width = Width;
            panelDown.Width = Width;
            panelTop.Location = new Point(0, 0);
            panelUnder.Location = new Point(0, 26);
            panelLeft.Location = new Point(0, 0);
            panelDown.Location = new Point(0, Height - 1);
            panelRight.Location = new Point(Width - 1, 0);
            panelTop.BackColor = PTColor.Frame;
            panelUnder.BackColor = PTColor.Frame;
            panelDown.BackColor = PTColor.Frame;
            panelLeft.BackColor = PTColor.Frame;
            panelRight.BackColor = PTColor.Frame;
            panelHeader.Width = 908;
            panelHeader.Height = 25;
            panelHeader.Location = new Point(1, 1);
            panelHeader.BackColor = PTColor.Header;
            panelHeader.MouseDown += new MouseEventHandler(panelHeader_MouseDown);
            Controls.Add(panelTop);
            Controls.Add(panelUnder);
            Controls.Add(panelDown);
            Controls.Add(panelLeft);
            Controls.Add(panelRight);
            Controls.Add(panelHeader);
        }

        /// <summary>
        /// Exits the whole application, not only this form; it is virtual so a derived window can
        /// close differently.
        /// </summary>
        public virtual void buttonClose_Click(Object sender, EventArgs e)
        {
            Application.Exit();
        }

        void buttonMinimize_Click(Object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }


        /// <summary>
        /// Fills the client area with a top-to-bottom (90 degree) gradient. PTColor.Background
        /// covers 0 to 90% of the height, then blends into PTColor.Background2 at the bottom edge,
        /// which on the 550-pixel form is roughly the last 55 pixels. A new brush is created and
        /// disposed on each paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);


            Color border = PTColor.Background;
            Color center = PTColor.Background;

            Color outer_corner = PTColor.Background2;

            LinearGradientBrush alternateGradientBrush = new LinearGradientBrush(
                new Rectangle(0, 0, this.Width, this.Height),
                border,
                border,
                90f);


            ColorBlend newBlend = new ColorBlend();

            newBlend.Colors = new Color[] {
                border,
                center,
                outer_corner
            };
            newBlend.Positions = new float[] {
                0f,   
                0.9f,
                1.0f
            };
            alternateGradientBrush.InterpolationColors = newBlend;
            e.Graphics.FillRectangle(alternateGradientBrush, this.ClientRectangle);
            alternateGradientBrush.Dispose();
        }
        #endregion
        /// <summary>
        /// It is virtual so derived forms can change how dragging works. ReleaseCapture followed by
        /// WM_NCLBUTTONDOWN with HT_CAPTION hands the press to Windows as a title-bar click, and
        /// any exception from these calls is ignored.
        /// </summary>
        public virtual void panelHeader_MouseDown(object sender, MouseEventArgs e)
        {                                                                         // for forms which need to be dragged by mouse take this action
            if (e.Button == MouseButtons.Left) //with their top panels on top of screen and overriding this function
            {
                try
                {
                    ReleaseCapture();
                    SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
                catch (Exception)
                {

                }
            }
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            ClientSize = new Size(292, 273);
            Name = "PTForm";
            ResumeLayout(false);
        }

        void PTForm_SizeChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        void PTForm_Shown(object sender, EventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// Attached to SizeChanged in Init; it repaints only in the normal window state, so
        /// minimizing does not trigger a repaint.
        /// </summary>
        void mySizeEventHandler(Object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Normal) Refresh();
        }
    }
}
