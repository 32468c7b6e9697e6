/*
 * Declares the automation interface for the adaptable parameters of non-isolated clients. Only the
 * members shared by all parameter interfaces are shown: GetType, the default-member DisplayString,
 * Clone and StandardName. The configuration interface exposes these parameters as the process-wide
 * defaults.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
	/// <summary>
	/// Adaptable parameters for non-isolated client objects.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[global::System.Diagnostics.Contracts.ContractClass(typeof(EasyDAAdaptableParametersContract))]
	[Description("Adaptable parameters for non-isolated client objects.")]
	[Guid("29B6A79E-4923-46BF-ABC2-3145F80D2881")]
	[global::BriviNex.BaseLib.Annotations.InterfaceKind(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Automation)]
	[global::BriviNex.BaseLib.Annotations.MembersFrom(typeof(global::BriviNex.BaseLib.ComTypes._Parameters))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _EasyDAAdaptableParameters
	{
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// Reads are annotated NotNull and writes accept null. Per its description, the name is
		/// empty when the current values form no standard combination.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			[CanBeNull]
			set;
		}
	}
}
