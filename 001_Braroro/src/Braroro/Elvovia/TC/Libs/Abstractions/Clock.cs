using System;

namespace Braroro.Elvovia.TC.Libs.Abstractions
{
    /// <summary>
    /// The time that records are stamped with.
    /// </summary>
    public static class Clock
    {
        /// <summary>
        /// The current local time.
        /// </summary>
        public static DateTime Now => DateTime.Now;
    }
}
