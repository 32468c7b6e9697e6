using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point
{
    /// <summary>
    /// Interface representing a point service, i.e. one able to bring back specific
    /// <see cref="IPointReader"/>, <see cref="IPointWriter"/> or <see cref="IPointSubscriber"/>.
    /// </summary>
    [ContractClass(typeof(IPointServiceContract))]
    [SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface")]
    public interface IPointService : IDisposable
    {
        /// <summary>
        /// Determines if the point service supports (can support) the given
        /// point type.
        /// </summary>
        /// <returns>
        /// true if the point service supports (can support) the point type,
        /// false otherwise.
        /// </returns>
        bool Supports([NotNull] Type pointType);
    }

    /// <summary>
    /// Provides implementation of (a contract for) the <see cref="IPointService"/> interface.
    /// </summary>
    [ContractClassFor(typeof(IPointService))]
    internal abstract class IPointServiceContract : IPointService
    {
        public abstract void Dispose();

        public bool Supports(Type pointType)
        {
            // Every implementation inherits this precondition, so Supports never receives a null
            // type.
            ContractUtils.RequiresNotNull(pointType, "pointType");

            // The return value is a placeholder that only satisfies the compiler, because contract
            // classes are never instantiated.
            return default(bool);
        }
    }
}
