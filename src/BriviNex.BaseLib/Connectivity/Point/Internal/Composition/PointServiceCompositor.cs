using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Connectivity.Point.Internal.Composition
{
    /// <summary>
    /// <strong>EasyOPC.NET:</strong> Base class of EasyOPC.NET point service compositor around a specific interface.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public abstract class PointServiceCompositor<TInterface> : InterfaceCompositorBase<TInterface>, IPointService
        where TInterface: IPointService
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PointServiceCompositor%3CTInterface%3E"/> class.
        /// </summary>
        protected PointServiceCompositor()
        {
        }

        #endregion

        #region IPointService Members

        #region Public methods

        /// <summary>
        /// Determines if the specified point type is supported.
        /// </summary>
        /// <param name="pointType">The point type.</param>
        /// <returns>
        /// 	<c>true</c> if the specified point type is supported; otherwise, <c>false</c>.
        /// </returns>
        public bool Supports(Type pointType)
        {
            // Support is true exactly when some member supports the type. A compositor with no
            // members supports nothing.
            Always.RequiresNotNull(pointType, nameof(pointType));

            return FindInterface(pointType) != null;
        }

        #endregion

        #region Public methods

        /// <returns>
        ///   The interface, or <c>null</c> if no component supports the <paramref name="pointType"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   The <paramref name="pointType"/> argument is <c>null</c>.
        /// </exception>
        [CanBeNull]
        public TInterface FindInterface([NotNull] Type pointType)
        {
            Always.RequiresNotNull(pointType, nameof(pointType));

            // Note: We return the first interface found.
            return Interfaces.FirstOrDefault(@interface => @interface.Supports(pointType));
        }

        /// <summary>
        /// Gets the interface operating on the specified point type.
        /// </summary>
        /// <param name="pointType">Type of the point.</param>
        /// <returns>
        ///   The interface. Never returns <c>null</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        ///   The <paramref name="pointType"/> argument is <c>null</c>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// There is no interface supporting <paramref name="pointType"/> point type.
        /// </exception>
        [NotNull]
        public TInterface GetInterface([NotNull] Type pointType)
        {
            Always.RequiresNotNull(pointType, nameof(pointType));

            // Unlike FindInterface, this lookup turns a missing member into an
            // InvalidOperationException with an error id, so the operations that use it never
            // receive null.
            var interfaceForPoint = FindInterface(pointType);
            if (interfaceForPoint == null)
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
                    "The compositor \"{0}\" does not have a constituent interface to operate on point type \"{1}\".",
                    GetType(), pointType))
                    .SetErrorId("BriviNex.{9397F0E5}");
            }
            return interfaceForPoint;
        }
        #endregion

        #endregion

    }
}
