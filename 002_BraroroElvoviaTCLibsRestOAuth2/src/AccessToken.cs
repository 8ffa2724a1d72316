/*
 * Holds an OAuth2 token response as Newtonsoft.Json deserializes it, with JsonProperty attributes
 * mapping each snake_case JSON field onto a property.
 */
using Newtonsoft.Json;

namespace Braroro.Elvovia.TC.Libs.Rest.OAuth2
{
    /// <summary>
    /// {
    ///  "token_type": "Bearer",
    ///  "access_token": "&lt;access token&gt;",
    ///  "expires_in": 21600,
    ///  "refresh_token": "&lt;refresh token&gt;",
    ///  "refresh_token_expires_in": 21600
    ///}
    /// </summary>
    internal class AccessToken
    {    

        [JsonProperty(PropertyName = "token_type")]
        internal string TokenType { get; set; }        

        [JsonProperty(PropertyName = "access_token")]
        internal string Token { get; set; }
        
        /// <summary>
        /// Under OAuth2, expires_in counts seconds, so the sample's 21600 is six hours.
        /// </summary>
        [JsonProperty(PropertyName = "expires_in")]
        internal int ExpiresIn { get; set; }

        [JsonProperty(PropertyName = "refresh_token")]
        internal string RefreshToken { get; set; }
        
        /// <summary>
        /// KeyCloakToken reads the same lifetime from refresh_expires_in instead.
        /// </summary>
        [JsonProperty(PropertyName = "refresh_token_expires_in")]
        internal int RefreshTokenExpiresIn { get; set; }

    }
}
