using System;
using System.Diagnostics.Contracts;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Connectivity.Point.Internal;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
    /// <summary>
    /// A compositor for <see cref="IOperatePointService"/> constituent interfaces.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class combines a collection of <see cref="IOperatePointService"/>-derived interfaces,
    ///   and provides a composite view of them.
    /// </para>
    /// </remarks>
    /// <typeparam name="TInterface">
    /// The interface type to be composited.
    /// </typeparam>
    /// <seealso cref="IOperatePointService"/>
    /// <seealso cref="InterfaceCompositorBase{TInterface}"/>
    [CLSCompliant(true)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public abstract class OperatePointServiceCompositor<TInterface> : InterfaceCompositorBase<TInterface>, IOperatePointService
        where TInterface : IOperatePointService
    {
        #region TInterface-related methods

        /// <summary>
        /// Determines whether this instance supports the specified point.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the instance supports the point;
        ///   <see langword="false"/> if otherwise.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="point"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        public bool Supports([NotNull] object point)
        {
            if (point == null)
                throw new ArgumentNullException(nameof(point));
            bool result;
            bool inInvariantMethodOriginal = _inInvariantMethod;
            _inInvariantMethod = true;
            // A point counts as supported exactly when some constituent would be chosen for it, so
            // this always agrees with FindInterface.
            result = FindInterface(point) != null;
            _inInvariantMethod = inInvariantMethodOriginal;
            CheckInvariant();
            return result;
        }

        /// <summary>
        /// Returns the interface supporting the specified item value point.
        /// </summary>
        /// <param name="point">
        /// The item access point.
        /// </param>
        /// <returns>
        /// Item value point operation serviced interface if the point is supported;
        ///   <see langword="null" /> if otherwise.
        /// </returns>
        /// <remarks>
        /// <para>
        /// A serviced interface is located by calling its <see cref="IOperatePointService.Supports"/>
        ///   method for the specified path. The first interface, for which the method returns a <see langword="true"/>
        ///   value, is used to service the point.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="point"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        [CanBeNull]
        // ReSharper disable once FunctionComplexityOverflow
        public TInterface FindInterface([NotNull] object point)
        {
            if (point == null)
                throw new ArgumentNullException(nameof(point));
            TInterface result;
            bool inInvariantMethodOriginal = _inInvariantMethod;
            _inInvariantMethod = true;
            // Order matters: the first constituent, in Interfaces order, that reports support
            // wins, even if later ones also support the point. Returns default, which is null for
            // reference types, when none match or the collection is empty.
            result = Interfaces.FirstOrDefault(@interface => @interface.Supports(point));
            _inInvariantMethod = inInvariantMethodOriginal;
            CheckInvariant();
            return result;
        }

        /// <summary>
        /// Gets the interface supporting the specified item value point.
        /// </summary>
        /// <param name="point">
        /// The item access point.
        /// </param>
        /// <returns>
        /// Item value point operation serviced interface.
        /// </returns>
        /// <remarks>
        /// <para>
        /// A serviced interface is located by calling its <see cref="IOperatePointService.Supports"/>
        ///   method for the specified path. The first interface, for which the method returns a <see langword="true"/>
        ///   value, is used to service the point.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="point"/> is a <see langword="null"/> reference.</para>
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// <para>The compositor does not have a constituent interface to operate on the specified point.</para>
        /// </exception>
        [NotNull]
        public TInterface GetInterface([NotNull] object point)
        {
            if (point == null)
                throw new ArgumentNullException(nameof(point));
            TInterface result;
            bool inInvariantMethodOriginal = _inInvariantMethod;
            _inInvariantMethod = true;

            // Same search as FindInterface, but a miss throws instead of returning null; the
            // point's ToString output is put in the message.
            result = FindInterface(point) ??
                     throw new InvalidOperationException($"The compositor does not have a constituent interface to operate on point \"{point}\".");
            // If the throw above fires, this restore and the invariant check are skipped, so the
            // guard flag stays raised.
            _inInvariantMethod = inInvariantMethodOriginal;
            CheckInvariant();

            return result;
        }
        #endregion

        #region Contract-required boilerplate

        /// <summary>
        /// Invariant method required by Code Contracts.
        /// </summary>
        [ContractInvariantMethod]
        protected override void CheckInvariant()
        {
            // Base invariants run first and are not blocked by this class's guard flag.
            base.CheckInvariant();
            if (!_inInvariantMethod)
            {
                _inInvariantMethod = true;
                try
                {
                }
                finally
                {
                    _inInvariantMethod = false;
                }
            }
        }

        #endregion
    }
}
