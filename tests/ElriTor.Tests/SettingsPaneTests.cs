/*
 * Exercises the settings pane that the gear icon opens: closing and minimizing the panel,
 * switching full screen, set value snapshots and screenshots. Most tests start the panel in this
 * process and click the pane's buttons through Settings, where WithDialogs closes each modal
 * dialog the click opens. The Close HMI test instead runs the program as a process of its own and
 * clicks its real window with xdotool, so its exit code, its output and the end of its player can
 * be checked.
 */
using Selmo.Core;
using Selmo.Core.Dialogs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace ElriTor.Tests
{
    public class SettingsPaneTests : Hmi
    {
        [Theory]
        [InlineData("Unity", "SELMO4Automation.exe", false)]
        [InlineData("Boris", "RTBoris.exe", true)]
        public void CloseHmiEndsTheProgramAndItsPlayer(string folder, string player, bool playerEndedFirst)
        {
            // The working folder gets the simulation folder with its player and an empty
            // Drilling.bsy.
            NewFolder(Simulation(folder, player, "Drilling.bsy"));
            using (Process panel = Launch())
            {
                try
                {
                    // The player starts at the end of the start-up; a click before that is lost.
                    PumpUntil(() => Run("pgrep", "-f " + Folder) != "");
                    Pump(2000);
                    if (playerEndedFirst)
                    {
                        // pkill -f matches the working folder's path on command lines; the panel's
                        // own names only Bin, so this ends the player alone.
                        Run("pkill", "-f " + Folder);
                    }
                    string window = MainWindow("getwindowgeometry --shell");
                    Func<string, int> value = name => int.Parse(Regex.Match(window, name + @"=(\d+)").Groups[1].Value);
                    // For X=0, WIDTH=1920, Y=0 and HEIGHT=1080, right is 1920 and bottom is 1080,
                    // so the gear is clicked at (1890, 30) and Close HMI at (1820, 997).
                    int right = value("X") + value("WIDTH"), bottom = value("Y") + value("HEIGHT");
                    // The gear icon opens the settings pane; Close HMI sits above Minimize HMI at its foot.
                    Run("xdotool", "mousemove " + (right - 30) + " " + (value("Y") + 30) + " click 1 sleep 1 mousemove " + (right - 100) + " " + (bottom - 83) + " click 1");
                    Assert.True(panel.WaitForExit(10000));
                    Assert.Equal(0, panel.ExitCode);
                    Assert.Contains("ADS connection closed", panel.StandardOutput.ReadToEnd());
                    // No process with the working folder on its command line remains, so the
                    // player ended as well, whether it ran or was killed first.
                    Assert.Equal("", Run("pgrep", "-f " + Folder));
                }
                finally
                {
                    // Ends whatever is left if an assert failed, so no player or panel outlives
                    // the test.
                    Run("pkill", "-f " + Folder);
                    if (!panel.HasExited)
                    {
                        panel.Kill();
                    }
                }
            }
        }

        [Fact]
        public void EveryOtherCloseOnlyWarns()
        {
            StartHmi();

            // Main.Close runs inside WithDialogs, which closes the warning box and returns its
            // text.
            List<string> warnings = WithDialogs(Main.Close);
            Assert.StartsWith("Please close HMI with the 'Close HMI' button", Assert.Single(warnings));
            Assert.False(Main.IsDisposed);
            Assert.True(Main.Visible);
        }

        [Fact]
        public void SnapshotsAreSavedRestoredAndDeleted()
        {
            StartHmi();
            const string speed = "GVL_Parameters.stPlant.rDrillSpeed";
            const string parts = "GVL_Parameters.stPlant.iPartsPerMagazine";
            List<string> refused = null;
            string[] afterSaves = null, afterDelete = null;
            // The snapshot dialog is modal, so every step runs in the onDialog handler while it
            // shows; WithDialogs closes the dialog afterwards.
            Settings("m_btSetValueSnapshots", form =>
            {
                ListBox files = form.Controls.OfType<ListBox>().Single();
                Func<string, Button> button = text => form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == text);
                Controller.plcMainAds.Write(speed, 1200.0);
                Controller.plcMainAds.Write(parts, (short)40);
                button("Save snapshot").PerformClick();
                Controller.plcMainAds.Write(speed, 900.0);
                Controller.plcMainAds.Write(parts, (short)25);
                button("Save snapshot").PerformClick();
                afterSaves = files.Items.Cast<string>().ToArray();

                files.SelectedIndex = 0;
                button("Restore selected").PerformClick();
                files.SelectedIndex = 1;
                button("Delete selected").PerformClick();
                afterDelete = files.Items.Cast<string>().ToArray();
                Controller.plcMainAds.Write(speed, 5.0);
                files.ClearSelected();
                // With no selection, restore only shows a message box, which the nested
                // WithDialogs captures.
                refused = WithDialogs(() => button("Restore selected").PerformClick());
            });

            Assert.Equal(2, afterSaves.Length);
            Assert.Equal(new[] { afterSaves[0] }, afterDelete);
            // The file holds one path=value line for each parameter of the shipped project.
            // rDrillDepth was never written, so it is saved as its type's default, and 1200.0 is
            // written as 1200.
            Assert.Equal(new[] { speed + "=1200", "GVL_Parameters.stPlant.rDrillDepth=0", parts + "=40" }, File.ReadAllLines(Path.Combine(FormProcessSetValueFilesList.Folder, afterSaves[0])));
            Assert.False(File.Exists(Path.Combine(FormProcessSetValueFilesList.Folder, afterSaves[1])));
            Assert.Contains("ADS write: " + parts + " = 40", Writes());
            Assert.Equal(new[] { "Please select a snapshot first." }, refused);
            Assert.Equal(5.0, PlcValue(speed));
            // The kept snapshot lies in FormProcessSetValueFilesList.Folder, so the test deletes
            // it itself.
            File.Delete(Path.Combine(FormProcessSetValueFilesList.Folder, afterSaves[0]));
        }

        [Fact]
        public void ScreenshotIsSavedAndTheMessageSaysWhere()
        {
            StartHmi();
            // The shot copies the screen: wait until the window manager has maximized the window and it is painted.
            PumpUntil(() => Main.Size == Screen.PrimaryScreen.Bounds.Size);
            Pump(500);

            string message = null;
            Settings("m_btTakeScreenshot", form => message = ((MessageBoxInfo)form).Message);

            Assert.Equal("Screenshot successfully saved under " + Environment.NewLine + Folder + @"\Screenshots", message);
            // Under Mono the backslash stays in the file's name, in the working folder.
            string shot = Directory.GetFiles(Folder, "*.png").Single(file => file.StartsWith(Path.Combine(Folder, @"Screenshots\Screenshot_")));
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(shot))
            {
                // TakeScreenshot copies the form's width and height from the screen, so the image
                // has the form's size.
                Assert.Equal(Main.Size, image.Size);
                // The selected zone button shows in it.
                Assert.Contains(Enumerable.Range(0, image.Width * image.Height), i => image.GetPixel(i % image.Width, i / image.Width).ToArgb() == System.Drawing.Color.SkyBlue.ToArgb());
            }
        }

        [Fact]
        public void FullScreenSwitchesBothWaysAndMinimizeMinimizes()
        {
            StartHmi();

            Settings("m_btSwitchFullScreen");
            // The first switch leaves full screen: the border becomes sizable and the window
            // manager drops the maximized state.
            Assert.Equal(FormBorderStyle.Sizable, Main.FormBorderStyle);
            PumpUntil(() => !WindowManagerState("_NET_WM_STATE").Contains("MAXIMIZED"));
            // The second switch restores full screen: no border, and maximized horizontally.
            Get<Button>(Main, "m_btSwitchFullScreen").PerformClick();
            Assert.Equal(FormBorderStyle.None, Main.FormBorderStyle);
            PumpUntil(() => WindowManagerState("_NET_WM_STATE").Contains("_NET_WM_STATE_MAXIMIZED_HORZ"));
            Get<Button>(Main, "m_btMinimizeApp").PerformClick();
            PumpUntil(() => WindowManagerState("WM_STATE").Contains("Iconic"));
        }

        /// <summary>
        /// What the window manager holds of the main window, as xprop prints it.
        /// </summary>
        private string WindowManagerState(string property)
        {
            return Run("xprop", "-name \"" + Main.Text + "\" " + property);
        }

        /// <summary>
        /// Opens the settings pane with the gear icon and clicks a button there; onDialog gets
        /// each dialog the click opens.
        /// </summary>
        private void Settings(string button, Action<Form> onDialog = null)
        {
            // The gear is a panel, so its protected OnClick is raised by reflection. PerformClick
            // blocks while a modal dialog shows, and the timer in WithDialogs closes the dialog so
            // the click returns.
            Raise(Get<Panel>(Main, "m_pSettingsButton"), "OnClick", EventArgs.Empty);
            WithDialogs(Get<Button>(Main, button).PerformClick, onDialog);
        }
    }
}
