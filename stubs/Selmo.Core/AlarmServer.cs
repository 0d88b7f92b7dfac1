// Stand-in for Selmo.Core's alarm server: the panel's current alarms and its history.
using System;
using System.Collections.Generic;

namespace Selmo.Core
{
    public class AlarmEntry
    {
        public AlarmEntry(string text)
        {
            Time = DateTime.Now;
            Text = text;
        }

        public DateTime Time { get; }

        public string Text { get; }
    }

    public static class AlarmServer
    {
        public static readonly List<AlarmEntry> CurrentAlarms = new List<AlarmEntry>();

        public static readonly List<AlarmEntry> History = new List<AlarmEntry>();

        /// <summary>
        /// Raised after an alarm or a history entry was added.
        /// </summary>
        public static event EventHandler Changed;

        /// <summary>
        /// Raises a current alarm and records it in the history.
        /// </summary>
        public static void AddAlarm(string text)
        {
            AlarmEntry alarm = new AlarmEntry(text);
            CurrentAlarms.Add(alarm);
            History.Add(alarm);
            Changed?.Invoke(null, EventArgs.Empty);
        }

        public static void AddInformationToHistory(string text)
        {
            History.Add(new AlarmEntry(text));
            Changed?.Invoke(null, EventArgs.Empty);
        }
    }
}
