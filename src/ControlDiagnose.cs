using System.Windows.Forms;

namespace ElriTor
{
    /// <summary>
    /// Diagnose page of the plant. FormMain creates it; nothing shows it yet.
    /// </summary>
    public partial class ControlDiagnose : UserControl
    {
        public ControlDiagnose()
        {
            InitializeComponent();
        }
    }
}
