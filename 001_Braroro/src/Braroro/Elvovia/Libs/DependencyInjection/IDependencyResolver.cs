using System;

namespace Braroro.Elvovia.Libs.DependencyInjection
{
    /// <summary>
    /// Creates registered types with some constructor arguments given by the caller.
    /// </summary>
    public interface IDependencyResolver
    {
        /// <summary>
        /// Creates the registered implementation of T, handing each given value to the
        /// constructor parameter of its type (or name); the other parameters come from the
        /// container.
        /// </summary>
        T Resolve<T>(params (Type Type, string Name, object Value)[] arguments);
    }
}
