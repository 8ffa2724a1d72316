/*
 * Starts the token server in process before each test through IAsyncLifetime and drives the
 * library against all three of its token endpoints. The server runs on a free loopback port with
 * five-second token lifetimes. TokenUsed posts to /resource, which echoes back the bearer token it
 * received. Comparing echoes therefore shows whether the library reused its kept token or fetched
 * a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Braroro.Elvovia.TC.Libs.Rest.OAuth2;
using Braroro.Elvovia.TC.Libs.Rest.OAuth2.Rest;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Rest.OAuth2.Tests
{
    /// <summary>
    /// The library against the token-server stand-in, whose tokens live five seconds.
    /// </summary>
    public sealed class OAuthRestTests : IAsyncLifetime
    {
        private WebApplication server;

        /// <summary>
        /// Port 0 lets the OS choose a port, and Urls shows the bound port only after StartAsync
        /// has run.
        /// </summary>
        private string Url => this.server.Urls.First();

        public async Task InitializeAsync()
        {
            this.server = OAuthServer.Program.Build(new[]
            {
                "--urls=http://127.0.0.1:0", "--ClientId=client", "--ClientSecret=secret", "--TokenLifetimeSeconds=5"
            });
            await this.server.StartAsync();
        }

        public async Task DisposeAsync()
        {
            await this.server.DisposeAsync();
        }

        private async Task<IOAuthRest> Request(string service, string secret = "secret")
        {
            var request = new OAuthRestFactory().CreateRequest();
            await request.GetTokenAsync($"{this.Url}/{service}/token", new Dictionary<string, string> { ["client_id"] = "client", ["client_secret"] = secret });
            return request;
        }

        private async Task<string> TokenUsed(IOAuthRest request)
        {
            return (string)JObject.Parse(await request.SendAsync(HttpMethod.Post, $"{this.Url}/resource", "{}"))["token"];
        }

        [Theory]
        [InlineData("oauth2")]
        [InlineData("keycloak")]
        [InlineData("gis")]
        public async Task Request_CarriesTheToken_AndFetchesANewOneOnceItExpired(string service)
        {
            var request = await this.Request(service);
            var first = await this.TokenUsed(request);
            Assert.Equal(first, await this.TokenUsed(request));

            // 5.2 seconds passes the five-second lifetime, so the next SendAsync finds the kept
            // expiry passed and fetches a new token first.
            await Task.Delay(TimeSpan.FromSeconds(5.2));
            Assert.NotEqual(first, await this.TokenUsed(request));
        }

        [Fact]
        public async Task RefusedReply_RaisesWithItsStatusCode()
        {
            // The wrong secret makes the token endpoint answer 401, and the exception comes out of
            // GetTokenAsync itself.
            var refused = await Assert.ThrowsAsync<HttpRequestException>(() => this.Request("gis", "wrong"));
            Assert.Equal(HttpStatusCode.Unauthorized, refused.StatusCode);
        }
    }
}
