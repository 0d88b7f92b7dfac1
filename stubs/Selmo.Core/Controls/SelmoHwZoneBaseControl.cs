// Stand-in for Selmo.Core's hardware zone page: a row for each sequence of the zone, with its name.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmo.Core.Controls
{
    public class SelmoHwZoneBaseControl : UserControl
    {
        /// <summary>
        /// Raised with each sequence's name as its row is built.
        /// </summary>
        public event Action<string> ProgressText;

        public void Init(SelmoCreatorHwZone zone, AdsController controller)
        {
            Build(zone);
        }

        public void Init(SelmoCreatorHwZone zone, OpcController controller)
        {
            Build(zone);
        }

        private void Build(SelmoCreatorHwZone zone)
        {
            Controls.Clear();
            foreach (SelmoCreatorSequence sequence in zone.Sequences)
            {
                ProgressText?.Invoke(sequence.Name);
                Label row = new Label();
                row.Text = sequence.Name;
                row.Dock = DockStyle.Top;
                row.Height = 40;
                row.BorderStyle = BorderStyle.FixedSingle;
                row.TextAlign = ContentAlignment.MiddleLeft;
                Controls.Add(row);
                // Moving each new top-docked row to the front docks it last, below the rows before.
                row.BringToFront();
            }
        }
    }
}
