using System;

namespace Braroro.Elvovia.TC.Libs.Abstractions
{
    /// <summary>
    /// Makes the unique ids of new records.
    /// </summary>
    public static class UidGenerator
    {
        /// <summary>
        /// A new unique id.
        /// </summary>
        public static string New => Guid.NewGuid().ToString();
    }
}
