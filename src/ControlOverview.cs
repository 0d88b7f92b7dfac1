using System.Windows.Forms;

namespace ElriTor
{
    /// <summary>
    /// Overview page of the plant. FormMain creates it; nothing shows it yet.
    /// </summary>
    public partial class ControlOverview : UserControl
    {
        public ControlOverview()
        {
            InitializeComponent();
        }
    }
}
