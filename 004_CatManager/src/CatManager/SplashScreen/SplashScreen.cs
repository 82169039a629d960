/*
 * Shows a borderless, topmost splash form on its own background STA thread and fades it in by
 * raising its opacity on a timer. ShowSplashScreen starts that thread, which builds the form and
 * runs its message loop through Application.Run. The form closes after a fixed number of ticks, or
 * on the next tick after the close button is pressed, which ends the loop and the thread.
 * WaitForSplashScreen joins the thread, so a caller blocks until the splash is gone.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;
using System.Drawing.Imaging;

using System.Security.Principal;
using System.Threading;

using LorbeBex.LanguageData;

namespace CatManager.SplashScreen
{
    public class SplashScreen : System.Windows.Forms.Form
    {
        #region defines

        /// <summary>
        /// Added to Opacity on each tick, so starting from 0.0 it takes fifty ticks to reach 1.0.
        /// </summary>
        const double DEFAULT_OPACITY_CHANGE = 0.02;
        /// <summary>
        /// Tick period in milliseconds; the Tick handler also uses it as the tick count at which
        /// the form closes, so 50 ticks of 50 ms close it after about 2.5 seconds.
        /// </summary>
        const int    DEFAULT_TIMER_INTERVAL = 50;

        #endregion

        // create a thread to show the splash screen
        static SplashScreen _CurrentSplashScreen;
        /// <summary>
        /// Kept so WaitForSplashScreen can join the thread that runs the splash message loop.
        /// </summary>
        static Thread _SplashScreenThread;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerFadeIn;
        private Label labelProductName;
        private Button button_Close;
        private Button button_Minimise;
        private static ThreadStart _ThreadStart;
        Label labelText;
        
        /// <summary>
        /// Set by the close button and read on the next timer tick, which does the actual close.
        /// </summary>
        bool _CloseForm = false;
        int nOpacityCount = 0;

        public SplashScreen()
        {
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Opacity = 0.0;                                                                                    // initialise opacity at 0

            // Assign text
            
            labelProductName.Text = LanguageData.Instance.GetTagFromName("SPLASH_SCREEN_PRODUCT_LABEL","ERROR");
            labelText.Text = LanguageData.Instance.GetTagFromName("SPLASH_SCREEN_TEXT_LABEL", "REFER TO LICENSE FILES FOR DISTRIBUTION LICENSING AND 3RD PARTY CLAIMS OF OWNERSHIP");

           

            _CloseForm = false;
            nOpacityCount = 0;

            // fade in using the timer
            timerFadeIn.Interval = DEFAULT_TIMER_INTERVAL;
            timerFadeIn.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Static Methods

        public static void ShowSplashScreen()
        {
            // make sure it's only launched once
            if (_CurrentSplashScreen != null)
                return;

            // The delegate is built once and reused by every thread started here.
            if (_ThreadStart == null)
                _ThreadStart = new ThreadStart(ShowForm);

            _SplashScreenThread = new Thread(_ThreadStart);
            // As a background thread it does not keep the process alive if the other threads end
            // first.
            _SplashScreenThread.IsBackground = true;
            // Windows Forms needs a single-threaded apartment on the thread that runs the form.
            _SplashScreenThread.SetApartmentState(ApartmentState.STA);
            _SplashScreenThread.Start();
        }

        /// <summary>
        /// Blocks until the splash has closed. Under Mono, libgdiplus cannot measure text on two
        /// threads at once, so the main window is built after the splash.
        /// </summary>
        public static void WaitForSplashScreen()
        {
            // There is nothing to wait for if ShowSplashScreen was never called.
            if (_SplashScreenThread != null)
                _SplashScreenThread.Join();
        }

        static void ShowForm()
        {
            // The form is created on the splash thread, so its timer ticks on that thread's
            // message loop; Application.Run returns once the form closes.
            _CurrentSplashScreen = new SplashScreen();
            Application.Run(_CurrentSplashScreen);
        }

        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timerFadeIn = new System.Windows.Forms.Timer(this.components);
            this.labelProductName = new System.Windows.Forms.Label();
            this.button_Close = new System.Windows.Forms.Button();
            this.button_Minimise = new System.Windows.Forms.Button();
            this.labelText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // timerFadeIn
            // 
            this.timerFadeIn.Tick += new System.EventHandler(this.timerFadeIn_Tick);
            // 
            // labelProductName
            // 
            this.labelProductName.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.labelProductName.AutoSize = true;
            this.labelProductName.BackColor = System.Drawing.Color.Transparent;
            this.labelProductName.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelProductName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(76)))), ((int)(((byte)(151)))));
            this.labelProductName.Location = new System.Drawing.Point(235, 174);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new System.Drawing.Size(197, 27);
            this.labelProductName.TabIndex = 0;
            this.labelProductName.Text = "ERROR";
            this.labelProductName.Click += new System.EventHandler(this.labelProductName_Click);
            // 
            // button_Close
            // 
            this.button_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(187)))), ((int)(((byte)(19)))), ((int)(((byte)(26)))));
            this.button_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Close.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Close.ForeColor = System.Drawing.Color.White;
            this.button_Close.Location = new System.Drawing.Point(619, 2);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(21, 25);
            this.button_Close.TabIndex = 1;
            this.button_Close.Text = "X";
            this.button_Close.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Close.UseVisualStyleBackColor = false;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // button_Minimise
            // 
            this.button_Minimise.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button_Minimise.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(128)))), ((int)(((byte)(149)))));
            this.button_Minimise.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Minimise.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Minimise.ForeColor = System.Drawing.Color.White;
            this.button_Minimise.Location = new System.Drawing.Point(596, 2);
            this.button_Minimise.Name = "button_Minimise";
            this.button_Minimise.Size = new System.Drawing.Size(21, 25);
            this.button_Minimise.TabIndex = 2;
            this.button_Minimise.Text = "_";
            this.button_Minimise.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.button_Minimise.UseVisualStyleBackColor = false;
            this.button_Minimise.Click += new System.EventHandler(this.button_Minimise_Click);
            // 
            // labelText
            // 
            this.labelText.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.labelText.AutoSize = true;
            this.labelText.BackColor = System.Drawing.Color.Transparent;
            this.labelText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelText.ForeColor = System.Drawing.Color.DimGray;
            this.labelText.Location = new System.Drawing.Point(215, 210);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(211, 15);
            this.labelText.TabIndex = 3;
            this.labelText.Text = "Copyright © 2012 Example Company";
            this.labelText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SplashScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::App.Icons.DORRIVIA_LOGO_R_RGB;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(641, 277);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.button_Minimise);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.labelProductName);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SplashScreen";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SplashScreen_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Event handlers


        private void SplashScreen_Load(object sender, EventArgs e)
        {
        }

        private void timerFadeIn_Tick(object sender, EventArgs e)
        {
            // Ticks are counted apart from opacity, so the close time does not depend on when
            // Opacity reaches 1.
            nOpacityCount++;
            if (Opacity < 1)
                Opacity = Opacity + DEFAULT_OPACITY_CHANGE;

            // With the defaults this closes on the 50th tick; after a close-button press it closes
            // on the following tick instead.
            if ((nOpacityCount >= DEFAULT_TIMER_INTERVAL) || (_CloseForm == true))
                Close();
        }
        private void button_Minimise_Click(object sender, EventArgs e)
        {
            // Only minimises the form; the timer keeps running, so the form still closes on
            // schedule.
            this.WindowState = FormWindowState.Minimized;
        }

        private void button_Close_Click(object sender, EventArgs e)
        {
            _CloseForm = true;
        }
      

        #endregion


      
      

      

        private void labelProductName_Click(object sender, EventArgs e)
        {

        }
    }
}
