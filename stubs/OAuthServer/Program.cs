// Stand-in for the OAuth2, Keycloak and GIS token services and a protected resource, on loopback.
// Each token endpoint takes a form with client_id and client_secret (the settings' ClientId and
// ClientSecret), refuses a wrong secret with 401, and issues a random token that lives
// TokenLifetimeSeconds. /resource answers 401 without a live token it issued, else echoes the request.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace OAuthServer
{
    /// <summary>
    /// The token services and the protected resource.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// The server, not yet started; settings come from appsettings.json and the arguments.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var settings = app.Configuration;
            var lifetime = TimeSpan.FromSeconds(settings.GetValue("TokenLifetimeSeconds", 60));
            var issued = new ConcurrentDictionary<string, DateTimeOffset>();

            // Checks the client's secret, then issues a token and hands it with its expiry to the reply.
            Func<HttpRequest, Func<string, DateTimeOffset, object>, Task<IResult>> issue = async (request, reply) =>
            {
                var form = await request.ReadFormAsync();
                if (form["client_id"] != settings["ClientId"] || form["client_secret"] != settings["ClientSecret"])
                {
                    return Results.Json(new { error = "invalid_client" }, statusCode: 401);
                }

                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                var expires = DateTimeOffset.UtcNow.Add(lifetime);
                issued[token] = expires;
                return Results.Json(reply(token, expires));
            };

            // OAuth2 and Keycloak replies differ only in the name of the refresh token's lifetime.
            Func<string, Func<string, DateTimeOffset, object>> oauthReply = refreshLifetimeKey => (token, expires) => new Dictionary<string, object>
            {
                ["token_type"] = "Bearer",
                ["access_token"] = token,
                ["expires_in"] = (int)lifetime.TotalSeconds,
                ["refresh_token"] = Guid.NewGuid().ToString("N"),
                [refreshLifetimeKey] = (int)lifetime.TotalSeconds * 2
            };
            app.MapPost("/oauth2/token", (HttpRequest request) => issue(request, oauthReply("refresh_token_expires_in")));
            app.MapPost("/keycloak/token", (HttpRequest request) => issue(request, oauthReply("refresh_expires_in")));
            app.MapPost("/gis/token", (HttpRequest request) => issue(request, (token, expires) => new
            {
                token,
                expires = expires.ToUnixTimeMilliseconds(),
                ssl = false
            }));
            app.Map("/resource", async (HttpRequest request) =>
            {
                var authorization = request.Headers.Authorization.ToString();
                var token = authorization.StartsWith("Bearer ") ? authorization.Substring(7) : string.Empty;
                if (!issued.TryGetValue(token, out var expires) || expires <= DateTimeOffset.UtcNow)
                {
                    return Results.Json(new { error = "invalid_token" }, statusCode: 401);
                }

                var body = await new StreamReader(request.Body).ReadToEndAsync();
                return Results.Json(new { method = request.Method, path = request.Path.Value, token, body });
            });
            return app;
        }
    }
}
