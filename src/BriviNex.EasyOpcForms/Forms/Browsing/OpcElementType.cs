using System;
using System.ComponentModel;
using System.Drawing.Design;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.EasyOpc.Forms.Design;

namespace BriviNex.EasyOpc.Forms.Browsing
{
	#region Enumeration OpcElementType

	/// <summary>
	/// An element type used in OPC browsing.
	/// </summary>
	[CLSCompliant(true)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("AF618CD5-0B41-4BAD-801E-FE1773F2FD9E")]
	[Description("One of element types used in OPC browsing, such as a computer, server, Data Access node, etc.")]
	[Designable]
	[DisplayName2("OPC Element Type")]
	[Editor(typeof(OpcElementTypeEditor), typeof(UITypeEditor))]
	[GeneratedTestCategory("OpcClassic")]
	public enum OpcElementType
	{
		/// <summary>
		/// None.
		/// </summary>
		[Description("No element.")]
		[DisplayName2("None")]
		None,

		/// <summary>
		/// A computer.
		/// </summary>
		[Description("A computer element.")]
		[DisplayName2("Computer")]
		Computer,

		/// <summary>
		/// An OPC server.
		/// </summary>
		[Description("An OPC server element.")]
		[DisplayName2("OPC Server")]
		Server,

		/// <summary>
		/// An OPC Data Access node, i.e. a branch or leaf (item).
		/// </summary>
		[Description("An OPC Data Access node, i.e. a branch or leaf (item).")]
		[DisplayName2("OPC-DA Node")]
		DANode,

		/// <summary>
		/// An OPC-DA item property.
		/// </summary>
		[Description("An OPC Data Access (item) property.")]
		[DisplayName2("OPC-DA Property")]
		DAProperty,

		/// <summary>
		/// An OPC-DA access path.
		/// </summary>
		[Description("An OPC Data Access (OPC-DA) access path.")]
		[DisplayName2("OPC-DA Access Path")]
		DAAccessPath,

		/// <summary>
		/// An OPC-AE event category.
		/// </summary>
		[Description("An OPC Alarms&Events event category.")]
		[DisplayName2("OPC-A&E Category")]
		AECategory,

		/// <summary>
		/// An OPC-AE attribute.
		/// </summary>
		[Description("An OPC Alarms&Events event attribute.")]
		[DisplayName2("OPC-A&E Attribute")]
		AEAttribute,

		/// <summary>
		/// An OPC-AE monitored condition, present on a specific event category.
		/// </summary>
		[Description("An OPC Alarms&Events event condition (available on specific event category).")]
		[DisplayName2("OPC-A&E Condition (on Event Category)")]
		AECategoryCondition,

		/// <summary>
		/// An OPC-AE subcondition, present on a specific event category.
		/// </summary>
		[Description("An OPC Alarms&Events event subcondition (available on specific event category).")]
		[DisplayName2("OPC-A&E Subcondition (on Event Category)")]
		AECategorySubcondition,

		/// <summary>
		/// An OPC-AE monitored condition, present on a specific event source.
		/// </summary>
		[Description("An OPC Alarms&Events event condition (available on specific event source).")]
		[DisplayName2("OPC-A&E Condition (on Event Source)")]
		AESourceCondition,

		/// <summary>
		/// An OPC-AE subcondition, present on a specific event source.
		/// </summary>
		[Description("An OPC Alarms&Events event subcondition (available on specific event source).")]
		[DisplayName2("OPC-A&E Subcondition (on Event Source)")]
		AESourceSubcondition,

		/// <summary>
		/// An OPC-AE node, i.e. an area or an event source.
		/// </summary>
		[Description("An OPC Alarms&Events node, i.e. an area or an event source.")]
		[DisplayName2("OPC-A&E Node")]
		AENode
	}

	#endregion
}
