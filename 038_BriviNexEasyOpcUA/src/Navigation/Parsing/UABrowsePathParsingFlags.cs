using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// The flags for parsing OPC-UA browse paths.
	/// </summary>
	[Description("The flags for parsing OPC-UA browse paths.")]
	[ComVisible(true)]
	[Guid("B8B14333-2BBC-4C0F-A0D3-73D783C7B19C")]
	[Flags]
	[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
	[Designable]
	[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
	[CLSCompliant(true)]
	public enum UABrowsePathParsingFlags
	{
		/// <summary>
		/// No OPC-UA browse path parsing flags.
		/// </summary>
		[Description("No OPC-UA browse path parsing flags.")]
		None = 0,

		/// <summary>
		/// Use extended syntax.
		/// </summary>
		[Description("Use extended syntax.")]
		ExtendedSyntax = 0x0001,
	}
}
