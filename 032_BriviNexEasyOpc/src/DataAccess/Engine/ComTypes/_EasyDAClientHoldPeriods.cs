/*
 * Declares the automation interface for hold periods: four integer settings that keep an OPC item
 * or server connection open for at least the given period after a detach, read or write, so that a
 * repeated request can find it still open. Like the other parameter interfaces, it carries
 * StandardName, which names a known combination of values or stays empty. No InterfaceType is
 * given, so COM treats the interface as dual by default.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Engine.ComTypes
{
	/// <summary>
	/// Optimization parameters that reduce the load on the OPC server by keeping connections open for a while.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[global::System.Diagnostics.Contracts.ContractClass(typeof(EasyDAClientHoldPeriodsContract))]
	[Description("Contains optimization parameters that reduce the load on the OPC server by keeping the connections open should they be soon needed again.")]
	[Guid("2BB466D5-E213-480F-8966-47AC99AAA5CF")]
	[global::BriviNex.BaseLib.Annotations.InterfaceKind(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Automation)]
	[global::BriviNex.BaseLib.Annotations.MembersFrom(typeof(global::BriviNex.BaseLib.ComTypes._Parameters))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _EasyDAClientHoldPeriods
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
		/// empty, rather than null, when the current values match no standard combination.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			[CanBeNull]
			set;
		}

		/// <summary>
		/// This period applies after UnsubscribeItem ends a SubscribeItem subscription. The
		/// connection outlives the detach by at least this amount.
		/// </summary>
		int ItemDetach
		{
			[Description("After an Item object is detached (UnsubscribeItem after SubscribeItem), connection to the OPC item will be maintained at least for the time period specified here.")]
			[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
			[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UnsubscribeItem")]
			get;
			set;
		}

		/// <summary>
		/// This is the server-level counterpart of ItemDetach. It keeps the whole server connection
		/// open after the server object is detached.
		/// </summary>
		int ServerDetach
		{
			[Description("After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")]
			get;
			set;
		}

		/// <summary>
		/// TopicRead and TopicWrite hold a connection open after one-shot reads and writes, so
		/// consecutive reads or writes on the same item can reuse it.
		/// </summary>
		int TopicRead
		{
			[Description("After an item read call, connection to an OPC item will be maintained at least for the time period specified here.")]
			get;
			set;
		}

		int TopicWrite
		{
			[Description("After an item write call, connection to an OPC item will be maintained at least for the time period specified here.")]
			get;
			set;
		}
	}
}
