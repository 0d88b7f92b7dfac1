// Stand-in for Selmo.Core's plant parameters pane: a row for each parameter with its value on
// the PLC, which the operator can change.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Selmo.Core
{
    public class SelmoGlobalSettingsControl : UserControl
    {
        public void Init(SelmoCreatorPlant plant, AdsController controller)
        {
            Build(plant, parameter => new ItemAds(controller, parameter.Path, parameter.Type));
        }

        public void Init(SelmoCreatorPlant plant, OpcController controller)
        {
            Build(plant, parameter => new ItemOpc(controller, parameter.Path));
        }

        private void Build(SelmoCreatorPlant plant, Func<SelmoCreatorParameter, ItemVariable> createItem)
        {
            Controls.Clear();
            foreach (SelmoCreatorParameter parameter in plant.Parameters)
            {
                ItemVariable item = createItem(parameter);
                TextBox box = new TextBox();
                box.Name = parameter.Path;
                box.Dock = DockStyle.Fill;
                box.Text = Convert.ToString(item.Value ?? parameter.Default, CultureInfo.InvariantCulture);
                item.ValueChanged += (sender, e) => box.Text = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                // A value the operator changed goes to the PLC on Enter or when the box is left.
                EventHandler write = (sender, e) =>
                {
                    if (box.Modified)
                    {
                        box.Modified = false;
                        item.Value = parameter.Parse(box.Text);
                    }
                };
                box.Leave += write;
                box.KeyDown += (sender, e) =>
                {
                    if (e.KeyCode == Keys.Enter)
                    {
                        write(sender, e);
                    }
                };

                Label name = new Label();
                name.Text = parameter.Name;
                name.Dock = DockStyle.Left;
                name.Width = 160;

                Panel row = new Panel();
                row.Dock = DockStyle.Top;
                row.Height = 30;
                row.Padding = new Padding(5, 3, 5, 3);
                row.Controls.Add(box);
                row.Controls.Add(name);
                Controls.Add(row);
                row.BringToFront();
            }
        }
    }
}
