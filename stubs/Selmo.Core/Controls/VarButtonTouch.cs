// Stand-in for Selmo.Core's touch button that drives a controller variable.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Selmo.Core
{
    public enum VarButtonMode
    {
        /// <summary>
        /// The variable is true while the button is pressed and false again on release.
        /// </summary>
        PushButton = 3
    }
}

namespace Selmo.Core.Controls
{
    public class VarButtonTouch : Button
    {
        private ItemVariable variable;
        private ItemVariable variableDisable;
        private ItemVariable variableWatch;

        public Color BackColorOn { get; set; }

        public Color BackColorOff { get; set; }

        public Image ImageOn { get; set; }

        public Image ImageOff { get; set; }

        public VarButtonMode Mode { get; set; }

        /// <summary>
        /// Disables the button while VariableDisable is false instead of while it is true.
        /// </summary>
        public bool DisableInverted { get; set; }

        public bool VariableWatchInverted { get; set; }

        public ItemVariable Variable2 { get; set; }

        /// <summary>
        /// The variable the button writes.
        /// </summary>
        public ItemVariable Variable
        {
            get { return variable; }
            set { Watch(ref variable, value); }
        }

        /// <summary>
        /// The button is disabled while this variable is true.
        /// </summary>
        public ItemVariable VariableDisable
        {
            get { return variableDisable; }
            set { Watch(ref variableDisable, value); }
        }

        /// <summary>
        /// The variable whose state the button shows; Variable when null.
        /// </summary>
        public ItemVariable VariableWatch
        {
            get { return variableWatch; }
            set { Watch(ref variableWatch, value); }
        }

        private void Watch(ref ItemVariable field, ItemVariable item)
        {
            if (field != null)
            {
                field.ValueChanged -= Item_ValueChanged;
            }
            field = item;
            if (field != null)
            {
                field.ValueChanged += Item_ValueChanged;
            }
            ShowState();
        }

        private void Item_ValueChanged(object sender, ItemValueChangedEventArgs e)
        {
            ShowState();
        }

        private static bool IsOn(ItemVariable item)
        {
            return item != null && Convert.ToBoolean(item.Value ?? false);
        }

        private void ShowState()
        {
            if (variableDisable != null)
            {
                Enabled = IsOn(variableDisable) == DisableInverted;
            }
            bool on = IsOn(variableWatch ?? variable) != VariableWatchInverted;
            BackColor = on ? BackColorOn : BackColorOff;
            Image image = on ? ImageOn : ImageOff;
            if (image != null)
            {
                Image = image;
            }
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            if (Mode == VarButtonMode.PushButton && variable != null && mevent.Button == MouseButtons.Left)
            {
                variable.Value = true;
            }
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            if (Mode == VarButtonMode.PushButton && variable != null && mevent.Button == MouseButtons.Left)
            {
                variable.Value = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Variable = null;
                VariableDisable = null;
                VariableWatch = null;
            }
            base.Dispose(disposing);
        }
    }
}
