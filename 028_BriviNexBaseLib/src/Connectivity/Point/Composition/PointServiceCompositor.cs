using System;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	/// <summary>
	/// Point service compositor object.
	/// </summary>
	[CLSCompliant(true)]
	// ReSharper disable once RedundantNameQualifier
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
	public abstract class PointServiceCompositor<TInterface> : InterfaceCompositorBase<TInterface>, IPointService
		where TInterface: IPointService
	{
		#region IPointService Members

		/// <summary>
		/// Determines whether the point service supports given class of points.
		/// </summary>
		public bool Supports(Type pointType)
		{
			// Preconditions are checked inside
			return (FindInterface(pointType) != null);
		}

		#endregion

		/// <summary>
		/// Gets an item (interface) supporting the specified class of points.
        /// </summary>
		/// <returns>A service interface, or <c>null</c> if none supports the specified point type.</returns>
		[CanBeNull]
		public TInterface FindInterface([NotNull] Type pointType)
		{
			// Contracts
			ContractUtils.RequiresNotNull(pointType, "pointType");

			// Order matters: the first registered service that supports the type wins, even when
			// later ones also support it. An empty service set yields null, so callers must handle
			// that case.
			return Interfaces.FirstOrDefault(@interface => @interface.Supports(pointType));
		}

		/// <summary>
		/// Gets an item (interface) supporting the specified class of points.
		/// </summary>
		/// <returns>A service interface.</returns>
		/// <exception cref="InvalidOperationException"> 
		/// No service supporting the specified point type.
		/// </exception>
		[NotNull]
		public TInterface GetInterface([NotNull] Type pointType)
		{
			// Contracts
			ContractUtils.RequiresNotNull(pointType, "pointType");
			// GetInterface never returns null. When no service supports the type it throws
			// InvalidOperationException with the type in the message, so Succeeded and the type
			// getters fail the same way.
			ContractUtils.EnsuresNotNullResult<TInterface>();

			TInterface @interface = FindInterface(pointType);
			if (@interface == null)
				throw new InvalidOperationException(String.Format(Strings.UnsupportedPointTypeArg, pointType));
			return @interface;
		}
	}
}
