// Stand-in for Selmo.Core's message boxes.
using System.Drawing;
using System.Windows.Forms;

namespace Selmo.Core.Dialogs
{
    public class MessageBoxInfo : Form
    {
        private readonly Label m_lblMessage = new Label();

        public MessageBoxInfo()
        {
            Text = "Information";
            Size = new Size(480, 200);
            StartPosition = FormStartPosition.CenterScreen;
            m_lblMessage.Dock = DockStyle.Fill;
            m_lblMessage.TextAlign = ContentAlignment.MiddleCenter;

            Controls.Add(m_lblMessage);
            AddOkButton(this);
        }

        /// <summary>
        /// Docks an OK button at the foot of the dialog, which Enter presses too.
        /// </summary>
        internal static void AddOkButton(Form dialog)
        {
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            dialog.AcceptButton = ok;
            dialog.Controls.Add(ok);
        }

        public string Message
        {
            get { return m_lblMessage.Text; }
            set { m_lblMessage.Text = value; }
        }
    }

    public static class MessageBoxError
    {
        public static void Show(string text)
        {
            MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
