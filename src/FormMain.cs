/*
 * Runs the main HMI window. The constructor applies the project's window mode, binds the global
 * buttons to process variables and forces English culture. It also scans the current directory for
 * a subfolder ending in unity or boris, which decides what the right half of the split container
 * shows. OnShown then builds the full-size views, the plant parameter panel and one button plus
 * zone control for each hardware zone of the first plant, reporting progress through WriteStatus.
 * Only after that does it start the external simulation, whose window is placed inside m_pG4A.
 * Close and exit handlers registered in the constructor kill the process that was started.
 */
using Selmo.Core;
using Selmo.Core.Controls;
using Selmo.Core.Dialogs;
using Selmo.Core.Utility;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace ElriTor
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Messages sent to the embedded external window. WM_ACTIVATE with WA_ACTIVE tells it that
        /// it is active, and WM_SYSCOMMAND with SC_MAXIMIZE maximizes it inside its new parent
        /// panel.
        /// </summary>
        private const int WM_ACTIVATE = 0x0006;
        /// <summary>
        /// Handle of the embedded simulation window inside m_pG4A. It stays IntPtr.Zero until
        /// WindowEnum stores the first child found after the process starts.
        /// </summary>
        private IntPtr unityHWND = IntPtr.Zero;
        private readonly IntPtr WA_ACTIVE = new IntPtr(1);
        private readonly IntPtr WA_INACTIVE = new IntPtr(0);

        private const int WM_SYSCOMMAND = 0x0112;
        private readonly IntPtr SC_MAXIMIZE = new IntPtr(0xF030);

        /// <summary>
        /// Full-size views created in OnShown. Their null checks make each one get built only once,
        /// even if OnShown ran again.
        /// </summary>
        public ControlOverview fmOverview = null;
        public ControlAlarm fmAlarm = null;
        public ControlAlarmHistory fmAlarmHistory = null;
        public ControlDiagnose fmDiag = null;
        public SelmoWebView fmWeb = null;

        /// <summary>
        /// WinForms timer, so Tick runs on the UI thread and timer_Tick can write the clock labels
        /// directly.
        /// </summary>
        private System.Windows.Forms.Timer timerInfos = null;

        /// <summary>
        /// Set by InitializeG4A at most once; the null guard there prevents a second start.
        /// </summary>
        private Process procG4A;
        private bool unityFound = false;

        private Process procBoris;
        private bool borisFound = false;
        /// <summary>
        /// The .bsy name without folder or extension, passed in quotes as RTBoris.exe's only
        /// argument.
        /// </summary>
        private string borisFile;

        /// <summary>
        /// Base text of the start form's status label, captured on the first WriteStatus call that
        /// finds it non-empty. Each later message is joined to this base rather than to the growing
        /// label text, so only the latest message shows after it.
        /// </summary>
        string lblText;

        [DllImport("User32.dll")]
        private static extern bool MoveWindow(IntPtr handle, int x, int y, int width, int height, bool redraw);
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, Int32 msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Callback type for EnumChildWindows; a return of 0 stops the enumeration.
        /// </summary>
        internal delegate int WindowEnumProc(IntPtr hwnd, IntPtr lparam);
        [DllImport("user32.dll")]
        internal static extern bool EnumChildWindows(IntPtr hwnd, WindowEnumProc func, IntPtr lParam);

        #region Window embedding
        /// <summary>
        /// Reparents an external top-level window into a panel of this form, so it moves and clips
        /// with that panel.
        /// </summary>
        [DllImport("user32", SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr HWNDChild, IntPtr HWNDNewParent);

        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        #endregion
        public FormMain()
        {
            InitializeComponent();
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.CacheText, true);

            // Windowed mode keeps these 1366x768 bounds. Full-screen mode leaves the borderless,
            // maximized state set at design time in place.
            this.Location = new System.Drawing.Point(0, 0);
            this.Size = new System.Drawing.Size(1366, 768);
            this.Text = "ElriTor - " + SelmoCreatorProjectHandler.LoadedProject.ProjectName;
            switch (SelmoCreatorProjectHandler.LoadedProject.GenerationSettings.WindowMode)
            {
                case SelmoStudioHmiWindowMode.FullScreen:
                    this.FormBorderStyle = FormBorderStyle.None;
                    break;
                case SelmoStudioHmiWindowMode.Windowed:
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    this.WindowState = FormWindowState.Normal;
                    this.StartPosition = FormStartPosition.CenterParent;
                    break;
            }

            //Starting loading Infos
            if (timerInfos == null)
            {
                // One tick per second; the clock labels stay hidden until the first tick.
                timerInfos = new System.Windows.Forms.Timer();
                timerInfos.Interval = 1000;
                timerInfos.Tick += new EventHandler(timer_Tick);
                timerInfos.Start();
            }

            //Forbid scrollbars
            AutoScroll = false;
            // Hides both scroll bars even when docked content overflows the client area.
            HorizontalScroll.Visible = false;
            HorizontalScroll.Maximum = 0;
            VerticalScroll.Visible = false;
            VerticalScroll.Maximum = 0;

            this.Resize += FormMain_Resize;

            //Assign global Buttons
            m_vbGlobalAutoRelease.Variable = Variables.g_HMI_Pb_bAutomatikRelease;
            m_vbGlobalReset.Variable = Variables.g_HMI_Pb_bReset;

            // The sequence-reset button is disabled through g_HMI_Pb_bAutomatikHand and writes the
            // internal flag, which fans out in BSeqReset_ValueChanged.
            m_vbGlobalSeqReset.VariableDisable = Variables.g_HMI_Pb_bAutomatikHand;
            m_vbGlobalSeqReset.Variable = VariablesIntern.bSeqReset;

            // Subscribed once here, so every change of the internal flag fans out to all
            // sequence-reset variables.
            VariablesIntern.bSeqReset.ValueChanged += BSeqReset_ValueChanged;

            //Force culture independend numbers
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CreateSpecificCulture("en");
            // The Default properties cover threads created later, and the Current properties cover
            // the UI thread already running. With "en", a value such as 1.5 is parsed and printed
            // with a dot on both kinds of thread.
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CreateSpecificCulture("en");
            CultureInfo.CurrentCulture = CultureInfo.CreateSpecificCulture("en");
            CultureInfo.CurrentUICulture = CultureInfo.CreateSpecificCulture("en");

            // Registered here in the constructor, before OnShown builds any views.
            Program.FormMain = this;

            // Only direct subfolders are checked, in the order GetDirectories returns them. The
            // first name ending in unity or boris, ignoring case, sets the mode and ends the scan,
            // so if both exist the one returned first wins; for example, a folder C:\HMI\Unity
            // selects the simulation mode.
            var dirs = Directory.GetDirectories(Directory.GetCurrentDirectory());

            foreach (var item in dirs)
            {
                if (item.ToLower().EndsWith("unity"))
                {
                    unityFound = true;
                    break;
                }
                else if (item.ToLower().EndsWith("boris"))
                {
                    borisFound = true;

                    // The .bsy file is looked up in the matched folder. RTBoris.exe, the Unity
                    // executable, logo.png and the Screenshots folder are relative to the current
                    // directory.
                    var files = Directory.GetFiles(item);

                    // Takes the first path ending in .bsy, matched case-sensitively; for
                    // Boris\Line1.bsy, borisFile becomes Line1.
                    var bsyFile = files.FirstOrDefault(f => f.EndsWith(".bsy"));

                    // Without a .bsy file, Boris mode is dropped and the scan stops, so neither
                    // flag is set and Panel2 is collapsed below.
                    if (string.IsNullOrEmpty(bsyFile))
                    {
                        MessageBox.Show("Cannot find a BORIS-File (*.bsy)! Boris intialization aborted.");
                        borisFound = false;
                        break;
                    }
                    else
                        borisFile = Path.GetFileNameWithoutExtension(bsyFile);
                    break;
                }
            }

            // Simulation mode resizes the embedded window with m_pG4A and kills the process on
            // close and on application exit. With neither folder found, Panel2 is collapsed and
            // the hardware zones take the full width.
            if (unityFound)
            {
                this.m_pG4A.Resize += new System.EventHandler(M_pG4A_Resize);
                this.Closing += OnClosing;
                this.Closed += OnClosed;
                Application.ApplicationExit += Application_ApplicationExit;
            }
            else if (borisFound)
            {
                this.Closing += OnClosing;
                Application.ApplicationExit += Application_ApplicationExit;
            // FixedPanel.Panel2 keeps the Boris panel at the 600 pixels set below when the form
            // resizes, so Panel1 absorbs every width change.
            m_splitContainerMain.FixedPanel = FixedPanel.Panel2;

             m_splitContainerMain.SplitterDistance = m_splitContainerMain.Width - 600;
            }
            else
            m_splitContainerMain.Panel2Collapsed = true;
            
            // A logo.png in the current directory replaces the built-in logo. The background image
            // is cleared so the two images do not draw over each other.
            if (File.Exists("logo.png"))
            {
               m_pbLogo.BackgroundImage = null;
               m_pbLogo.Image = new Bitmap("logo.png");
            }
        }

        /// <summary>
        /// Copies the new flag value to every variable in g_HMI_Pb_bSeqResets; the cast expects the
        /// event value to be a bool.
        /// </summary>
        private void BSeqReset_ValueChanged(object sender, ItemValueChangedEventArgs e)
        {
            foreach (var item in Variables.g_HMI_Pb_bSeqResets)
            {
                item.Value = (bool)e.Value;
            }
        }

        /// <summary>
        /// If RTBoris was started, only it is killed and KillUnity is skipped; otherwise the
        /// simulation processes are killed.
        /// </summary>
        private void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (procBoris != null)
            {
                if (!procBoris.HasExited)
                    procBoris.Kill();
                return;
            }
            KillUnity();
        }
        private void OnClosed(object sender, EventArgs e)
        {
            KillUnity();
        }
        /// <summary>
        /// Handler for the Closing event, told apart from the OnClosing override below by its
        /// signature. It uses the same shutdown order as Application_ApplicationExit.
        /// </summary>
        private void OnClosing(object sender, CancelEventArgs e)
        {
            // A cancelled close keeps the form, so the simulation stays with it.
            if (e.Cancel)
                return;
            if (procBoris != null)
            {
                if (!procBoris.HasExited)
                    procBoris.Kill();
                return;
            }
            KillUnity();

        }
        /// <summary>
        /// Kills the process this form started, then every process with either name, so copies not
        /// started by this form end too. An exception from any Kill, for example a process that
        /// exits between lookup and Kill, ends the remaining work and is only written to the
        /// console.
        /// </summary>
        private void KillUnity()
        {
            try
            {
                if (procG4A != null && !procG4A.HasExited)
                {
                    procG4A.Kill();
                }

                Process[] processes = Process.GetProcessesByName("SELMO4Automation");
                foreach (Process process in processes)
                {
                    process.Kill();
                }

                Process[] processes2 = Process.GetProcessesByName("Game4Automation");
                foreach (Process process in processes2)
                {
                    process.Kill();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// MoveWindow coordinates are relative to the parent panel, so the embedded window is
        /// placed at 0,0 and sized to fill m_pG4A. It is then activated again.
        /// </summary>
        private void M_pG4A_Resize(object sender, EventArgs e)
        {
            MoveWindow(unityHWND, 0, 0, this.m_pG4A.Width, this.m_pG4A.Height, true);
            Console.WriteLine("RESIZED UNITY WINDOW TO: " + m_pG4A.Width + "x" + m_pG4A.Height);

            ActivateUnityWindow();
        }
        private void ActivateUnityWindow()
        {
            SendMessage(unityHWND, WM_ACTIVATE, WA_ACTIVE, IntPtr.Zero);
        }
        /// <summary>
        /// Starts the simulation once and embeds it. Failures become an alarm instead of stopping
        /// startup.
        /// </summary>
        private void InitializeG4A()
        {
            try
            {
                if (procG4A == null)
                {
                    procG4A = new Process();
                    procG4A.StartInfo = new ProcessStartInfo();
                    procG4A.StartInfo.FileName = @"Unity\SELMO4Automation.exe";
                    // -parentHWND hands over m_pG4A's handle so the process creates its window
                    // inside that panel. Environment.CommandLine appends this program's own
                    // command line, including its executable path.
                    procG4A.StartInfo.Arguments = @"-parentHWND " + m_pG4A.Handle.ToInt32() + " -screen-quality \"Very Low\" " + Environment.CommandLine;
                    procG4A.StartInfo.UseShellExecute = true;
                    procG4A.StartInfo.CreateNoWindow = true;
                    procG4A.Start();

                    // Blocks the UI thread until the started process is idle, so its child window
                    // should exist before the enumeration below.
                    procG4A.WaitForInputIdle();

                    // Only the first child of m_pG4A is stored, because WindowEnum returns 0.
                    EnumChildWindows(m_pG4A.Handle, this.WindowEnum, IntPtr.Zero);
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
                AlarmServer.AddAlarm($"Error occurred while starting unity engine! {ex.GetType()} Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Starts RTBoris once with a relative path and the quoted .bsy name. After it goes idle
        /// and a 100 ms pause, the window titled DrillingDevice is reparented into m_pG4A and
        /// maximized to fill it. Failures become an alarm.
        /// </summary>
        private void InitializeBoris()
        {
            try
            {
                if (procBoris == null)
                {
                    // Initial Boris Window            
                    procBoris = Process.Start(@"Boris\RTBoris.exe", "\"" + borisFile + "\"");
                    procBoris.WaitForInputIdle();
                    Thread.Sleep(100);

                    IntPtr borisHWND = this.GetHandleWindow("DrillingDevice");
                    SetParent(borisHWND, m_pG4A.Handle);

                    SendMessage(borisHWND, WM_SYSCOMMAND, SC_MAXIMIZE, IntPtr.Zero);
                }
            }
            catch (Exception ex)
            {
                AlarmServer.AddAlarm("Error occured  " + ex.Message);
            }
        }

        /// <summary>
        /// Searches top-level windows by exact title and any class; it returns IntPtr.Zero when
        /// nothing matches.
        /// </summary>
        public IntPtr GetHandleWindow(string title)
        {
            return FindWindow(null, title);
        }

        /// <summary>
        /// Stores the enumerated child, activates it, and returns 0 so later children are ignored.
        /// </summary>
        private int WindowEnum(IntPtr hwnd, IntPtr lparam)
        {
            unityHWND = hwnd;
            ActivateUnityWindow();
            return 0;
        }
        private void FormMain_Resize(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the labels on the first tick. Time is printed as, for example, 16:30:55, and the
        /// date uses the current culture's long date format, which is English after the constructor
        /// runs.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            m_lblTime.Visible = true;
            m_lblDate.Visible = true;

            m_lblTime.Text = DateTime.Now.ToString("HH:mm:ss");
            m_lblDate.Text = DateTime.Now.ToLongDateString();
        }

        /// <summary>
        /// Every close request that reaches this override shows the warning and is cancelled. The
        /// Close HMI button calls Program.ExitApp instead.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            MessageBox.Show("Please close HMI with the 'Close HMI' button in the right pane! To open the right pane click the button in the right upper corner.", "HMI", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            e.Cancel = true;

            base.OnClosing(e);
        }

        #region Form Funtionalities
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Paints the form before the blocking setup below, so the window and the loading label
            // are visible while the views are built.
            this.Refresh();

            if (fmOverview == null)
            {
                WriteStatus("Form Overview");
                fmOverview = new ControlOverview();
                fmOverview.Dock = DockStyle.Fill;
                Controls.Add(fmOverview);
            }

            if (fmAlarm == null)
            {
                WriteStatus("Form Alarm");
                fmAlarm = new ControlAlarm();
                fmAlarm.Dock = DockStyle.Fill;
                Controls.Add(fmAlarm);
            }


            if (fmAlarmHistory == null)
            {
                WriteStatus("Form Alarm history");
                fmAlarmHistory = new ControlAlarmHistory();
                fmAlarmHistory.Dock = DockStyle.Fill;
                fmAlarmHistory.AlarmHistory.m_pbBack.Click += M_pbBack_Click;
                Controls.Add(fmAlarmHistory);
            }

            if (fmDiag == null)
            {
                WriteStatus("Form Diagnose");
                fmDiag = new ControlDiagnose();
                fmDiag.Dock = DockStyle.Fill;
                Controls.Add(fmDiag);
            }

            // The web view goes into m_pHwZones, not the form. InitHwZonesBaseControls later tags
            // its button with fmWeb, so fmWeb must be created first.
            if (SelmoCreatorProjectHandler.LoadedProject.GenerationSettings.EnableWebView)
            {
                if (fmWeb == null)
                {
                    WriteStatus("Form WebView");
                    fmWeb = new SelmoWebView();
                    fmWeb.Dock = DockStyle.Fill;
                    m_pHwZones.Controls.Add(fmWeb);
                }
            }

            // Only the first plant is used. With no parameters the plant-settings button is
            // hidden. Otherwise the panel is initialised over the ADS or OPC UA connection that
            // matches the project's communication type, and any other type leaves it
            // uninitialised.
            if (SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0].Parameters.Count > 0)
            {
                //Init Parameter Settings for HMI
                WriteStatus("Init Plant settings");
                switch (SelmoCreatorProjectHandler.LoadedProject.GenerationSettings.TargetSystem.CommunicationType)
                {
                    case SelmoCreatorTargetSystemCommunication.ADS:
                        m_pParameters.Init(SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0], Controller.plcMainAds);
                        break;
                    case SelmoCreatorTargetSystemCommunication.OPC_UA:
                        m_pParameters.Init(SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0], Controller.plcMainOpc);
                        break;
                }
            }
            else
                m_pPlantSettings.Visible = false;
            //Init HW-Zones            
            InitHwZonesBaseControls();
            // Hidden once the HMI controls exist; the external process is started after this.
            m_lblLoadingStatus.Visible = false;

            //Initialize G4A
            if (unityFound)
            {
                InitializeG4A();
            }
            else if (borisFound)
            {
                InitializeBoris();
            }
            AlarmServer.AddInformationToHistory("HMI successfully started!");
        }

        #endregion

        /// <summary>
        /// Labels zone progress, for example "Sequences | " followed by the zone's text.
        /// </summary>
        private void FmHwZone_ProgressText(string obj)
        {
            WriteStatus("Sequences | " + obj);
        }

        /// <summary>
        /// Shows messages to user while HMI is loading
        /// </summary>
        /// <param name="Message"></param>
        private void WriteStatus(string Message)
        {
            // Every exception is swallowed, so a status message cannot abort startup. Example:
            // with start text "Loading" and message "Form Alarm", the start form shows both on
            // separate lines, and m_lblLoadingStatus shows "Loading | Form Alarm".
            try
            {
                if (string.IsNullOrEmpty(lblText))
                {
                    lblText = Program.FormStart?.m_lblStatus.Text;
                }

                if (Program.FormStart != null)
                {
                    Program.FormStart.m_lblStatus.Text = lblText + Environment.NewLine + Message;
                    Program.FormStart.m_lblStatus.Refresh();
                }

                m_lblLoadingStatus.Text = lblText + " | " + Message;
                m_lblLoadingStatus.Refresh();
                this.Refresh();
            }
            catch { }
        }

        /// <summary>
        /// Needs OnShown to have run first, because fmAlarmHistory is only created there.
        /// </summary>
        public void AlarmHistoryBringToFront()
        {
            fmAlarmHistory.Visible = true;
            fmAlarmHistory.BringToFront();
        }

        public void HwZonesBringToFront()
        {
            m_splitContainerMain.Visible = true;
            m_splitContainerMain.BringToFront();
        }

        /// <summary>
        /// Back button of the alarm history view; it returns to the hardware zone split view.
        /// </summary>
        private void M_pbBack_Click(object sender, EventArgs e)
        {
            m_splitContainerMain.Visible = true;
            m_splitContainerMain.BringToFront();
        }


        /// <summary>
        /// Adds the control to Panel1 beside the zone panels without setting any docking.
        /// </summary>
        public void AddUserControlToMainPanel(UserControl userControl)
        {
            m_splitContainerMain.Panel1.Controls.Add(userControl);
        }

        private void m_alarmLine_Click(object sender, EventArgs e)
        {
            fmAlarm.Visible = true;
            fmAlarm.BringToFront();
        }

        private void m_btExit_Click(object sender, EventArgs e)
        {
            Program.ExitApp();
        }

        private void m_btMinimizeApp_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void m_btSetValueSnapshots_Click(object sender, EventArgs e)
        {
            // Modal dialog, disposed by the using block once it closes.
            using (FormProcessSetValueFilesList fm = new FormProcessSetValueFilesList())
                fm.ShowDialog();
        }

        private void m_btTakeScreenshot_Click(object sender, EventArgs e)
        {
            try
            {
                // Screenshots is relative to the current directory, which is the same path the
                // message below reports.
                if (!Directory.Exists(@"Screenshots\"))
                {
                    Directory.CreateDirectory(@"Screenshots\");
                }

                using (Image screen = Screenshots.TakeScreenshot(this))
                    screen.Save(@"Screenshots\" + "Screenshot_" + DateTime.Now.ToLongTimeString().Replace(":", ".") + ".png", System.Drawing.Imaging.ImageFormat.Png);

                using (MessageBoxInfo msgBox = new MessageBoxInfo())
                {
                    msgBox.Message = "Screenshot successfully saved under " + Environment.NewLine + Directory.GetCurrentDirectory() + @"\Screenshots";
                    msgBox.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBoxError.Show($"Error occurred while taking screenshot! Message: {ex.Message}");
            }

        }

        private void InitHwZonesBaseControls()
        {
            // For each hardware zone of the first plant, creates a Left-docked button and a
            // Fill-docked zone control, with the button's Tag holding its control. With no zones
            // nothing is created, not even the web button.
            if (SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0].HwZones.Count > 0)
            {
                Button btn = null;

                for (int i = 0; i < SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0].HwZones.Count; i++)
                {
                    // Create Button
                    Button button = new Button();
                    button.AutoSize = true;
                    button.Size = new Size(80, 40);
                    button.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
                    button.Text = SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0].HwZones[i].Name;
                    button.Dock = DockStyle.Left;
                    button.Click += new EventHandler(Button_Click);
                    button.UseVisualStyleBackColor = true;

                    // Remembers the first zone's button so it can be selected when setup finishes.
                    if (btn == null)
                        btn = button;

                    SelmoHwZoneBaseControl fmZone = new SelmoHwZoneBaseControl();
                    fmZone.ProgressText += FmHwZone_ProgressText;

                    fmZone.Dock = DockStyle.Fill;
                    // When both connections exist, Init runs twice and the OPC UA call comes last.
                    if (Controller.plcMainAds != null)
                        fmZone.Init(SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0].HwZones[i], Controller.plcMainAds);
                    if (Controller.plcMainOpc != null)
                        fmZone.Init(SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0].HwZones[i], Controller.plcMainOpc);

                    m_pHwZones.Controls.Add(fmZone);
                    m_pHwZoneButtons.Controls.Add(button);
                    // Left docking lays out back-to-front in z-order. Bringing each new button to
                    // the front puts it to the right of earlier ones, so buttons follow zone order
                    // after the Hardware Zones label.
                    button.BringToFront();

                    button.Tag = fmZone;
                }
                // The web button comes after all zone buttons. Its Tag is the fmWeb created in
                // OnShown.
                if (SelmoCreatorProjectHandler.LoadedProject.GenerationSettings.EnableWebView)
                {
                    Button button = new Button();
                    button.AutoSize = true;
                    button.Size = new Size(80, 40);
                    button.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
                    button.Text = SelmoCreatorProjectHandler.LoadedProject.GenerationSettings.WebViewButtonTitle;
                    button.Dock = DockStyle.Left;
                    button.Click += new EventHandler(ButtonWeb_Click);
                    button.UseVisualStyleBackColor = true;

                    m_pHwZoneButtons.Controls.Add(button);
                    button.BringToFront();

                    button.Tag = fmWeb;
                }

                // Clicking the first zone button brings its control forward and highlights it.
                if (btn != null)
                    btn.PerformClick();

            }
        }

        private void ButtonWeb_Click(object sender, EventArgs e)
        {
            // Brings the web view to the front of m_pHwZones, then clears every button color and
            // highlights the sender, so only one button shows SkyBlue.
            if (sender is Button && (sender as Button).Tag is SelmoWebView)
            {
                ((sender as Button).Tag as SelmoWebView).BringToFront();
            }

            foreach (var item in m_pHwZoneButtons.Controls)
            {
                if (item is Button)
                {
                    (item as Button).BackColor = Color.Transparent;
                }
            }

            if (sender is Button)
            {
                (sender as Button).BackColor = Color.SkyBlue;
            }
        }

        private void Button_Click(object sender, EventArgs e)
        {
            // Same selection as ButtonWeb_Click, but for the zone control stored in the button's
            // Tag.
            if (sender is Button && (sender as Button).Tag is SelmoHwZoneBaseControl)
            {
                ((sender as Button).Tag as SelmoHwZoneBaseControl).BringToFront();
            }

            foreach (var item in m_pHwZoneButtons.Controls)
            {
                if (item is Button)
                {
                    (item as Button).BackColor = Color.Transparent;
                }
            }

            if (sender is Button)
            {
                (sender as Button).BackColor = Color.SkyBlue;
            }
        }

        private void m_btSwitchFullScreen_Click(object sender, EventArgs e)
        {
            // Toggles on the current border style. Borderless becomes sizable and normal, and any
            // other style becomes borderless and maximized.
            switch (this.FormBorderStyle)
            {
                case FormBorderStyle.None:
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                    this.WindowState = FormWindowState.Normal;
                    this.StartPosition = FormStartPosition.CenterParent;
                    break;
                default:
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.WindowState = FormWindowState.Maximized;
                    break;
            }
        }

        private void m_pSettingsButton_Click(object sender, EventArgs e)
        {
            // Opening either right panel hides the other. Only the width of the new Size matters,
            // because Right docking sets the height from the form.
            m_pSettings.Size = new Size(200, 100);
            m_pSettings.Visible = !m_pSettings.Visible;
            m_pParameters.Visible = false;
        }
        private void m_pPlantSettings_Click(object sender, EventArgs e)
        {
            m_pParameters.Size = new Size(320, 100);
            m_pParameters.Visible = !m_pParameters.Visible;
            m_pSettings.Visible = false;
        }

        /// <summary>
        /// Opens the alarm view above the other views; fmAlarm exists only after OnShown.
        /// </summary>
        private void alarmLineModern1_Click(object sender, EventArgs e)
        {
            fmAlarm.Visible = true;
            fmAlarm.BringToFront();
        }
    }
}
