// Stand-in for the OMNIA status map server, which can't be had here: serves the assets of a JSON
// file (an array of assets, see assets.json beside this file). The chassis registers it as
// IStatusMap, with the file that the setting StatusMap:AssetsFile names.
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Braroro.Elvovia.TC.Libs.DataModels;

namespace Braroro.Elvovia.TC.Libs.StatusMap
{
    /// <summary>
    /// An <see cref="IStatusMap"/> over the assets of a JSON file.
    /// </summary>
    public sealed class FileStatusMap : IStatusMap, IStatusMapAssets
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new JsonStringEnumConverter() }
        };

        private readonly string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileStatusMap"/> class.
        /// </summary>
        public FileStatusMap(string path)
        {
            this.path = path;
        }

        /// <inheritdoc />
        public IStatusMapAssets Asset => this;

        /// <inheritdoc />
        public Asset[] GetAll(AssetType type)
        {
            return JsonSerializer.Deserialize<Asset[]>(File.ReadAllText(this.path), Options)
                .Where(asset => asset.Type == type)
                .ToArray();
        }
    }
}
