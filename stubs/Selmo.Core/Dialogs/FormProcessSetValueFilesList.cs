// Stand-in for Selmo.Core's manager of process set value snapshots: files of the plant
// parameters' values on the PLC, kept in the folder ProcessSetValues beside the program.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Selmo.Core.Dialogs
{
    public class FormProcessSetValueFilesList : Form
    {
        public static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProcessSetValues");

        private readonly ListBox m_lbFiles = new ListBox();

        public FormProcessSetValueFilesList()
        {
            Text = "Process set value snapshots";
            Size = new System.Drawing.Size(520, 400);
            StartPosition = FormStartPosition.CenterScreen;
            m_lbFiles.Dock = DockStyle.Fill;

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.Height = 40;
            AddButton(buttons, "Save snapshot", Save);
            AddButton(buttons, "Restore selected", Restore);
            AddButton(buttons, "Delete selected", Delete);
            AddButton(buttons, "Close", Close);

            Controls.Add(m_lbFiles);
            Controls.Add(buttons);
            ListFiles();
        }

        private static void AddButton(Control parent, string text, Action action)
        {
            Button button = new Button();
            button.Text = text;
            button.AutoSize = true;
            button.Click += (sender, e) => action();
            parent.Controls.Add(button);
        }

        private static PlcStandIn Plc => (PlcStandIn)Controller.plcMainAds ?? Controller.plcMainOpc;

        private static SelmoCreatorPlant Plant => SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0];

        private void ListFiles()
        {
            m_lbFiles.Items.Clear();
            if (Directory.Exists(Folder))
            {
                m_lbFiles.Items.AddRange(Directory.GetFiles(Folder, "*.txt").Select(Path.GetFileName).OrderBy(name => name).ToArray());
            }
        }

        /// <summary>
        /// Writes a line "path=value" for each parameter with its value on the PLC.
        /// </summary>
        private void Save()
        {
            Directory.CreateDirectory(Folder);
            string[] lines = Plant.Parameters
                .Select(parameter => parameter.Path + "=" + Convert.ToString(Plc.Read(parameter.Path) ?? parameter.Default, CultureInfo.InvariantCulture))
                .ToArray();
            File.WriteAllLines(Path.Combine(Folder, "Snapshot_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-fff") + ".txt"), lines);
            ListFiles();
        }

        private string SelectedFile()
        {
            if (m_lbFiles.SelectedItem == null)
            {
                MessageBox.Show("Please select a snapshot first.", Text);
                return null;
            }
            return Path.Combine(Folder, (string)m_lbFiles.SelectedItem);
        }

        /// <summary>
        /// Writes the values of the selected snapshot back to the PLC, for the parameters the
        /// project still has.
        /// </summary>
        private void Restore()
        {
            string file = SelectedFile();
            if (file == null)
            {
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                int split = line.IndexOf('=');
                SelmoCreatorParameter parameter = Plant.Parameters.FirstOrDefault(p => p.Path == line.Substring(0, Math.Max(split, 0)));
                if (parameter != null)
                {
                    Plc.Write(parameter.Path, parameter.Parse(line.Substring(split + 1)));
                }
            }
        }

        private void Delete()
        {
            string file = SelectedFile();
            if (file != null)
            {
                File.Delete(file);
                ListFiles();
            }
        }
    }
}
