using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Braroro.Elvovia.TC.Libs.Rest.OAuth2
{
    /// <summary>
    /// A REST request that carries an OAuth2 token. A reply that is not a success raises an
    /// <see cref="HttpRequestException"/> that carries its status code.
    /// </summary>
    public interface IOAuthRest
    {
        /// <summary>
        /// Gets a token by posting the form to the token endpoint (an OAuth2, Keycloak or GIS token
        /// reply) and keeps it until it expires.
        /// </summary>
        Task GetTokenAsync(string tokenUrl, IDictionary<string, string> form);

        /// <summary>
        /// Sends a request to the URL with the token as a Bearer authorization, getting a fresh
        /// token first when the kept one has expired, and returns the response body.
        /// </summary>
        Task<string> SendAsync(HttpMethod method, string url, string body = null);
    }
}
