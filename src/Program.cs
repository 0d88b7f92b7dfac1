/*
 * Starts a single-instance Windows Forms application. If another instance is already running, Main
 * returns without showing any UI. Otherwise it sets up visual styles, sends UI-thread and
 * app-domain unhandled exceptions to a shared dialog, and runs the message loop on the static
 * FormStart. ExitApp brings FormStart back and hides its formMain. It then calls
 * CloseAllServersAndForm and ends the message loop.
 */
using Selmo.Core;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.Windows.Forms;

namespace ElriTor
{
    internal static class Program
    {
        public static FormStart FormStart;

        public static FormMain FormMain;

        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            // AssemblyLocation is assigned before IsRunning is read, so the check is given this
            // executable's path.
            Selmo.Core.Utility.CheckForRunningInstance.AssemblyLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
            if (Selmo.Core.Utility.CheckForRunningInstance.IsRunning)
            {
                return;
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // This must run before any form or control is created, or WinForms throws. With
            // CatchException, UI-thread exceptions go to ThreadException instead of ending the
            // process.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += Application_ThreadException;
            // Exceptions on threads other than the UI thread arrive here. They still show the same
            // dialog.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            if (FormStart == null)
            {
                FormStart = new FormStart();
            }
            Application.Run(FormStart);
        }

        /// <summary>
        /// FormStart and its formMain must already exist, because both are used without a null
        /// check.
        /// </summary>
        public static void ExitApp()
        {
            FormStart.WindowState = FormWindowState.Maximized;
            FormStart.Visible = true;

            FormStart.formMain.Hide();
            FormStart.CloseAllServersAndForm();
            Application.Exit();
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            ShowUnhandledExceptionDialog((Exception)e.ExceptionObject);
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            ShowUnhandledExceptionDialog(e.Exception);
        }

        /// <summary>
        /// Both handlers end here. The modal dialog receives the message, the stack trace and the
        /// exception itself, and it is disposed once closed.
        /// </summary>
        private static void ShowUnhandledExceptionDialog(Exception e)
        {
            string errorMsg = "Unhandled exception occurred :";
            errorMsg += Environment.NewLine;
            errorMsg += Environment.NewLine;
            errorMsg += e.Message;
            errorMsg += Environment.NewLine;
            errorMsg += e.StackTrace;

            using (Selmo.Core.Dialogs.FormUnhandledException form = new Selmo.Core.Dialogs.FormUnhandledException())
            {
                form.ShortErrorMessage = e.Message;
                form.LongErrorMessage = e.StackTrace;
                form.UnhandledException = e;

                form.ShowDialog();
            }
        }
    }
}
