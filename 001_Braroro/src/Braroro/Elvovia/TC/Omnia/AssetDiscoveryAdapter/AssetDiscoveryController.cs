/*
 * Exposes GET api/AssetDiscovery/discover, which checks the query, logs it and passes the range to
 * CoreService.DiscoverAssetsAsync, returning the resulting list with 200.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Braroro.Elvovia.TC.Libs.Abstractions.Logging;
using Braroro.Elvovia.TC.Libs.Hosting.AspNetCore;
using System.Net.NetworkInformation;

namespace Braroro.Elvovia.TC.Omnia.AssetDiscoveryAdapter
{
    public class AssetDiscoveryController : HostedControllerBase
    {
        private readonly CoreService _coreService;

        public AssetDiscoveryController(CoreService coreService)
        {
            _coreService = coreService ?? throw new ArgumentNullException(nameof(coreService));
        }

        [HttpGet]
        [Route("api/[controller]/discover")]
        public async Task<ActionResult<object>> DiscoverAssets(
            [FromQuery] string ipRangeFrom,
            [FromQuery] string ipRangeTo = null,
            [FromQuery] string subSystemId = null)
        {
            // Only the start address is required; leaving ipRangeTo empty makes CoreService scan
            // just that one address.
            if (string.IsNullOrEmpty(ipRangeFrom))
            {
                return BadRequest("IPRangeFrom is required.");
            }

            try
            {
                Logger.Info($"Starting Asset Discovery for IP Range: {ipRangeFrom} - {ipRangeTo ?? "N/A"}, SubSystemId: {subSystemId ?? "Any"}");
                var discoveredAssets = await _coreService.DiscoverAssetsAsync(ipRangeFrom, ipRangeTo, subSystemId);
                return Ok(discoveredAssets);
            }
            catch (Exception ex)
            {
                // Any failure in the scan, including an address that cannot be parsed while the
                // range is built, is logged with its exception and the caller receives only a
                // generic 500 message.
                Logger.Error(ex, "Error during asset discovery.");
                return StatusCode(500, "Internal Server Error");
            }
        }
    }
}
