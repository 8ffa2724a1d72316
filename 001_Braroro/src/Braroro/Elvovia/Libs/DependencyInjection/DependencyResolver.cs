using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace Braroro.Elvovia.Libs.DependencyInjection
{
    /// <summary>
    /// The resolver the chassis registers: reads the container's registrations.
    /// </summary>
    public sealed class DependencyResolver : IDependencyResolver
    {
        private readonly IServiceProvider provider;
        private readonly IEnumerable<ServiceDescriptor> registrations;

        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyResolver"/> class.
        /// </summary>
        public DependencyResolver(IServiceProvider provider, IEnumerable<ServiceDescriptor> registrations)
        {
            this.provider = provider;
            this.registrations = registrations;
        }

        /// <inheritdoc />
        public T Resolve<T>(params (Type Type, string Name, object Value)[] arguments)
        {
            // The last registration wins, as it does for the container itself.
            var implementation = this.registrations.Last(r => r.ServiceType == typeof(T)).ImplementationType;
            var constructor = implementation.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var values = constructor.GetParameters()
                .Select(p => arguments.FirstOrDefault(a => a.Type == p.ParameterType || a.Name == p.Name).Value
                    ?? this.provider.GetRequiredService(p.ParameterType))
                .ToArray();
            return (T)constructor.Invoke(values);
        }
    }
}
