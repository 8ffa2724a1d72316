/*
 * Holds a token response deserialized by Newtonsoft.Json; it has the same fields as AccessToken,
 * except that the refresh lifetime comes from refresh_expires_in.
 */
using Newtonsoft.Json;
namespace Braroro.Elvovia.TC.Libs.Rest.OAuth2
{
    internal class KeyCloakToken
    {
        [JsonProperty(PropertyName = "token_type")]
        internal string TokenType { get; set; }

        [JsonProperty(PropertyName = "access_token")]
        internal string Token { get; set; }

        [JsonProperty(PropertyName = "expires_in")]
        internal int ExpiresIn { get; set; }

        [JsonProperty(PropertyName = "refresh_token")]
        internal string RefreshToken { get; set; }

        /// <summary>
        /// A response that sends refresh_token_expires_in instead leaves this at 0.
        /// </summary>
        [JsonProperty(PropertyName = "refresh_expires_in")]
        internal int RefreshTokenExpiresIn { get; set; }

    }
}
