// Stand-in for the PLC (a device): an in-memory table of the controller's variables by path.
// Each write prints one line with the path and the new value, so a run shows what the panel
// wrote. A line "path=value" on standard input sets a variable as the PLC program would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Selmo.Core
{
    public class PlcStandIn
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private readonly string name;

        /// <summary>
        /// Raised with the path and the new value when a variable changes.
        /// </summary>
        public event Action<string, object> VariableChanged;

        public PlcStandIn(string name)
        {
            this.name = name;
            new Thread(ReadConsole) { IsBackground = true }.Start();
        }

        /// <summary>
        /// The value of a variable; null for one that was never written.
        /// </summary>
        public object Read(string path)
        {
            values.TryGetValue(path, out object value);
            return value;
        }

        public void Write(string path, object value)
        {
            object old = Read(path);
            values[path] = value;
            Console.WriteLine(name + " write: " + path + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
            if (!Equals(old, value))
            {
                VariableChanged?.Invoke(path, value);
            }
        }

        public void Close()
        {
            Console.WriteLine(name + " connection closed");
        }

        private void ReadConsole()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                int split = line.IndexOf('=');
                if (split <= 0)
                {
                    continue;
                }
                string path = line.Substring(0, split).Trim();
                string text = line.Substring(split + 1).Trim();
                object value = text;
                if (bool.TryParse(text, out bool flag))
                {
                    value = flag;
                }
                else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    value = number;
                }
                // Changes reach the items on the thread that created the controller, as the forms need.
                if (context != null)
                {
                    context.Post(_ => Write(path, value), null);
                }
                else
                {
                    Write(path, value);
                }
            }
        }
    }
}
