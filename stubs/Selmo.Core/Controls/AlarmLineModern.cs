// Stand-in for Selmo.Core's alarm line: shows the newest current alarm, empty when there is none.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmo.Core.Controls
{
    public class AlarmLineModern : Label
    {
        public AlarmLineModern()
        {
            ForeColor = Color.DarkRed;
            TextAlign = ContentAlignment.MiddleLeft;
            AlarmServer.Changed += AlarmServer_Changed;
            AlarmServer_Changed(null, EventArgs.Empty);
        }

        private void AlarmServer_Changed(object sender, EventArgs e)
        {
            int count = AlarmServer.CurrentAlarms.Count;
            Text = count == 0 ? "" : AlarmServer.CurrentAlarms[count - 1].Text;
        }

        protected override void Dispose(bool disposing)
        {
            AlarmServer.Changed -= AlarmServer_Changed;
            base.Dispose(disposing);
        }
    }
}
