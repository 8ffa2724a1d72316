using System.Reflection;
using Braroro.Elvovia.TC.Libs.Abstractions.Config;
using Braroro.Elvovia.TC.Libs.Hosting.AspNetCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace Braroro.Elvovia.TC.Libs.Abstractions.Hosting
{
    /// <summary>
    /// A service's registrations, made by its OnInitialize when the chassis starts it.
    /// </summary>
    /// <typeparam name="T">The service's own factory.</typeparam>
    public abstract class DependencyFactoryBase<T> where T : DependencyFactoryBase<T>, new()
    {
        private IServiceCollection services;
        private IConfiguration configuration;

        /// <summary>
        /// The service's one factory.
        /// </summary>
        public static T Instance { get; } = new T();

        /// <summary>
        /// Makes the service's registrations in the given container, bound to the given settings.
        /// </summary>
        public void Initialize(IServiceCollection services, IConfiguration configuration)
        {
            this.services = services;
            this.configuration = configuration;
            this.OnInitialize();
        }

        /// <summary>
        /// Makes the service's registrations.
        /// </summary>
        protected abstract void OnInitialize();

        /// <summary>
        /// Binds TImplementation from the section its [ConfigSection] names and registers it as
        /// TInterface.
        /// </summary>
        protected void RegisterConfig<TInterface, TImplementation>()
            where TInterface : class
            where TImplementation : class, TInterface, new()
        {
            var section = typeof(TImplementation).GetCustomAttribute<ConfigSectionAttribute>().Name;
            this.services.AddSingleton<TInterface>(this.configuration.GetSection(section).Get<TImplementation>() ?? new TImplementation());
        }

        /// <summary>
        /// Registers TImplementation, made anew for each user, as TInterface.
        /// </summary>
        protected void RegisterType<TInterface, TImplementation>()
            where TInterface : class
            where TImplementation : class, TInterface
        {
            this.services.AddTransient<TInterface, TImplementation>();
        }

        /// <summary>
        /// Registers one instance of TService that is both the hosted service and what the
        /// controllers are given.
        /// </summary>
        protected void RegisterService<TService>() where TService : class, IHostedService
        {
            this.services.AddSingleton<TService>();
            this.services.AddHostedService(provider => provider.GetRequiredService<TService>());
        }

        /// <summary>
        /// Serves the controller TController; its replies keep the models' property names.
        /// </summary>
        protected void RegisterHostController<TController>() where TController : HostedControllerBase
        {
            this.services.AddControllers()
                .AddApplicationPart(typeof(TController).Assembly)
                .AddJsonOptions(options => options.JsonSerializerOptions.PropertyNamingPolicy = null);
        }
    }
}
