/*
 * Lets one writer span several write point services: the CompositePointActor base is handed the
 * WritePointServiceCompositor, and this class adds only the step that turns one IWritePointService
 * into its IPointWriter. The compositor's CreateWriter builds this class only when SingleInterface
 * is null.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Connectivity.Point.Composition
{
	/// <summary>
	/// Encapsulates other writers.
	/// </summary>
	[CLSCompliant(true)]
	// ReSharper disable once RedundantNameQualifier
	[System.Runtime.InteropServices.ComVisible(false)]
	[BriviNex.BaseLib.Testing.InheritTesters(false)]
	public class CompositePointWriter : CompositePointActor<IWritePointService, IPointWriter>, IPointWriter
	{
		#region Construction and Destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public CompositePointWriter([NotNull] WritePointServiceCompositor serviceCompositor)
			: base(serviceCompositor)
		{
			// Code Contracts
			ContractUtils.RequiresNotNull(serviceCompositor, "serviceCompositor");
		}

		#endregion

		/// <summary>
		/// Creates a writer object.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		protected override IPointWriter CreateActor(IWritePointService operatePointService)
		{
			// The writer comes from the given service itself, so its type and behaviour depend
			// wholly on that service.
			return operatePointService.CreateWriter();
		}
	}
}
