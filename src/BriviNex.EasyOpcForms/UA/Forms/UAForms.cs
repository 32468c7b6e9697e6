using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Forms
{
	/// <summary>
	/// Contains static data and functionality for Windows Forms OPC-UA components (the counterpart of
	/// <see cref="BriviNex.EasyOpc.DataAccess.Forms.DAForms"/>).
	/// </summary>
	[ComVisible(false)]
	[Description("Contains static data and functionality for Windows Forms OPC-UA components.")]
	public static class UAForms
	{
		/// <summary>
		/// The alias provider to be used for resolving aliases by Windows Forms OPC-UA components.
		/// </summary>
		[Description("The alias provider to be used for resolving aliases by Windows Forms OPC-UA components.")]
		[DisplayName("Alias Provider")]
		[PropertyBehavior]
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		public static IAliasProvider AliasProvider
		{
			get => _aliasProvider;
			set => _aliasProvider = Always.PassThroughNonNull(value, nameof(value));
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;
	}
}
