/*
 * Covers startup: the main window's title, zone buttons and clock for the default project, and
 * single-instance behaviour using real processes. It also checks that project settings and files
 * in the working folder change the main form.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ElriTor.Tests
{
    public class StartTests : Hmi
    {
        [Fact]
        public void StartOpensTheMainWindowWithTheProjectsZonesAndTheClock()
        {
            StartHmi();

            Assert.Equal("ElriTor - Drilling line", Main.Text);
            Assert.True(Main.Visible);
            Assert.False(Start.Visible);
            Assert.Equal(new[] { "Feeder", "Drilling" }, ZoneButtons().Select(b => b.Text));
            // The first zone is shown as selected when the form opens.
            Assert.Equal(Color.SkyBlue, ZoneButtons()[0].BackColor);
            Assert.False(Get<Label>(Main, "m_lblLoadingStatus").Visible);
            Pump(1200);
            Label time = Get<Label>(Main, "m_lblTime");
            Assert.True(time.Visible);
            // ParseExact of a time-only string takes today's date, so the clock must be within
            // three seconds of now.
            Assert.True(DateTime.Now - DateTime.ParseExact(time.Text, "HH:mm:ss", null) < TimeSpan.FromSeconds(3));
            Assert.Equal(DateTime.Now.ToLongDateString(), Get<Label>(Main, "m_lblDate").Text);
        }

        [Fact]
        public void SecondStartEndsAtOnceWhileAnotherInstanceRuns()
        {
            NewFolder(null);
            // The first instance runs as a separate process, so a second start can be launched
            // with the same StartInfo.
            using (Process first = Launch())
            {
                try
                {
                    // A non-empty result shows that the first instance has a main window before
                    // the second starts.
                    Assert.NotEqual("", MainWindow());
                    using (Process second = Process.Start(first.StartInfo))
                    {
                        Assert.True(second.WaitForExit(15000));
                        Assert.Equal(0, second.ExitCode);
                        // Reading StandardOutput only works because the shared StartInfo redirects
                        // it; otherwise the call would throw.
                        Assert.Equal("", second.StandardOutput.ReadToEnd());
                    }
                    Assert.False(first.HasExited);
                    // The result lists one window per line, so exactly one entry shows the second
                    // start opened no window.
                    Assert.Single(MainWindow().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }
                finally
                {
                    first.Kill();
                }
            }
        }

        [Fact]
        public void WindowedProjectOpensASizableNormalWindow()
        {
            StartHmi(Project("ADS", Zone("A", "GVL_A"), "<WindowMode>Windowed</WindowMode>"));

            Assert.Equal(FormBorderStyle.Sizable, Main.FormBorderStyle);
            Assert.Equal(FormWindowState.Normal, Main.WindowState);
        }

        [Fact]
        public void LogoInTheWorkingFolderReplacesTheBuiltInLogo()
        {
            // The setup callback writes a 4×4 logo.png into the working folder before the HMI
            // starts.
            StartHmi(null, folder => new Bitmap(4, 4).Save(Path.Combine(folder, "logo.png")));

            PictureBox logo = Get<PictureBox>(Main, "m_pbLogo");
            // The built-in logo is cleared from BackgroundImage, and the file from the folder
            // appears as Image.
            Assert.Null(logo.BackgroundImage);
            Assert.Equal(new Size(4, 4), logo.Image.Size);
        }
    }
}
