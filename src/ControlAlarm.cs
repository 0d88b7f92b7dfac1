using System.Windows.Forms;

namespace ElriTor
{
    /// <summary>
    /// The current alarms, with a way to the alarm history and back to the zone pages.
    /// </summary>
    public partial class ControlAlarm : UserControl
    {
        public ControlAlarm()
        {
            InitializeComponent();
            m_alarmList.Alarms = Selmo.Core.AlarmServer.CurrentAlarms;
        }

        private void m_btHistory_Click(object sender, System.EventArgs e)
        {
            Program.FormMain.AlarmHistoryBringToFront();
        }

        private void m_pbBack_Click(object sender, System.EventArgs e)
        {
            Program.FormMain.HwZonesBringToFront();
        }
    }
}
