// Stand-in for Selmo.Core's dialog for an unhandled exception: its message and its stack trace.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmo.Core.Dialogs
{
    public class FormUnhandledException : Form
    {
        private readonly Label m_lblShort = new Label();
        private readonly TextBox m_tbLong = new TextBox();

        public FormUnhandledException()
        {
            Text = "Unhandled exception";
            Size = new Size(640, 400);
            StartPosition = FormStartPosition.CenterScreen;

            m_lblShort.Dock = DockStyle.Top;
            m_lblShort.Height = 50;
            m_lblShort.Font = new Font("Segoe UI", 11F, FontStyle.Bold);

            m_tbLong.Dock = DockStyle.Fill;
            m_tbLong.Multiline = true;
            m_tbLong.ReadOnly = true;
            m_tbLong.ScrollBars = ScrollBars.Both;

            Controls.Add(m_tbLong);
            Controls.Add(m_lblShort);
            MessageBoxInfo.AddOkButton(this);
        }

        public string ShortErrorMessage
        {
            get { return m_lblShort.Text; }
            set { m_lblShort.Text = value; }
        }

        public string LongErrorMessage
        {
            get { return m_tbLong.Text; }
            set { m_tbLong.Text = value; }
        }

        public Exception UnhandledException { get; set; }
    }
}
