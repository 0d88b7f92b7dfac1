/*
 * Shows alarm entries in a list box, newest first, each as its time in general date/time format,
 * three spaces and its text, below a back button docked at the top. The list is rebuilt whenever
 * Alarms is set and whenever AlarmServer raises Changed. Alarms must be set before Changed first
 * fires, since the rebuild reads alarms.Count.
 */
using Selmo.Core;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ElriTor
{
    /// <summary>
    /// A list of alarm entries with their times, newest first, and a back button.
    /// </summary>
    public class AlarmList : UserControl
    {
        private readonly ListBox m_lbAlarms = new ListBox();

        public Button m_pbBack = new Button();

        private List<AlarmEntry> alarms;

        public AlarmList()
        {
            m_lbAlarms.Dock = DockStyle.Fill;
            m_lbAlarms.Font = new System.Drawing.Font("Segoe UI", 12F);
            m_pbBack.Dock = DockStyle.Top;
            m_pbBack.Height = 45;
            m_pbBack.Text = "Back";
            m_pbBack.Image = Properties.Resources.back_40;
            m_pbBack.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Adding the filled list before the top-docked button lets the button dock first, so
            // the list fills the space below it.
            Controls.Add(m_lbAlarms);
            Controls.Add(m_pbBack);
            AlarmServer.Changed += AlarmServer_Changed;
        }

        /// <summary>
        /// The entries the list shows: AlarmServer's current alarms or its history.
        /// </summary>
        public List<AlarmEntry> Alarms
        {
            get { return alarms; }
            set
            {
                alarms = value;
                AlarmServer_Changed(null, EventArgs.Empty);
            }
        }

        private void AlarmServer_Changed(object sender, EventArgs e)
        {
            m_lbAlarms.Items.Clear();
            // Walking from the end puts the last-added entry on top: entries A, B, C show as C, B,
            // A.
            for (int i = alarms.Count - 1; i >= 0; i--)
            {
                m_lbAlarms.Items.Add(alarms[i].Time.ToString("G") + "   " + alarms[i].Text);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Changed is static, so without this the disposed control stays referenced and keeps
            // rebuilding its list box.
            AlarmServer.Changed -= AlarmServer_Changed;
            base.Dispose(disposing);
        }
    }
}
