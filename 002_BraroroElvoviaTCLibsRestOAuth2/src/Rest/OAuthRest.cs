/*
 * Holds one bearer token per instance. GetTokenAsync posts the form, tells the reply's shape apart
 * and stores the token with an absolute expiry. SendAsync reuses that token until the expiry, then
 * repeats the token request with the saved URL and form before sending. Both paths go through
 * Send, which returns the body or throws HttpRequestException with the status code. The HttpClient
 * is static, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Libs.Rest.OAuth2.Implementation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Braroro.Elvovia.TC.Libs.Rest.OAuth2.Rest
{
    /// <summary>
    /// An OAuth2 REST request; its state is the token, when it expires, and where it came from.
    /// </summary>
    public class OAuthRest : IOAuthRest
    {
        private static readonly HttpClient Http = new HttpClient();

        private string tokenUrl;
        private IDictionary<string, string> tokenForm;
        private string token;
        /// <summary>
        /// Starts at DateTimeOffset's default, so the token counts as expired until Keep first
        /// runs.
        /// </summary>
        private DateTimeOffset expires;

        /// <inheritdoc />
        public async Task GetTokenAsync(string tokenUrl, IDictionary<string, string> form)
        {
            this.tokenUrl = tokenUrl;
            this.tokenForm = form;
            var reply = JObject.Parse(await Send(new HttpRequestMessage(HttpMethod.Post, tokenUrl) { Content = new FormUrlEncodedContent(form) }));
            // The Keycloak test must come first, because a Keycloak reply also holds access_token;
            // refresh_expires_in tells them apart. A reply carrying refresh_token_expires_in
            // instead falls to the next branch.
            if (reply.ContainsKey("access_token") && reply.ContainsKey("refresh_expires_in"))
            {
                var keyCloakToken = reply.ToObject<KeyCloakToken>();
                // ExpiresIn counts seconds from now: a value of 5 received at 12:00:00 gives an
                // expiry of 12:00:05.
                this.Keep(keyCloakToken.Token, DateTimeOffset.UtcNow.AddSeconds(keyCloakToken.ExpiresIn));
            }
            else if (reply.ContainsKey("access_token"))
            {
                var accessToken = reply.ToObject<AccessToken>();
                this.Keep(accessToken.Token, DateTimeOffset.UtcNow.AddSeconds(accessToken.ExpiresIn));
            }
            else if (reply.ContainsKey("token"))
            {
                // A GIS token's expiry is an absolute Unix time in milliseconds.
                var gisToken = reply.ToObject<GisToken>();
                this.Keep(gisToken.Token, DateTimeOffset.FromUnixTimeMilliseconds(gisToken.Expires));
            }
            else
            {
                throw new JsonException($"The reply of {tokenUrl} holds no token.");
            }
        }

        /// <inheritdoc />
        public async Task<string> SendAsync(HttpMethod method, string url, string body = null)
        {
            // Using >= means a token reaching its expiry at this exact instant is already renewed.
            if (DateTimeOffset.UtcNow >= this.expires)
            {
                await this.GetTokenAsync(this.tokenUrl, this.tokenForm);
            }

            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", this.token);
            // A null body sends no content; any other body goes as UTF-8 JSON.
            if (body != null)
            {
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            }

            return await Send(request);
        }

        private static async Task<string> Send(HttpRequestMessage request)
        {
            using var response = await Http.SendAsync(request);
            var content = await response.Content.ReadAsStringAsync();
            if (!response.IsSuccessStatusCode)
            {
                // The status code is passed into the exception, so callers can read it from
                // HttpRequestException.StatusCode.
                throw new HttpRequestException($"{request.Method} {request.RequestUri} answered {(int)response.StatusCode} {response.StatusCode}: {content}", null, response.StatusCode);
            }

            return content;
        }

        private void Keep(string token, DateTimeOffset expires)
        {
            this.token = token;
            this.expires = expires;
        }
    }
}
