using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Forms.LiveControls
{
	// ReSharper disable InconsistentNaming

	/////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// Enumeration type with values corresponding to columns of <see cref="UALiveDataView"/> and similar controls.
	/// [<see cref="FlagsAttribute">Flags</see>] attribute is present, the values can be combined.
	/// </summary>
	/////////////////////////////////////////////////////////////////////////
	[ComVisible(false)]
	[Flags]
	[GeneratedTestCategory("OpcUA")]
	[Designable]
	[Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibVSDesign, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
	public enum UALiveDataColumns
	{
		/// <summary>
		/// No columns.
		/// </summary>
		None = 0,

		/// <summary>
		/// Value column.
		/// </summary>
		Value = 0x01,

		/// <summary>
		/// Server timestamp column. 
		/// </summary>
		ServerTimestamp = 0x02,

		/// <summary>
		/// Source timestamp column.
		/// </summary>
		SourceTimestamp = 0x04,

		/// <summary>
		/// Status code column.
		/// </summary>
		StatusCode = 0x08,

		/// <summary>
		/// Error code column.
		/// </summary>
		ErrorCode = 0x10,

		/// <summary>
		/// Exception column.
		/// </summary>
		Exception = 0x20,

		/// <summary>
		/// Diagnostics summary column.
		/// </summary>
		DiagnosticsSummary = 0x40,

		/// <summary>
		/// Basic Columns.
		/// </summary>
		Basic = Value | SourceTimestamp | StatusCode | Exception,

		/// <summary>
		/// All columns.
		/// </summary>
		All = Value | ServerTimestamp | SourceTimestamp | StatusCode | ErrorCode | Exception | DiagnosticsSummary
	}

	// ReSharper restore InconsistentNaming
}
