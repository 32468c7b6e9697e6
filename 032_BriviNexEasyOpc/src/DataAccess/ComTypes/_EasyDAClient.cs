/*
 * Declares the COM automation interface of the OPC Data Access client. It is a dual interface, so
 * scripting clients bind by name through IDispatch and early-bound clients call through the vtable
 * in declaration order. Reordering members or changing the GUID therefore breaks clients that are
 * already compiled. Members cover per-instance settings, one-shot browse, read and write calls,
 * and a subscription lifecycle: SubscribeItem or SubscribeMultipleItems return integer handles
 * that ChangeItemSubscription, UnsubscribeItem and UnsubscribeMultipleItems later take back.
 * Changes from those subscriptions can be polled through PullItemChanged or
 * PullMultipleItemChanges. Code Contracts attach the conditions in _EasyDAClientContract to every
 * implementation.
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
	/// The main object that allows simple access to OPC Data Access servers.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[global::System.Diagnostics.Contracts.ContractClass(typeof(_EasyDAClientContract))]
	[Description("The EasyDAClient object is the main object that allows simple access to OPC Data Access servers.")]
	[Guid("5D8A341A-863F-41D3-90D5-E88A714CF956")]
	[global::BriviNex.BaseLib.Annotations.InterfaceKind(global::BriviNex.BaseLib.Annotations.ComInterfaceKind.Automation)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[global::BriviNex.BaseLib.Annotations.MembersFrom(typeof(global::BriviNex.BaseLib.Widgets.ComTypes._NotifyingWidget))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
	public interface _EasyDAClient
	{
		/// <summary>
		/// Declaring GetType here puts it on the COM interface. An implementing class satisfies it
		/// with the inherited object.GetType, so implementers write no code for it.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// DispId(0) makes this the default member, so an automation client that uses the object as
		/// a plain value, for instance when printing it, receives this string.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Reads are annotated NotNull while writes accept null, so an implementation has to keep a
		/// non-null value even after null is assigned. JetBrains annotations only guide static
		/// analysis; nothing checks them at run time.
		/// </summary>
		[NotNull]
		string CustomReference
		{
			[Description("Can be used to distinguish otherwise equal widgets.")]
			get;
			[CanBeNull]
			set;
		}

		/// <summary>
		/// The copy comes back typed as object, so .NET callers must cast it to the concrete type.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// These settings apply to this instance alone. InvalidValue lists null as an input paired
		/// with ArgumentNullException, which matches the NotNull annotation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.Engine.EasyDAInstanceParameters InstanceParameters
		{
			[Description("Contains parameters that influence the behavior of just this instance of the component.")]
			get;
			set;
		}

		/// <summary>
		/// Isolated chooses between a connection shared with other instances and one of its own.
		/// IsolatedParameters holds the settings for the isolated case, whereas the configuration
		/// interface's AdaptableParameters holds the defaults for non-isolated clients.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyDAClient")]
		bool Isolated
		{
			[Description("Specifies that you wish that the EasyDAClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
			get;
			set;
		}

		/// <summary>
		/// This property follows the same null rule as InstanceParameters: null is listed as
		/// invalid with ArgumentNullException.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.Engine.EasyDAAdaptableParameters IsolatedParameters
		{
			[Description("Contains parameters that influence the behavior of the component when it is isolated.")]
			get;
			set;
		}

		/// <summary>
		/// The property is read-only, so clients can inspect the license fields as a string-keyed
		/// dictionary but cannot replace it.
		/// </summary>
		[NotNull]
		global::BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary LicenseInfo
		{
			[Description("Provides dictionary of license data fields and their values.")]
			get;
		}

		/// <summary>
		/// The test attributes mark the boundary at zero. The values 0, 1, 2222, 33333333 and
		/// int.MaxValue are listed as valid, while -1 and int.MinValue are paired with
		/// ArgumentOutOfRangeException. A capacity of zero is therefore accepted.
		/// </summary>
		[InvalidValue(int.MinValue, typeof(ArgumentOutOfRangeException))]
		[InvalidValue(-1, typeof(ArgumentOutOfRangeException))]
		[PropertyBehavior(true)]
		[ValidValue(0)]
		[ValidValue(1)]
		[ValidValue(2222)]
		[ValidValue(33333333)]
		[ValidValue(int.MaxValue)]
		int PullItemChangedQueueCapacity
		{
			[Description("Capacity of the event pull queue for item changes.")]
			get;
			set;
		}

		/// <summary>
		/// Unlike the other browse calls, this one returns a bare object array, so its elements are
		/// untyped. Both descriptors are typed object, which leaves it to the implementation to
		/// accept or reject whatever a client passes.
		/// </summary>
		[Description("Browse for access paths. Specify server descriptor, and node descriptor.")]
		[NotNull]
		object[] BrowseAccessPaths([NotNull] object serverDescriptor, [NotNull] object nodeDescriptor);

		/// <summary>
		/// Machine, server class and parent item are plain nullable strings here. BrowseLeaves
		/// takes the same three arguments, and BrowseNodes is the descriptor-based form that adds a
		/// node filter.
		/// </summary>
		[Description("Browse for child branches. Specify machine name, and server class.")]
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection BrowseBranches([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string parentItemId);

		[Description("Browse for child leaves. Specify machine name, and server class.")]
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection BrowseLeaves([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string parentItemId);

		/// <summary>
		/// This is the general form of BrowseBranches and BrowseLeaves. The server and the parent
		/// node are given as descriptors, and browseParameters carries the filter that decides
		/// which nodes come back.
		/// </summary>
		[Description("Browse for child nodes. Specify server descriptor, parent item ID, and node filter.")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		global::BriviNex.EasyOpc.DataAccess.AddressSpace.DANodeElementCollection BrowseNodes([NotNull] object serverDescriptor, [NotNull] object parentNodeDescriptor, [NotNull] object browseParameters);

		[Description("Browse for available item properties. Specify server descriptor, and node descriptor.")]
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.AddressSpace.DAPropertyElementCollection BrowseProperties([NotNull] object serverDescriptor, [NotNull] object nodeDescriptor);

		[Description("Browses the specified computer and returns information about OPC (Data Access) servers found.")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		global::BriviNex.EasyOpc.ServerElementCollection BrowseServers([CanBeNull] string location);

		/// <summary>
		/// The handle comes from SubscribeItem or SubscribeMultipleItems. Only the requested update
		/// rate can be changed through this call.
		/// </summary>
		[Description("Changes parameters of a subscription. Specify handle, and requested update rate.")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		void ChangeItemSubscription(int handle, int requestedUpdateRate);

		/// <summary>
		/// The array is passed by ref, so the implementation may hand back a different array.
		/// Callers should read the variable again after the call rather than keep an earlier
		/// reference.
		/// </summary>
		[Description("Changes parameters of subscriptions to multiple OPC items.")]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		void ChangeMultipleItemSubscriptions([NotNull] ref object[] argumentsArray);

		/// <summary>
		/// GetPropertyValue below is the single-property counterpart, which addresses the item by
		/// machine, server class, item ID and a numeric propertyId.
		/// </summary>
		[Description("Gets values of multiple OPC properties, specifying an array of property arguments objects.")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		object[] GetMultiplePropertyValues([NotNull] ref object[] argumentsArray);

		[CanBeNull]
		[Description("Gets a value of OPC property, using individual parameters specifying the OPC server, and OPC Item ID.")]
		object GetPropertyValue([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, int propertyId);

		/// <summary>
		/// ReadItem returns a DAVtq object, while ReadItemValue returns only the value and is
		/// annotated as possibly null. Both read in the server's canonical data type.
		/// </summary>
		[Description("Reads a named item using individual parameters specifying its location, and using server's canonical data type.")]
		[NotNull]
		global::BriviNex.EasyOpc.DataAccess.DAVtq ReadItem([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId);

		[CanBeNull]
		[Description("Reads a value of named item using individual parameters specifying its location, using server's canonical data type.")]
		object ReadItemValue([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId);

		/// <summary>
		/// ReadMultipleItemValues is described as reading from a single OPC server, while
		/// ReadMultipleItems has no such limit in its description.
		/// </summary>
		[Description("Reads multiple named items, using array of argument objects as an input.")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		object[] ReadMultipleItems([NotNull] ref object[] argumentsArray);

		[Description("Reads multiple named item values from a single OPC server, using array of argument objects as an input.")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		object[] ReadMultipleItemValues([NotNull] ref object[] argumentsArray);

		/// <summary>
		/// The returned int is the handle that ChangeItemSubscription and UnsubscribeItem take
		/// later. No state object can be attached in this form.
		/// </summary>
		[Description("Subscribe to OPC item. Specify machine name, server class, item ID, and requested update rate. No state object is specified (suitable for simple scenarios only).")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		int SubscribeItem([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, int requestedUpdateRate);

		/// <summary>
		/// Changes arrive through the ItemChanged event and, when an argument object names one,
		/// through a callback. PullItemChanged and PullMultipleItemChanges can also fetch these
		/// changes.
		/// </summary>
		[Description("Subscribe to changes of multiple OPC items. The ItemChanged event will be generated for each significant item change. Callback methods will be invoked if they are specified in the argument objects.")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ItemChanged")]
		object[] SubscribeMultipleItems([NotNull] ref object[] itemSubscriptionArgumentsArray);

		[Description("Unsubscribe from changes to all OPC items.")]
		void UnsubscribeAllItems();

		[Description("Unsubscribe from OPC item, specifying its handle.")]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		void UnsubscribeItem(int handle);

		/// <summary>
		/// The handles arrive as an object array because automation passes variant arrays. The
		/// elements are the integers that the subscribe calls returned.
		/// </summary>
		[Description("Unsubscribe from changes of multiple OPC items, specifying an enumerable of integer handles.")]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		void UnsubscribeMultipleItems([NotNull] ref object[] handlesToUnsubscribe);

		/// <summary>
		/// WriteItem also writes a timestamp and a quality, while WriteItemValue below writes only
		/// the value, in the server's canonical data type.
		/// </summary>
		[Description("Writes separately given value, timestamp and quality into a named item using individual parameters specifying its location, and a specific data type.")]
		void WriteItem([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, [CanBeNull] object value, DateTime timestamp, global::BriviNex.EasyOpc.DataAccess.DAQualities quality);

		[Description("Writes a value into a named item using individual parameters specifying its location, and using server's canonical data type.")]
		void WriteItemValue([CanBeNull] string machineName, [CanBeNull] string serverClass, [CanBeNull] string itemId, [CanBeNull] object value);

		/// <summary>
		/// WriteMultipleItems writes values, qualities and timestamps, while
		/// WriteMultipleItemValues writes only values. Both take their argument array by ref.
		/// </summary>
		[Description("Writes named items into an OPC server or OPC servers. Values, qualities and timestamps are written.")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		object[] WriteMultipleItems([NotNull] ref object[] argumentsArray);

		[Description("Writes values into named items in an OPC server or OPC servers. Only the item values are written (qualities and timestamp are not written).")]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		object[] WriteMultipleItemValues([NotNull] ref object[] argumentsArray);

		/// <summary>
		/// The result is annotated as possibly null, so a caller that polls with a short
		/// millisecondsTimeout must test for null before using it. The queue's capacity is set
		/// through PullItemChangedQueueCapacity.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeMultipleItems")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
		[CanBeNull]
		[Description("Attempts to pull an OPC item change subscribed to by the SubscribeMultipleItems or SubscribeItem method.")]
		global::BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs PullItemChanged(int millisecondsTimeout);

		/// <summary>
		/// EditorBrowsable(Advanced) hides this batch form from IntelliSense unless advanced
		/// members are shown. Its result is also annotated as possibly null.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeMultipleItems")]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SubscribeItem")]
		[CanBeNull]
		[Description("Attempts to pull multiple OPC item changes subscribed to by the SubscribeMultipleItems or SubscribeItem method.")]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		object[] PullMultipleItemChanges(int millisecondsTimeout);
	}
}
