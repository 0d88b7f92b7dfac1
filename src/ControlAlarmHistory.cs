using System.Windows.Forms;

namespace ElriTor
{
    /// <summary>
    /// The alarm history. FormMain wires its back button to the zone pages.
    /// </summary>
    public partial class ControlAlarmHistory : UserControl
    {
        public ControlAlarmHistory()
        {
            InitializeComponent();
            AlarmHistory.Alarms = Selmo.Core.AlarmServer.History;
        }
    }
}
