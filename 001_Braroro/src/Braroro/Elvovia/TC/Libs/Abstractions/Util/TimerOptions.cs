using System;

namespace Braroro.Elvovia.TC.Libs.Abstractions.Util
{
    /// <summary>
    /// A periodic timer's settings.
    /// </summary>
    public class TimerOptions
    {
        /// <summary>
        /// The time between two ticks, e.g. "00:01:00".
        /// </summary>
        public TimeSpan Interval { get; set; }
    }
}
