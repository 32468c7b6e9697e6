/*
 * Declares the dual COM interface for static configuration of the client. It exposes default
 * adaptable parameters for non-isolated clients, parameters that apply on the shared level, and a
 * ready-made shared client instance. The settable parameter properties list null as invalid with
 * ArgumentNullException, and the GUID fixes the identity that registered COM clients bind to.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.ComTypes
{
	/// <summary>
	/// Allows static configuration of the EasyDAClient object.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[global::System.Diagnostics.Contracts.ContractClass(typeof(EasyDAClientConfigurationContract))]
	[Description("Allows static configuration of the EasyDAClient object.")]
	[Guid("FAAC2728-8C9B-4D62-9C05-5FF3B7D3F4BC")]
	[global::BriviNex.BaseLib.Annotations.InterfaceKind(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Automation)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[global::BriviNex.BaseLib.Annotations.MembersFrom(typeof(global::BriviNex.BaseLib.Widgets.ComTypes._Widget))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
	public interface _EasyDAClientConfiguration
	{
		/// <summary>
		/// Any implementing class satisfies this with the inherited object.GetType.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// DispId(0) makes this the default member that automation clients read when they use the
		/// object as a value.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		[NotNull]
		string CustomReference
		{
			[Description("Can be used to distinguish otherwise equal widgets.")]
			get;
			[CanBeNull]
			set;
		}

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// These are the defaults for clients whose Isolated property is false. Isolated clients
		/// use their own IsolatedParameters instead.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters AdaptableParameters
		{
			[Description("Contains default adaptable parameters for non-isolated clients.")]
			get;
			set;
		}

		/// <summary>
		/// The property is read-only and annotated NotNull, so callers get a usable client without
		/// creating one.
		/// </summary>
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.EasyDAClient SharedInstance
		{
			[Description("A default, shared instance of the client object.")]
			get;
		}

		/// <summary>
		/// Null is listed as invalid here, the same rule as AdaptableParameters.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.Engine.EasyDASharedParameters SharedParameters
		{
			[Description("Contains parameters that influence the behavior of the component on the shared (global) level.")]
			get;
			set;
		}
	}
}
