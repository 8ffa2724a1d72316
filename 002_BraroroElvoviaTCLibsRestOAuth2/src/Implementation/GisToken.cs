/*
 * Receives a token response with token, expires and ssl fields from Newtonsoft.Json, keeping
 * expires as a long.
 */
using Newtonsoft.Json;
namespace Braroro.Elvovia.TC.Libs.Rest.OAuth2.Implementation
{
    internal class GisToken
    {
        [JsonProperty(PropertyName = "token")]
        public string Token { get; set; }

        [JsonProperty(PropertyName = "expires")]
        public long Expires { get; set; }

        [JsonProperty(PropertyName = "ssl")]
        public bool Ssl { get; set; }
    }
}
