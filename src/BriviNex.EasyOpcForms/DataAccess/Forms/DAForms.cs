/*
 * Holds one process-wide alias provider for the Windows Forms OPC-DA components, kept in a static
 * field that any caller may read or replace.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Forms
{
	#region Class declaration

    [ComVisible(false)]
	[Description("Contains static data and functionality for Windows Forms OPC-DA components.")]
	[ExceptionContractVerification, ExceptionContractAnnotation]
	public static class DAForms
	{
		#region Public Properties

		/// <summary>
		/// The alias provider to be used for resolving aliases by Windows Forms OPC-DA components.
		/// </summary>
		[Description("The alias provider to be used for resolving aliases by Windows Forms OPC-DA components.")]
		[DisplayName("Alias Provider")]
		[PropertyBehavior]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public static IAliasProvider AliasProvider
		{
			[ThrowsNothing]
			get => _aliasProvider;
			[Throws(typeof(ArgumentNullException))]
			set => _aliasProvider = Always.PassThroughNonNull(value, nameof(value));
		}
		#endregion

		#region Private Fields

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;
		#endregion

		#region Invariant and assertions

		[ThrowsNothing]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
			// empty
		}
		#endregion
	}
	#endregion // Class declaration
}
