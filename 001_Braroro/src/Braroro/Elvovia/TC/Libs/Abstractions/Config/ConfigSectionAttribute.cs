using System;

namespace Braroro.Elvovia.TC.Libs.Abstractions.Config
{
    /// <summary>
    /// Names the settings section a config class is bound from.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ConfigSectionAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigSectionAttribute"/> class.
        /// </summary>
        public ConfigSectionAttribute(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// The section's key, e.g. "AssetDiscovery".
        /// </summary>
        public string Name { get; }
    }
}
