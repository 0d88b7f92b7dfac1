/*
 * Checks that the HMI embeds each simulation player in its pane, using the Linux process and X
 * tools rather than the form alone. Each test starts the HMI on a simulation folder and takes the
 * player process from the main form. It reads the player's launch arguments from /proc and asks
 * xwininfo for the player window's parent and size. Each started player is killed in a finally
 * block so that it does not outlive the test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace ElriTor.Tests
{
    public class SimulationTests : Hmi
    {
        /// <summary>
        /// /proc/&lt;pid&gt;/cmdline ends every argument with a NUL, so replacing each NUL with a
        /// space leaves a trailing space after the last argument; the assertions below rely on that
        /// space.
        /// </summary>
        private static string CommandLine(Process process)
        {
            return File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' ');
        }

        /// <summary>
        /// The X window's parent id and size, as xwininfo prints them.
        /// </summary>
        private static Tuple<long, int, int> Window(IntPtr window)
        {
            string info = Run("xwininfo", "-children -stats -id " + window);
            // With -children xwininfo prints the parent id in hex (for example "0x1a00005" parses
            // to 27262981), and with -stats it prints width and height. A field that does not
            // match leaves an empty group, and parsing it throws.
            return Tuple.Create(Convert.ToInt64(Regex.Match(info, @"Parent window id: 0x([0-9a-f]+)").Groups[1].Value, 16),
                int.Parse(Regex.Match(info, @"Width: (\d+)").Groups[1].Value), int.Parse(Regex.Match(info, @"Height: (\d+)").Groups[1].Value));
        }

        [Fact]
        public void UnityPlayerRunsInsideThePaneAndFollowsItsSize()
        {
            StartHmi(null, Simulation("Unity", "SELMO4Automation.exe"));
            Panel pane = Get<Panel>(Main, "m_pG4A");
            Process player = Get<Process>(Main, "procG4A");
            try
            {
                // The trailing space makes the match stop at the end of the handle number, so a
                // longer number that only starts with it does not match.
                Assert.Contains("-parentHWND " + pane.Handle + " ", CommandLine(player));
                IntPtr window = Get<IntPtr>(Main, "unityHWND");
                Assert.Equal(pane.Handle.ToInt64(), Window(window).Item1);
                // Opening the settings pane narrows the simulation pane.
                int width = pane.Width;
                // Opening the settings pane is the resize that is tested, so the assertion after
                // it proves the player window followed the new pane size.
                Raise(Get<Panel>(Main, "m_pSettingsButton"), "OnClick", EventArgs.Empty);
                Assert.NotEqual(width, pane.Width);
                Assert.Equal(Tuple.Create(pane.Handle.ToInt64(), pane.Width, pane.Height), Window(window));
            }
            finally
            {
                player.Kill();
            }
        }

        [Fact]
        public void BorisStartsWithTheBsyFileAndFillsThePane()
        {
            StartHmi(null, Simulation("Boris", "RTBoris.exe", "Drilling.bsy"));
            Process boris = Get<Process>(Main, "procBoris");
            try
            {
                // The .bsy file is passed by its name without the extension.
                Assert.EndsWith("RTBoris.exe Drilling ", CommandLine(boris));
                Panel pane = Get<Panel>(Main, "m_pG4A");
                IntPtr window = Main.GetHandleWindow("DrillingDevice");
                // Unlike the Unity check, this one compares with ClientSize, so the window must
                // fill the pane's client area.
                Assert.Equal(Tuple.Create(pane.Handle.ToInt64(), pane.ClientSize.Width, pane.ClientSize.Height), Window(window));
                // "IsViewable" means the window is mapped and visible, not only created.
                Assert.Contains("Map State: IsViewable", Run("xwininfo", "-id " + window));
                Assert.InRange(Get<SplitContainer>(Main, "m_splitContainerMain").Panel2.Width, 590, 600);
                // A close that the form turns down leaves the simulation running.
                WithDialogs(Main.Close);
                // A false result means the player was still running a second after the refused
                // close.
                Assert.False(boris.WaitForExit(1000));
            }
            finally
            {
                boris.Kill();
            }
        }

        [Fact]
        public void BorisFolderWithoutBsyFileSaysSoAndOpensWithoutThePane()
        {
            // The only dialog shown during startup must be this message, with its text exactly as
            // written here.
            Assert.Equal(new[] { "Cannot find a BORIS-File (*.bsy)! Boris intialization aborted." },
                WithDialogs(() => StartHmi(null, Simulation("Boris", "RTBoris.exe"))));
            Assert.True(Get<SplitContainer>(Main, "m_splitContainerMain").Panel2Collapsed);
            Assert.Null(Get<Process>(Main, "procBoris"));
        }
    }
}
