// A caller's use of the OAuth2 REST library:
//   dotnet run --project 002_BraroroElvoviaTCLibsRestOAuth2/example -- TOKEN_URL RESOURCE_URL CLIENT_ID CLIENT_SECRET
using System;
using System.Collections.Generic;
using System.Net.Http;
using Braroro.Elvovia.TC.Libs.Rest.OAuth2.Rest;

var request = new OAuthRestFactory().CreateRequest();
try
{
    await request.GetTokenAsync(args[0], new Dictionary<string, string>
    {
        ["grant_type"] = "client_credentials",
        ["client_id"] = args[2],
        ["client_secret"] = args[3]
    });
    Console.WriteLine(await request.SendAsync(HttpMethod.Get, args[1]));
}
catch (HttpRequestException ex)
{
    Console.WriteLine($"Error {(int?)ex.StatusCode}: {ex.Message}");
    return 1;
}

return 0;
