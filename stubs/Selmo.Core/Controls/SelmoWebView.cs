// Stand-in for Selmo.Core's web view: no browser is rebuilt here, the page only says what it is.
using System.Drawing;
using System.Windows.Forms;

namespace Selmo.Core.Controls
{
    public class SelmoWebView : Label
    {
        public SelmoWebView()
        {
            BackColor = Color.White;
            TextAlign = ContentAlignment.MiddleCenter;
            Text = "Web view (stand-in: no browser in this build)";
        }
    }
}
