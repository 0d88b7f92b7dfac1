using Selmo.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ElriTor.Tests
{
    /// <summary>
    /// Starts the panel through FormStart, as Program does, in a working folder of its own, and
    /// closes it after each test.
    /// </summary>
    public abstract class Hmi : IDisposable
    {
        protected static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        protected static readonly string Stubs = Path.GetFullPath(Path.Combine(Bin, "../../../../../stubs"));
        private static readonly string Home = Directory.GetCurrentDirectory();

        protected FormStart Start;
        protected FormMain Main => Start.formMain;
        protected string Folder;
        protected readonly StringWriter Output = new StringWriter();

        protected static string Zone(string name, params string[] sequences)
        {
            return "<SelmoCreatorHwZone><Name>" + name + "</Name><Sequences>"
                + string.Concat(sequences.Select(s => "<SelmoCreatorSequence><Name>" + s + "</Name><SequenceGvlHmiName>" + s + "</SequenceGvlHmiName></SelmoCreatorSequence>"))
                + "</Sequences></SelmoCreatorHwZone>";
        }

        protected static string Project(string communication, string zones, string settings = "", string parameters = "")
        {
            return "<SelmoCreatorProject><ProjectName>Test</ProjectName><GenerationSettings>" + settings
                + "<TargetSystem><CommunicationType>" + communication + "</CommunicationType></TargetSystem></GenerationSettings>"
                + "<SelmoCreatorPlants><SelmoCreatorPlant><HwZones>" + zones + "</HwZones><Parameters>" + parameters
                + "</Parameters></SelmoCreatorPlant></SelmoCreatorPlants></SelmoCreatorProject>";
        }

        /// <summary>
        /// Starts the panel with the project given, or the shipped one; prepare lays out the
        /// working folder first.
        /// </summary>
        protected void StartHmi(string project = null, Action<string> prepare = null)
        {
            NewFolder(prepare);
            Directory.SetCurrentDirectory(Folder);
            Console.SetOut(Output);
            Controller.plcMainAds = null;
            Controller.plcMainOpc = null;
            AlarmServer.CurrentAlarms.Clear();
            AlarmServer.History.Clear();
            // Only one FormMain listens to the panel's own reset flag in a run; drop earlier tests' ones.
            typeof(ItemVariable).GetField("ValueChanged", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(VariablesIntern.bSeqReset, null);

            Start = new FormStart();
            if (project != null)
            {
                Start.ProjectFile = Path.Combine(Folder, "project.xml");
                File.WriteAllText(Start.ProjectFile, project);
            }
            Program.FormStart = Start;
            Start.Show();
            // FormMain's OnShown ends with this history entry.
            PumpUntil(() => AlarmServer.History.Count > 0);
        }

        /// <summary>
        /// Lays out a simulation folder: its player from stubs/ and the files named.
        /// </summary>
        protected static Action<string> Simulation(string folder, string player, params string[] files)
        {
            return working =>
            {
                string target = Path.Combine(working, folder);
                Directory.CreateDirectory(target);
                if (player != null)
                {
                    File.Copy(Path.Combine(Stubs, folder, player), Path.Combine(target, player));
                }
                foreach (string file in files)
                {
                    File.WriteAllText(Path.Combine(target, file), "");
                }
            };
        }

        /// <summary>
        /// A new working folder, which prepare lays out.
        /// </summary>
        protected void NewFolder(Action<string> prepare)
        {
            Folder = Path.Combine(Path.GetTempPath(), "elritor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            prepare?.Invoke(Folder);
        }

        /// <summary>
        /// Starts the program itself in the working folder, as the README does, once no main
        /// window of an earlier test shows, so that the one found later is its own.
        /// </summary>
        protected Process Launch()
        {
            PumpUntil(() => Run("xdotool", "search --name \"^ElriTor - Drilling line$\"") == "");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "ElriTor.exe") + "\"");
            info.WorkingDirectory = Folder;
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            return Process.Start(info);
        }

        /// <summary>
        /// Waits for the shipped project's main window and prints its geometry, as xdotool does.
        /// </summary>
        protected static string MainWindow(string command = "")
        {
            return Run("timeout", "20 xdotool search --sync --name \"^ElriTor - Drilling line$\" " + command);
        }

        public void Dispose()
        {
            Start?.formMain?.Dispose();
            Start?.Dispose();
            Directory.SetCurrentDirectory(Home);
            if (Folder != null)
            {
                // Mono's IOMAP does not reach names that hold a backslash, as the screenshots' do.
                Run("rm", "-rf " + Folder);
            }
            Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        }

        protected static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs action; each modal dialog it opens is handed to onDialog and then closed. Returns
        /// the texts of the message boxes among them.
        /// </summary>
        protected static List<string> WithDialogs(Action action, Action<Form> onDialog = null)
        {
            List<string> texts = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                timer.Interval = 100;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList())
                    {
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            texts.Add((string)text.GetValue(form));
                        }
                        onDialog?.Invoke(form);
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        protected static string Run(string tool, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(tool, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        protected static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        protected static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        protected List<Button> ZoneButtons()
        {
            return Get<Panel>(Main, "m_pHwZoneButtons").Controls.OfType<Button>().OrderBy(b => b.Left).ToList();
        }

        protected string[] Writes()
        {
            return Output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).Where(l => l.Contains(" write: ")).ToArray();
        }

        protected static object PlcValue(string path)
        {
            return ((PlcStandIn)Controller.plcMainAds ?? Controller.plcMainOpc).Read(path);
        }
    }
}
