// Stand-in for Selmo.Core's controller items: variables read and written through the PLC
// stand-in (stubs/PLC) or held by the panel itself.
using System;
using System.Globalization;

namespace Selmo.Core
{
    public class ItemValueChangedEventArgs : EventArgs
    {
        public ItemValueChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public abstract class ItemVariable
    {
        /// <summary>
        /// Raised when the value changes, not on a write of the same value.
        /// </summary>
        public event EventHandler<ItemValueChangedEventArgs> ValueChanged;

        public abstract object Value { get; set; }

        protected void OnValueChanged(object value)
        {
            ValueChanged?.Invoke(this, new ItemValueChangedEventArgs(value));
        }
    }

    /// <summary>
    /// A variable on the PLC by path. With a type, the value reads as that type, and a variable
    /// never written reads as the type's default, as a PLC variable starts.
    /// </summary>
    public abstract class ItemPlc : ItemVariable
    {
        private readonly PlcStandIn plc;
        private readonly string path;
        private readonly Type type;

        protected ItemPlc(PlcStandIn plc, string path, Type type)
        {
            this.plc = plc;
            this.path = path;
            this.type = type;
            plc.VariableChanged += (changedPath, value) =>
            {
                if (changedPath == path)
                {
                    OnValueChanged(Typed(value));
                }
            };
        }

        public override object Value
        {
            get { return Typed(plc.Read(path)); }
            set { plc.Write(path, value); }
        }

        private object Typed(object value)
        {
            if (type == null)
            {
                return value;
            }
            if (value == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }

    public class ItemAds : ItemPlc
    {
        public ItemAds(AdsController controller, string path, Type type) : base(controller, path, type)
        {
        }
    }

    public class ItemOpc : ItemPlc
    {
        public ItemOpc(OpcController controller, string path) : base(controller, path, null)
        {
        }
    }

    /// <summary>
    /// A variable the panel holds itself, by name. This stand-in keeps every value in memory;
    /// persistent is accepted for the callers and not stored anywhere.
    /// </summary>
    public class ItemIntern : ItemVariable
    {
        private object value;

        public ItemIntern(string name, object value, bool persistent)
        {
            this.value = value;
        }

        public override object Value
        {
            get { return value; }
            set
            {
                if (!Equals(this.value, value))
                {
                    this.value = value;
                    OnValueChanged(value);
                }
            }
        }
    }

    public class AdsController : PlcStandIn
    {
        public AdsController() : base("ADS")
        {
        }
    }

    public class OpcController : PlcStandIn
    {
        public OpcController() : base("OPC UA")
        {
        }
    }

    /// <summary>
    /// The panel's connections to the PLC; the start form creates the one its project uses.
    /// </summary>
    public static class Controller
    {
        public static AdsController plcMainAds;

        public static OpcController plcMainOpc;
    }
}
