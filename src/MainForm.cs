/*
 * Runs a full-screen display test that shows five solid colours, then an optional picture, then a
 * brightness sweep driven by the screen's gamma ramp, and finally asks for a pass, fail or cancel
 * result that becomes the process exit code. A background thread advances the shared stage number
 * after each waiting period. Clicks advance it too. The Paint handler draws whatever the current
 * stage calls for. The original gamma ramp is read at load and restored before every exit path
 * that ends the test.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CommonAPI;

namespace LCDTest
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Exit codes handed to Environment.Exit: 1 for pass, 0 for fail, timeout or a picture
        /// error, -1 for cancel.
        /// </summary>
        private const int RET_PASS = 1;
        private const int RET_FAIL = 0;
        private const int RET_CANCEL = -1;

        private const int FULL_PERCENT = 100;
        /// <summary>
        /// Stages 0 to 4 are the solid colours. Stage numbers from 5 upward index m_sPicture as
        /// stage minus 5.
        /// </summary>
        private const int TEST_COLOR_COUNT = 5;
        /// <summary>
        /// Only m_sPicture[0] is ever filled, so at most one picture is tested.
        /// </summary>
        private const int MAX_PIC_COUNT = 20;
      
        /// <summary>
        /// Matches the Win32 gamma ramp layout: three inline arrays of 256 16-bit entries, one per
        /// channel. Each array must exist with exactly 256 entries before marshalling.
        /// </summary>
        public struct RAMP
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Red;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Green;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
            public ushort[] Blue;
        };

        /// <summary>
        /// Lets the worker thread run ShowBrightness on the UI thread through Invoke.
        /// </summary>
        private delegate void ShowBrightnessDelegate();
        private delegate void ShowButtonDelegate();

        /// <summary>
        /// Test position, read and written by both the worker thread and UI handlers: 0 white, 1
        /// black, 2 red, 3 green, 4 blue, 5 and up a picture, -2 the brightness sweep, -1 the
        /// result buttons.
        /// </summary>
        private int m_iStage;
        private int m_iSleepTime;
        /// <summary>
        /// The worker adds one each second. Clicks reset it to 0, so the full wait starts over
        /// after every click.
        /// </summary>
        private int m_iCurrentTime;

        private Thread thread;

        private int m_iTestPicCount;
        private String[] m_sPicture;
        private CLanguage lan;

        private String m_sAttrColor;
        private String m_sAttrLanguage;
        private String m_sAttrTimeout;
        private String m_sAttrWaitingTime;
        private String m_sAttrBrightnessTime;
        private String m_sAttrPicture;
        private String m_sConfigFile;
        private String m_sSection;
        private String m_sLogFile;

        /// <summary>
        /// ramp is rebuilt before each SetDeviceGammaRamp call. ramp_org holds the ramp read at
        /// load, so restoring only works after GetGamma has run.
        /// </summary>
        private RAMP ramp;
        private RAMP ramp_org;
        /// <summary>
        /// Ten times the exponent used by the sweep; it counts down from 43 to 3.
        /// </summary>
        private int m_iGamma;

        [DllImport("user32.dll", EntryPoint = "FindWindowEx")]
        private static extern IntPtr FindWindowEx(int hwndParent, int hwndChildAfter, string lpsz1, string lpsz2);
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hwnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        private static extern int SetWindowPos(IntPtr hwnd, int hWndInsertAfter, int x, int y, int cx, int cy, int wFlags);

        public const int HWND_NOTOPMOST = -2;
        public const int SWP_SHOWWINDOW = 0x0040;

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(String section, String key, String val, String filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(String section, String key, String def, StringBuilder retVal, int size, String filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileInt")]
        private static extern int GetPrivateProfileInt(String section, String key, int def, String filePath);

        [DllImport("gdi32.dll", EntryPoint = "GetDeviceGammaRamp")]
        public static extern int GetDeviceGammaRamp(IntPtr hDC, ref RAMP lpRamp);
        [DllImport("gdi32.dll", EntryPoint = "SetDeviceGammaRamp")]
        public static extern int SetDeviceGammaRamp(IntPtr hDC, ref RAMP lpRamp);
        [DllImport("user32.dll", EntryPoint = "GetDC")]
        private static extern IntPtr GetDC(
            IntPtr hWnd
            );
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        /// <summary>
        /// Used when there are no arguments. The attribute fields stay null, so MainForm_Load falls
        /// back to its defaults.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            m_sConfigFile = Application.StartupPath + "\\config.ini";
            m_sSection = "LCD";
            m_sLogFile = Application.StartupPath + "\\log.txt";

            // OnPaintHandler does all the stage drawing; the designer-wired MainForm_Paint is
            // empty.
            this.Paint += new PaintEventHandler(this.OnPaintHandler);

            m_iStage = 0;
            m_sPicture = new String[MAX_PIC_COUNT];
            this.Invalidate();
        }

        /// <summary>
        /// Removes double quotes and square brackets, so an argument written as ["60"] becomes 60.
        /// </summary>
        private String ChangeArgs(String str)
        {
            return str.Replace("\"", "").Replace("[", "").Replace("]", "");
        }

        /// <summary>
        /// Takes positional arguments in this order: colour, language, waiting time, picture path,
        /// timeout, brightness time, log section and log file. With fewer than eight, indexing
        /// throws, and Main catches that and exits with code 0.
        /// </summary>
        public MainForm(String[] args)
        {
            InitializeComponent();

            m_sAttrColor = ChangeArgs(args[0]);
            m_sAttrLanguage = ChangeArgs(args[1]);
            m_sAttrWaitingTime = ChangeArgs(args[2]);
            m_sAttrPicture = ChangeArgs(args[3]);
            m_sAttrTimeout = ChangeArgs(args[4]);
            m_sAttrBrightnessTime = ChangeArgs(args[5]);
            m_sSection = ChangeArgs(args[6]);
            m_sLogFile = ChangeArgs(args[7]);

            this.Paint += new PaintEventHandler(this.OnPaintHandler);

            m_iStage = 0;
            m_sPicture = new String[MAX_PIC_COUNT];
            this.Invalidate();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Shell_TrayWnd is the taskbar's window class. Taking the taskbar out of the topmost
            // order before this form turns TopMost lets the form cover it.
            IntPtr hwndTray = FindWindowEx(0, 0, "Shell_TrayWnd", "");
            Console.WriteLine(hwndTray.ToString());
            WindowState = FormWindowState.Normal;
            SetWindowPos(hwndTray, HWND_NOTOPMOST, 0, 0, 0, 0, SWP_SHOWWINDOW);

            FormBorderStyle = FormBorderStyle.None;
            WindowState = FormWindowState.Maximized;

            TopMost = true;
            Width = Screen.PrimaryScreen.Bounds.Width;
            Height = Screen.PrimaryScreen.Bounds.Height;

            Common.AddLabel(this, Width / 2 - 100, Height - 100, 400, 100);
            
            pictureBox_Show.Visible = false;
            pictureBox_Brightness.Visible = false;
            label_Brightness.Visible = false;
            button_Pass.Visible = false;
            button_Fail.Visible = false;
            button_Cancel.Visible = false;
            
            // Both picture boxes span the whole form, so a picture or the brightness backdrop
            // fills the screen.
            pictureBox_Show.Left = 0;
            pictureBox_Show.Top = 0;
            pictureBox_Show.Width = this.Width;
            pictureBox_Show.Height = this.Height;

            pictureBox_Brightness.Left = 0;
            pictureBox_Brightness.Top = 0;
            pictureBox_Brightness.Width = this.Width;
            pictureBox_Brightness.Height = this.Height;

            // The buttons are 200 wide, so Width / 2 - 100 centres them. Pass sits 100 above the
            // middle, Fail 20 below it, and Cancel a further 120 lower (80 of button height plus a
            // 40 gap). On a 1920 by 1080 screen this gives Left 860 and Tops 440, 560 and 680.
            button_Pass.Left = Width / 2 - 100;
            button_Pass.Top = Height / 2 - 100;
            button_Fail.Left = Width / 2 - 100;
            button_Fail.Top = Height / 2 + 20;
            button_Cancel.Left = Width / 2 - 100;
            button_Cancel.Top = Height / 2 + 20 + 80 + 40;

            label_Brightness.Left = Width / 2 - 200;
            label_Brightness.Top = Height / 2 - 100;

            String language = m_sAttrLanguage;
            if (string.IsNullOrEmpty(language)) {
                language = "English";
            }

            lan = new CLanguage();
            lan.InitLanguage(Application.StartupPath + "\\Language.xml", language);

            String timeout = m_sAttrTimeout;
            if (string.IsNullOrEmpty(timeout)) {
                timeout = "60";
            }

            // Convert.ToInt32 throws FormatException on non-numeric text. The default 60 gives a
            // 60000 ms interval.
            int itimeout = Convert.ToInt32(timeout);
            timer_Timeout.Interval = itimeout * 1000;
            timer_Timeout.Start();

            String atime = m_sAttrWaitingTime;
            if (string.IsNullOrEmpty(atime)) {
                atime = "8";
            }
            m_iSleepTime = Convert.ToInt32(atime);

            String btime = m_sAttrBrightnessTime;
            if (string.IsNullOrEmpty(btime)) {
                btime = "4";
            }
            // The sweep takes 40 ticks (gamma 43 down to 3), so dividing by 41 spreads it over
            // about the given seconds. The default 4 gives 4000 / 41 = 97 ms per tick, roughly 3.9
            // s in total.
            timer_Brightness.Interval = Convert.ToInt32(btime) * 1000 / 41;

            for (int i = 0; i < MAX_PIC_COUNT; i++) {
                m_sPicture[i] = "";
            }

            // With no picture there are no picture stages, and after blue the run moves on to the
            // brightness sweep.
            if (string.IsNullOrEmpty(m_sAttrPicture)) {
                m_iTestPicCount = 0;
            }
            else {
                m_iTestPicCount = 1;
                m_sPicture[0] = m_sAttrPicture;
            }

            button_Pass.Text = lan.GetResultPass();
            button_Fail.Text = lan.GetResultFail();
            button_Cancel.Text = lan.GetResultCancel();
            label_Command.Text = lan.GetLabelCommand();
            label_Brightness.Text = lan.GetLabelBrightness() + ": 0%";

            ramp = new RAMP();
            ramp_org=new RAMP();

            // Must come before any SetGamma call and before the worker starts, because every
            // restore copies from ramp_org.
            GetGamma();

            thread = new Thread(new ThreadStart(ThreadFunction));
            // A background thread ends with the form, so closing the window ends the run.
            thread.IsBackground = true;
            thread.Start();
            timer_MoveCommand.Start();
        }

        /// <summary>
        /// Advances one stage, but once past the last colour or picture it jumps straight to the
        /// buttons (-1) and skips the sweep. With one picture the limit is 6, so a click at stage 5
        /// gives 6 and then -1. At -1 or -2 the stage does not change.
        /// </summary>
        private void MainForm_Click(object sender, EventArgs e)
        {
            m_iCurrentTime = 0;
            if (m_iStage >= 0 && m_iStage < m_iTestPicCount + TEST_COLOR_COUNT) {
                m_iStage++;
            }
            if (m_iStage >= m_iTestPicCount + TEST_COLOR_COUNT) {
                m_iStage = -1;
            }
            this.Invalidate();
        }

        /// <summary>
        /// With one picture, stage 4 becomes 5 through the colour branch and Paint loads the
        /// picture. At stage 5 the check 5 &lt; 5 fails, so the third branch sets -2 and starts the
        /// sweep. The loop stops when it sees -1 at the top, or returns on the pass after it finds
        /// -2.
        /// </summary>
        private void ThreadFunction()
        {
            while (m_iStage != -1) {
                m_iCurrentTime = 0;
                // Clicks reset m_iCurrentTime, which lengthens this wait.
                while (m_iCurrentTime < m_iSleepTime) {
                    Thread.Sleep(1000);
                    m_iCurrentTime++;
                }

                if (m_iStage >= 0 && m_iStage < TEST_COLOR_COUNT) {
                    m_iStage++;
                }
                else if (m_iStage >= TEST_COLOR_COUNT && m_iStage < m_iTestPicCount + TEST_COLOR_COUNT - 1 && m_iStage != -2) {
                    m_iStage++;
                    ShowPicture(m_sPicture[m_iStage - TEST_COLOR_COUNT]);
                }
                else if (m_iStage >= m_iTestPicCount + TEST_COLOR_COUNT - 1 && m_iStage != -2) {
                    m_iStage = -2;
                    ShowBrightnessDelegate sd = new ShowBrightnessDelegate(this.ShowBrightness);
                    // Invoke blocks until ShowBrightness has finished on the UI thread.
                    this.Invoke(sd);
                }
                else if (m_iStage == -2) {
                    // From -2 onward the brightness timer moves the stage on, so this loop has
                    // nothing left to do.
                    return;
                }

                this.Invalidate();
            }
        }

        private void timer_MoveCommand_Tick(object sender, EventArgs e)
        {
            // At 2 px per 20 ms tick the label moves 100 px per second and wraps to the top once
            // it passes the bottom.
            label_Command.Top = label_Command.Top + 2;
            if (label_Command.Top > Height) {
                label_Command.Top = 0;
            }
        }

        private void OnPaintHandler(object sender, PaintEventArgs e)
        {
            // Fills white before the stage colour, so stages -1 and -2 show white behind their
            // controls.
            Brush brush = new SolidBrush(Color.White);
            e.Graphics.FillRectangle(brush, ClientRectangle);
            brush.Dispose();

            switch (m_iStage) {
                case 0:
                    Brush brush0 = new SolidBrush(Color.White);
                    e.Graphics.FillRectangle(brush0, ClientRectangle);
                    brush0.Dispose();
                    break;
                case 1:
                    Brush brush1 = new SolidBrush(Color.Black);
                    e.Graphics.FillRectangle(brush1, ClientRectangle);
                    brush1.Dispose();
                    // Turns the label white so it stays readable on black. It keeps that colour
                    // through red, green and blue until the picture stage sets it to black.
                    label_Command.ForeColor = Color.White;
                    break;
                case 2:
                    Brush brush2 = new SolidBrush(Color.Red);
                    e.Graphics.FillRectangle(brush2, ClientRectangle);
                    brush2.Dispose();
                    break;
                case 3:
                    Brush brush3 = new SolidBrush(Color.Green);
                    e.Graphics.FillRectangle(brush3, ClientRectangle);
                    brush3.Dispose();
                    break;
                case 4:
                    Brush brush4 = new SolidBrush(Color.Blue);
                    e.Graphics.FillRectangle(brush4, ClientRectangle);
                    brush4.Dispose();
                    break;
                // Stages -1 and -2 come through here on every repaint, so ShowButton and
                // ShowBrightness must tolerate repeated calls.
                case -1:
                    ShowButton();
                    break;
                case -2:
                    ShowBrightness();
                    break;
                default:
                    // Reparents the label onto the picture box so its transparent background shows
                    // the picture instead of the form.
                    pictureBox_Show.Visible = true;
                    label_Command.Parent = pictureBox_Show;
                    label_Command.ForeColor = Color.Black;
                    label_Command.BackColor = Color.Transparent;
                    ShowPicture(m_sPicture[m_iStage - TEST_COLOR_COUNT]);
                    break;
            }
        }

        /// <summary>
        /// Restores the saved gamma before logging and exiting, so the screen is not left at a
        /// sweep level. The same holds for Fail and Cancel.
        /// </summary>
        private void button_Pass_Click(object sender, EventArgs e)
        {
            SetGamma();
            String status = "Result";
            String text = "Test pass.";
            Common.WriteLogFile(m_sLogFile, m_sSection, status, text);
            timer_Timeout.Stop();
            Environment.Exit(RET_PASS);
            this.Close();
        }

        private void button_Fail_Click(object sender, EventArgs e)
        {
            SetGamma();
            String status = "Result";
            String text = "Test fail.";
            Common.WriteLogFile(m_sLogFile, m_sSection, status, text);
            timer_Timeout.Stop();
            Environment.Exit(RET_FAIL);
            this.Close();
        }

        private void button_Cancel_Click(object sender, EventArgs e)
        {
            SetGamma();
            String status = "Result";
            String text = "Test cancel.";
            Common.WriteLogFile(m_sLogFile, m_sSection, status, text);
            timer_Timeout.Stop();
            Environment.Exit(RET_CANCEL);
            this.Close();
        }

        private void ShowPicture(String sFileName)
        {
            // An empty or missing path ends the picture stages and starts the sweep instead.
            if (sFileName == "" || !System.IO.File.Exists(sFileName)) {
                m_iStage = -2;
                ShowBrightness();
                return;
            }

            try {
                // Detaches the old image before disposing it, so the box never paints a disposed
                // bitmap.
                Image old = this.pictureBox_Show.Image;
                this.pictureBox_Show.Image = null;
                if (old != null) {
                    old.Dispose();
                }
                Bitmap bmp1 = new Bitmap(sFileName);
                // Makes a copy scaled to the box. Disposing the bitmap loaded from disk releases
                // its hold on the file.
                Bitmap bmp2 = new Bitmap(bmp1, this.pictureBox_Show.Width, this.pictureBox_Show.Height);
                bmp1.Dispose();

                this.pictureBox_Show.Image = bmp2;
            }
            catch (Exception) {
                // On a load or scaling error this stops the worker, logs the error and exits with
                // RET_FAIL.
                thread.Abort();
                String status = "Error";
                String text = "Show picture exception.";
                Common.WriteLogFile(m_sLogFile, m_sSection, status, text);
                timer_MoveCommand.Stop();
                Environment.Exit(RET_FAIL);
                this.Close();
            }
        }
        private void ShowButton()
        {
            // Final stage: stops the moving label, hides the display controls and shows the three
            // result buttons.
            timer_MoveCommand.Stop();
            label_Command.Visible = false;
            pictureBox_Show.Visible = false;
            pictureBox_Brightness.Visible = false;
            label_Brightness.Visible = false;
            button_Pass.Visible = true;
            button_Fail.Visible = true;
            button_Cancel.Visible = true;
        }

        /// <summary>
        /// Unlike MainForm_Click, a click here after the last picture goes to the sweep, following
        /// the worker's rules. label_Command_Click repeats this logic, so changes to the stage
        /// order must go into all three copies. With no pictures, a click at stage 4 gives 5, and
        /// Paint's ShowPicture("") then sets -2.
        /// </summary>
        private void pictureBox_Show_Click(object sender, EventArgs e)
        {
            m_iCurrentTime = 0;
            if (m_iStage >= 0 && m_iStage < TEST_COLOR_COUNT) {
                m_iStage++;
            }
            else if (m_iStage >= TEST_COLOR_COUNT && m_iStage < m_iTestPicCount + TEST_COLOR_COUNT - 1) {
                m_iStage++;
                ShowPicture(m_sPicture[m_iStage - TEST_COLOR_COUNT]);
            }
            else if (m_iStage >= m_iTestPicCount + TEST_COLOR_COUNT - 1) {
                m_iStage = -2;
                ShowBrightness();
            }
            this.Invalidate();
        }

        private void label_Command_Click(object sender, EventArgs e)
        {
            m_iCurrentTime = 0;
            if (m_iStage >= 0 && m_iStage < TEST_COLOR_COUNT) {
                m_iStage++;
            }
            else if (m_iStage >= TEST_COLOR_COUNT && m_iStage < m_iTestPicCount + TEST_COLOR_COUNT - 1) {
                m_iStage++;
                ShowPicture(m_sPicture[m_iStage - TEST_COLOR_COUNT]);
            }
            else if (m_iStage >= m_iTestPicCount + TEST_COLOR_COUNT - 1) {
                m_iStage = -2;
                ShowBrightness();
            }
            this.Invalidate();
        }

        /// <summary>
        /// Fires once after the whole timeout, at whatever stage the test is in. It restores gamma,
        /// logs the timeout and exits with RET_FAIL.
        /// </summary>
        private void timer_Timeout_Tick(object sender, EventArgs e)
        {
            String status = "Result";
            String text = "Test time out.";
            SetGamma();
            Common.WriteLogFile(m_sLogFile, m_sSection, status, text);
            timer_Timeout.Stop();
            Environment.Exit(RET_FAIL);
            this.Close();
        }

        private void MainForm_Paint(object sender, PaintEventArgs e)
        {
        }

        private void ShowBrightness()
        {
            // A repaint during the sweep leaves the running sweep alone.
            if (timer_Brightness.Enabled) {
                return;
            }
            pictureBox_Brightness.Visible = true;
            label_Brightness.Visible = true;
            // Parenting the label to the backdrop box lets its transparent background show the
            // grey backdrop.
            label_Brightness.Parent = pictureBox_Brightness;
            label_Brightness.ForeColor = Color.White;
            label_Brightness.BackColor = Color.Transparent;

            // Starts at the darkest curve, exponent 4.3.
            m_iGamma = 43;
            SetGamma(m_iGamma);
            timer_Brightness.Start();
        }

        /// <summary>
        /// Builds one power curve shared by all three channels. Entry 127 at gamma 43 is 0.5^4.3 ≈
        /// 0.0508, about 3327. At gamma 3 it is 0.5^0.3 ≈ 0.812, about 53233. The loop starts at 1,
        /// so entry 0 stays 0.
        /// </summary>
        public void SetGamma(int gamma)
        {
            ramp.Red = new ushort[256];
            ramp.Green = new ushort[256];
            ramp.Blue = new ushort[256];

            for (int i = 1; i < 256; ++i) {
                ramp.Red[i] = (ushort)Math.Min(65535, Math.Max(0, Math.Pow((i + 1) / 256.0, gamma * 0.1) * 65535 + 0.5));
                ramp.Green[i] = ramp.Red[i];
                ramp.Blue[i] = ramp.Red[i];
            }

            // GetDC with a zero handle returns the screen device context, which is released right
            // after the ramp is set.
            IntPtr hdc = GetDC(IntPtr.Zero);
            SetDeviceGammaRamp(hdc, ref ramp);
            ReleaseDC(IntPtr.Zero, hdc);
        }

        public void SetGamma()
        {
            // Copies entries 1 to 255 from ramp_org; entry 0 stays 0 in the freshly made arrays.
            ramp.Red = new ushort[256];
            ramp.Green = new ushort[256];
            ramp.Blue = new ushort[256];

            for (int i = 1; i < 256; ++i) {
                ramp.Red[i] = ramp_org.Red[i];
                ramp.Green[i] = ramp_org.Green[i];
                ramp.Blue[i] = ramp_org.Blue[i];
            }

            IntPtr hdc = GetDC(IntPtr.Zero);
            SetDeviceGammaRamp(hdc, ref ramp);
            ReleaseDC(IntPtr.Zero, hdc);
        }

        public void GetGamma()
        {
            // The arrays are allocated at 256 entries first so GetDeviceGammaRamp has room to fill
            // them.
            ramp_org.Red = new ushort[256];
            ramp_org.Green = new ushort[256];
            ramp_org.Blue = new ushort[256];

            IntPtr hdc = GetDC(IntPtr.Zero);
            GetDeviceGammaRamp(hdc, ref ramp_org);
            ReleaseDC(IntPtr.Zero, hdc);
        }

        private void timer_Brightness_Tick(object sender, EventArgs e)
        {
            // The first tick sets 42 and shows (44 - 42) * 100 / 41 = 4%. The last change sets 3
            // and shows 41 * 100 / 41 = 100%. The tick after that stops the sweep.
            if (m_iGamma > 3) {
                m_iGamma--;
                SetGamma(m_iGamma);
                label_Brightness.Text = lan.GetLabelBrightness() + ": " + (44 - m_iGamma) * FULL_PERCENT / 41 + "%";
            }
            else {
                timer_Brightness.Stop();
                SetGamma();
                // Setting -1 makes later repaints show the buttons, and the worker loop exits at
                // its next check.
                m_iStage = -1;
                ShowButton();
            }
        }
    }
}
