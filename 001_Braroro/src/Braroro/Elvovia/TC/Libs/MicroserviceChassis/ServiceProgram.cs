using System.IO;
using System.Threading.Tasks;
using Braroro.Elvovia.Libs.DependencyInjection;
using Braroro.Elvovia.TC.Libs.Abstractions.Hosting;
using Braroro.Elvovia.TC.Libs.Abstractions.Logging;
using Braroro.Elvovia.TC.Libs.StatusMap;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Braroro.Elvovia.TC.Libs.MicroserviceChassis
{
    /// <summary>
    /// Hosts a service: its settings, registrations, hosted service and controllers.
    /// </summary>
    public static class ServiceProgram
    {
        /// <summary>
        /// Builds the web host from the arguments and appsettings.json, lets the factory register,
        /// and runs until stopped.
        /// </summary>
        public static async Task Main<T>(DependencyFactoryBase<T> factory, string[] args) where T : DependencyFactoryBase<T>, new()
        {
            var builder = WebApplication.CreateBuilder(args);
            var assetsFile = Path.Combine(builder.Environment.ContentRootPath, builder.Configuration["StatusMap:AssetsFile"]);
            builder.Services.AddSingleton<IStatusMap>(new FileStatusMap(assetsFile));
            builder.Services.AddSingleton<IDependencyResolver>(provider => new DependencyResolver(provider, builder.Services));
            factory.Initialize(builder.Services, builder.Configuration);

            var app = builder.Build();
            Logger.Use(app.Services.GetRequiredService<ILoggerFactory>());
            app.MapControllers();
            await app.RunAsync();
        }
    }
}
