/*
 * Embeds an external diagnostics window for the device named by DeviceName inside this control. A
 * name change closes any embedded window, kills the started process and leaves one launch button
 * as the only child control. Clicking the button starts the executable from the system directory
 * with the device id, waits until it is idle, and finds its window by title. The window is then
 * reparented here, restyled as a visible maximized child and resized to the control after each
 * resize. Dispose tears down the window and process the same way.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utilities;
using System.IO;


namespace CydeTec.WelrilixUI
{
    public partial class NITestPanelPane : UserControl
    {
        /// <summary>
        /// Win32 index for the window style; SetWindowLong below replaces the found window's whole
        /// style with these two flags, so it loses its caption and border once it is a child here.
        /// </summary>
        const int GWL_STYLE = -16;
        const Int32 WS_VISIBLE = 0x10000000;
        const Int32 WS_MAXIMIZE = 0x01000000;
        public const Int32 WM_SYSCOMMAND = 0x0112;
        public const Int32 SC_CLOSE = 0xf060;

        /// <summary>
        /// Handle of the embedded window; zero means none, and the resize and teardown paths then
        /// skip the window calls.
        /// </summary>
        IntPtr mTestPanelHandle = IntPtr.Zero;
        String mDeviceName;

        /// <summary>
        /// Kept so a second click does not start another process while this one runs, and so
        /// teardown can kill it.
        /// </summary>
        Process mTestPanelProcess;       

        #region dll imports
        [DllImport("user32.dll", SetLastError = true)]
        static extern long SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool MoveWindow(IntPtr hwnd, Int32 x, Int32 y, Int32 cx, Int32 cy, bool repaint);

        #endregion

        public NITestPanelPane()
        {
            InitializeComponent();
        }

        #region public

        public string DeviceName
        {
            get { return mDeviceName; }
            set 
            {
                // When the old name is null, any assignment resets the pane, so a fresh control
                // gets its launch button; setting the same name again leaves an embedded window
                // alone.
                string tOldDeviceName = mDeviceName;
                mDeviceName = value;

                if ((tOldDeviceName == null) || (!tOldDeviceName.Equals(mDeviceName)))
                {
                    TestPanelInvalid();
                }
            }
        }

        #endregion

        #region private
        private void TestPanelInvalid()
        {
            if (mTestPanelHandle != IntPtr.Zero)
            {
                // Asks the window to close before its process is killed below.
                Utilities.Utilities.SendMessage(mTestPanelHandle, WM_SYSCOMMAND, SC_CLOSE, 0);   
            }

            mTestPanelHandle = IntPtr.Zero;

            if (mTestPanelProcess != null && !mTestPanelProcess.HasExited) 
                mTestPanelProcess.Kill();               

            // The new button replaces every child control; its click runs LoadTestPanel.
            Button button = new Button();
            button.Text = "Diagnostics (Test Panel)...";
            button.AutoSize = true;
            button.Click += new EventHandler(b_Click);
            Controls.Clear();
            Controls.Add(button);
        }

        void b_Click(object sender, EventArgs e)
        {
            LoadTestPanel();
        }


        /// <summary>
        /// Nothing starts without a device name, while the started tool still runs, or when the
        /// executable is missing from the system directory.
        /// </summary>
        private void LoadTestPanel()
        {
            if (string.IsNullOrEmpty(mDeviceName) || (mTestPanelProcess != null && !mTestPanelProcess.HasExited)) return;

            string tSysDirectory = Environment.SystemDirectory;
            String tNVTestPanels = tSysDirectory + "\\nidmfpan.exe";
            if (File.Exists(tNVTestPanels))
            {
                mTestPanelProcess = new Process();
                mTestPanelProcess.StartInfo.FileName = tNVTestPanels;
                // Quotes are stripped so the name stays one quoted argument, e.g. My"Dev becomes
                // /devid:"MyDev".
                mTestPanelProcess.StartInfo.Arguments = "/devid:\"" + mDeviceName.Replace("\"", "") + "\"";
                mTestPanelProcess.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                mTestPanelProcess.Start();
                // Blocks until the new process waits for input, so its window can exist before the
                // title scan starts.
                mTestPanelProcess.WaitForInputIdle();
                // Scans all processes by window title until one matches, or until the started
                // tool has exited.
                while (mTestPanelHandle == IntPtr.Zero && !mTestPanelProcess.HasExited)
                {
                    Process[] tAllProcess = Process.GetProcesses(Environment.MachineName);
                    foreach (Process p in tAllProcess)
                    {
                        if (p.MainWindowTitle.StartsWith("Test Panels"))
                        {
                            mTestPanelHandle = p.MainWindowHandle;
                            break;
                        }
                    }
                }

                // Reparents the window into this control, makes it a maximized visible child and
                // sizes it to the control at 0,0.
                SetParent(mTestPanelHandle, Handle);
                SetWindowLong(mTestPanelHandle, GWL_STYLE, WS_VISIBLE | WS_MAXIMIZE);
                MoveWindow(mTestPanelHandle, 0, 0, Width, Height, true);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);            

            if (mTestPanelHandle != IntPtr.Zero)
                MoveWindow(mTestPanelHandle, 0, 0, Width, Height, true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))           
                components.Dispose();

            // Same teardown as a name change, so the external tool does not outlive the control.
            if (mTestPanelHandle != IntPtr.Zero)
                Utilities.Utilities.SendMessage(mTestPanelHandle, WM_SYSCOMMAND, SC_CLOSE, 0);

            mTestPanelHandle = IntPtr.Zero;

            if (mTestPanelProcess != null && !mTestPanelProcess.HasExited) mTestPanelProcess.Kill();

            base.Dispose(disposing);
        }

        #endregion
    }
}
