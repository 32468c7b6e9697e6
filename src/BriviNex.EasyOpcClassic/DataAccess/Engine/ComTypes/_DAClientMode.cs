/*
 * Declares the automation interface that chooses how reads and writes reach the OPC server. Two
 * flags state which methods are allowed, and DesiredMethod states the preferred one, as
 * Synchronous (0) or Asynchronous (1) from DAReadWriteMethod. StandardName names a known
 * combination of these settings or is empty.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
	/// <summary>
	/// Specifies allowed and desired methods of accessing the data in the OPC server.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[global::System.Diagnostics.Contracts.ContractClass(typeof(DAClientModeContract))]
	[Description("Specifies allowed and desired methods of accessing the data in the OPC server.")]
	[Guid("9F0C5C73-73B9-4675-9136-B28020C0C2AF")]
	[global::BriviNex.BaseLib.Annotations.InterfaceKind(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Automation)]
	[global::BriviNex.BaseLib.Annotations.MembersFrom(typeof(global::BriviNex.BaseLib.ComTypes._Parameters))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _DAClientMode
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

		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			[CanBeNull]
			set;
		}

		/// <summary>
		/// AllowAsynchronousMethod and AllowSynchronousMethod below are separate flags, so either,
		/// both or neither may be set. DesiredMethod is described as a preference between the two.
		/// </summary>
		bool AllowAsynchronousMethod
		{
			[Description("When True, asynchronous OPC reads and writes will be allowed.")]
			get;
			set;
		}

		bool AllowSynchronousMethod
		{
			[Description("When True, synchronous OPC reads and writes will be allowed.")]
			get;
			set;
		}

		/// <summary>
		/// The enum stores Synchronous as 0 and Asynchronous as 1. These numbers are what COM
		/// clients exchange, so they must not change.
		/// </summary>
		global::BriviNex.EasyOpc.DataAccess.Engine.DAReadWriteMethod DesiredMethod
		{
			[Description("Determines whether synchronous or asynchronous OPC reads and writes will be preferred.")]
			get;
			set;
		}
	}
}
