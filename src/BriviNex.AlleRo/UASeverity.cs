using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// <b>UASeverity</b> is an enumerated value specifying several options.
    /// </summary>
	/// <remarks>
	/// <para><b>UASeverity</b> class defines the severity codes.</para>
	/// </remarks>
	[ComVisible(true)]
	[Description(@"Defines severity codes.")]
	[Designable]
	[DisplayName2(@"OPC-UA Severity")]
	[Guid("5A70CB34-9256-4C98-9DDB-9B3EC93154E1")]
	public enum UASeverity
	{
		/// <summary>
		/// The operation completed successfully.
		/// </summary>
		[Description(@"The operation completed successfully.")]
		GoodOrSuccess = 0,

		/// <summary>
		/// The operation completed however its outputs may not be usable.
		/// </summary>
		[Description(@"The operation completed however its outputs may not be usable.")]
		UncertainOrWarning = 1,

		/// <summary>
		/// The operation failed.
		/// </summary>
		[Description(@"The operation failed.")]
		BadOrFailure = 2,
	}
}
