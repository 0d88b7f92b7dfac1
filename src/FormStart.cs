using Selmo.Core;
using System;
using System.IO;
using System.Windows.Forms;

namespace ElriTor
{
    /// <summary>
    /// The first form of the run: it owns the message loop, shows the loading status, connects to
    /// the PLC and opens FormMain.
    /// </summary>
    public partial class FormStart : Form
    {
        public FormMain formMain;

        /// <summary>
        /// The panel's project file, which the build copies beside the program.
        /// </summary>
        public string ProjectFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ElriTorProject.xml");

        public FormStart()
        {
            InitializeComponent();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            m_lblStatus.Refresh();

            SelmoCreatorProjectHandler.LoadProject(ProjectFile);
            SelmoCreatorPlant plant = SelmoCreatorProjectHandler.LoadedProject.SelmoCreatorPlants[0];
            switch (SelmoCreatorProjectHandler.LoadedProject.GenerationSettings.TargetSystem.CommunicationType)
            {
                case SelmoCreatorTargetSystemCommunication.ADS:
                    Controller.plcMainAds = new AdsController();
                    Variables.Init(Controller.plcMainAds, plant);
                    break;
                case SelmoCreatorTargetSystemCommunication.OPC_UA:
                    Controller.plcMainOpc = new OpcController();
                    Variables.Init(Controller.plcMainOpc, plant);
                    break;
            }

            formMain = new FormMain();
            formMain.Show();
            Hide();
        }

        /// <summary>
        /// Closes the PLC connections and the main form. Disposing the main form skips its closing
        /// warning, so Application.Exit can end the run.
        /// </summary>
        public void CloseAllServersAndForm()
        {
            Controller.plcMainAds?.Close();
            Controller.plcMainOpc?.Close();
            formMain.Dispose();
        }
    }
}
