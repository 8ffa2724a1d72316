namespace Braroro.Elvovia.TC.Libs.DataModels
{
    /// <summary>
    /// One key and value of an asset.
    /// </summary>
    public class AssetParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AssetParameter"/> class.
        /// </summary>
        public AssetParameter(string key, object value)
        {
            this.Key = key;
            this.Value = value;
        }

        /// <summary>
        /// The key, e.g. "IP_ADDRESS".
        /// </summary>
        public string Key { get; }

        /// <summary>
        /// The value.
        /// </summary>
        public object Value { get; }
    }
}
