/*
 * Drives the alarm features of the started panel: the alarm line, the current alarm view, the
 * history, and the dialog for exceptions thrown on the UI thread. Each test starts the panel
 * through Hmi. Private controls are reached by field name with Get and protected handlers with
 * Raise, so these names must match the forms. Main.Controls[0] is the page the main form shows in
 * front.
 */
using Selmo.Core.Controls;
using Selmo.Core.Dialogs;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ElriTor.Tests
{
    public class AlarmTests : Hmi
    {
        /// <summary>
        /// Single throws unless the alarm control holds exactly one ListBox; its items are the
        /// entries as shown text.
        /// </summary>
        private static string[] Entries(AlarmList list)
        {
            return list.Controls.OfType<ListBox>().Single().Items.Cast<string>().ToArray();
        }

        [Fact]
        public void AfterStartTheAlarmLineIsEmptyAndTheHistoryHasTheStart()
        {
            StartHmi();

            Assert.Equal("", Get<AlarmLineModern>(Main, "alarmLineModern1").Text);
            // An entry ends in three spaces and its message; the text before them is not checked.
            Assert.Single(Entries(Main.fmAlarmHistory.AlarmHistory), entry => entry.EndsWith("   HMI successfully started!"));
        }

        [Fact]
        public void SimulationThatCannotStartRaisesAnAlarmInTheLineAndTheView()
        {
            // The Unity folder is made without its player, so starting the simulation fails.
            StartHmi(null, Simulation("Unity", null));

            string line = Get<AlarmLineModern>(Main, "alarmLineModern1").Text;
            Assert.StartsWith("Error occurred while starting unity engine!", line);
            Assert.Single(Entries(Get<AlarmList>(Main.fmAlarm, "m_alarmList")), entry => entry.EndsWith("   " + line));
        }

        [Fact]
        public void AlarmLineOpensTheViewThenTheHistoryAndBackToTheZonePages()
        {
            StartHmi();

            Raise(Get<AlarmLineModern>(Main, "alarmLineModern1"), "OnClick", EventArgs.Empty);
            Assert.Same(Main.fmAlarm, Main.Controls[0]);
            Get<Button>(Main.fmAlarm, "m_btHistory").PerformClick();
            Assert.Same(Main.fmAlarmHistory, Main.Controls[0]);
            Main.fmAlarmHistory.AlarmHistory.m_pbBack.PerformClick();
            Assert.Same(Get<SplitContainer>(Main, "m_splitContainerMain"), Main.Controls[0]);

            // From the alarm view, its own back button goes straight back to the zone pages,
            // skipping the history.
            Raise(Get<AlarmLineModern>(Main, "alarmLineModern1"), "OnClick", EventArgs.Empty);
            Get<AlarmList>(Main.fmAlarm, "m_alarmList").m_pbBack.PerformClick();
            Assert.Same(Get<SplitContainer>(Main, "m_splitContainerMain"), Main.Controls[0]);
        }

        [Fact]
        public void ExceptionFromAClickShowsTheDialogAndThePanelGoesOn()
        {
            StartHmi();
            // Program.Main hands the UI thread's exceptions to this handler.
            ThreadExceptionEventHandler handler = (ThreadExceptionEventHandler)Delegate.CreateDelegate(typeof(ThreadExceptionEventHandler),
                typeof(Program).GetMethod("Application_ThreadException", BindingFlags.NonPublic | BindingFlags.Static));
            Application.ThreadException += handler;
            // This is the second zone button from the left, so the shipped project needs at least
            // two zones.
            Button zone = ZoneButtons()[1];
            zone.Click += Fail;
            FormUnhandledException dialog = null;
            try
            {
                // A real click through xdotool lets the exception leave the handler inside the
                // message loop, which passes it to Application.ThreadException; PerformClick would
                // throw straight into the test.
                Point center = zone.PointToScreen(new Point(zone.Width / 2, zone.Height / 2));
                Process.Start("xdotool", "mousemove " + center.X + " " + center.Y + " click 1").WaitForExit();
                // PumpUntil keeps the message loop running until the dialog opens, and WithDialogs
                // then closes it.
                WithDialogs(() => PumpUntil(() => dialog != null), form => dialog = (FormUnhandledException)form);
            }
            finally
            {
                // The handler is removed in finally so it does not stay on the static event for
                // later tests.
                Application.ThreadException -= handler;
            }

            Assert.Equal("broken click", dialog.ShortErrorMessage);
            Assert.Contains(nameof(Fail), dialog.LongErrorMessage);
            Assert.IsType<InvalidOperationException>(dialog.UnhandledException);
            Assert.True(Main.Visible);
            // Clicking the first zone and finding its page (the button's Tag) in front shows that
            // the panel still answers clicks.
            ZoneButtons()[0].PerformClick();
            Assert.Same(ZoneButtons()[0].Tag, Get<Panel>(Main, "m_pHwZones").Controls[0]);
        }

        private static void Fail(object sender, EventArgs e)
        {
            throw new InvalidOperationException("broken click");
        }
    }
}
