namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.OperationModel;


/// <summary>
/// Push-based notification provider (observable) for OPC Alarms&Events notifications.
/// </summary>

[Serializable]
[ComVisible(false)]
[Description("Push-based notification provider (observable) for OPC Alarms&Events notifications.")]
[DisplayName("OPC-A&E Notification Observable")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Reactive.AENotificationObservableInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[KnownType(typeof(Collection<AEEventsSubscriptionArguments>))]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class AENotificationObservable : AEClientReactive, IObservable<EasyAENotificationEventArgs>
{

	/// <summary>
	/// Set only at the end of each public constructor and after deserialization, so it stays false
	/// while a base constructor or a failed argument check is still running.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool _constructed;



	#region "Constructor: AENotificationObservable()"

	/// <overloads>
	/// Initializes a new instance of the AENotificationObservable class.
	/// </overloads>
	/// <summary>
	/// Initializes a new instance of the AENotificationObservable class.
	/// </summary>

	public AENotificationObservable()
		: this(DefaultClientSelector, DefaultAliasProvider, Array.Empty<AEEventsSubscriptionArguments>())
	{
	}
	#endregion

	#region Constructor: AENotificationObservable

	/// <summary>
	/// Initializes a new instance of the AENotificationObservable class with the specified arguments.
	/// </summary>
	/// <param name="clientSelector">
	/// The selector which determines what the client should be created for.
	/// </param>
	/// <param name="aliasProvider">
	/// Alias provider to be used.
	/// </param>
	/// <param name="arguments">
	/// The arguments.
	/// </param>

	public AENotificationObservable(
		[NotNull] EasyAEClientSelector clientSelector,
		[NotNull] BaseLib.Aliasing.IAliasProvider aliasProvider,
		[NotNull] [ItemNotNull] IEnumerable<AEEventsSubscriptionArguments> arguments)
		: base(
			Always.PassThroughNonNull(clientSelector, "clientSelector"),
			Always.PassThroughNonNull(aliasProvider, "aliasProvider"))
    {
		// Checks the sequence and every item before anything is stored; a null element throws here
		// rather than surfacing later in Subscribe.
		Always.RequiresAllNotNull(arguments, "arguments");

		// Copies the caller's sequence into a new list, so later changes to the source do not
		// alter this instance, and a lazy sequence is enumerated exactly once.
		_arguments = new Collection<AEEventsSubscriptionArguments>(arguments.ToList());

		_constructed = true;
    }
	#endregion

	#region "Constructor: AENotificationObservable(AENotificationObservable)"

	/// <summary>
	/// Initializes a new instance of the AENotificationObservable class as a clone of another instance.
	/// </summary>
	/// <param name="notificationObservable">
	/// The other instance of the class from which to create a clone.
	/// </param>

	public AENotificationObservable([NotNull] AENotificationObservable notificationObservable)
		: base(Always.PassThroughNonNull(notificationObservable, "notificationObservable"))
	{
		// Each argument object is copied as well, so the clone and the original never share a
		// mutable AEEventsSubscriptionArguments; changing one leaves the other untouched.
		_arguments = new Collection<AEEventsSubscriptionArguments>(
			notificationObservable.Arguments.Select(arguments => new AEEventsSubscriptionArguments(arguments))
				.ToList());

		_constructed = true;
	}
	#endregion

	#region "Constructor: AENotificationObservable(SerializationInfo, StreamingContext)"

	/// <summary>
	/// Initializes a new instance of the AENotificationObservable class to be deserialized from the
	/// specified serialized data.
	/// </summary>
	/// <param name="info">
	/// The SerializationInfo object containing the data needed to deserialize the object.
	/// </param>
	/// <param name="context">
	/// The StreamingContext object containing the source of the serialized stream
	/// associated with the object.
	/// </param>

	protected AENotificationObservable(
		[NotNull] SerializationInfo info,
		StreamingContext context)
		: base(
			Always.PassThroughNonNull(info, "info"),
			context)
    {
		// Repeats the check on info for the body; the base call only passes it through.
		Always.RequiresNotNull(info, "info");

		// The "Arguments" key must match the name written in GetObjectData; a missing or null
		// entry makes deserialization fail instead of leaving the field null.
		_arguments = info.GetObjectNotNull<Collection<AEEventsSubscriptionArguments>>("Arguments");
	}
	#endregion


	#region "Operators"

	/// <summary>
	/// Compares two instances for equality. 
	/// </summary>
	/// <param name="left">
	/// The left object. May be <b>null</b>.
	/// </param>
	/// <param name="right">
	/// The right object. May be <b>null</b>.
	/// </param>
	/// <returns>
	/// <b>true</b> if the objects are considered equal, <b>false</b> if they are not.
	/// </returns>

	public static bool operator ==([CanBeNull] AENotificationObservable left, [CanBeNull] AENotificationObservable right)
	{
		// Also covers both sides being null, which count as equal.
		if (ReferenceEquals(left, right))
			return true;

		// Exactly one side is null here, since the identical case returned above.
		if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
			return false;

		// Dispatches to the virtual Equals(object), so two instances of different runtime types
		// are never equal.
		return left.Equals(right);
	}
	


	/// <summary>
	/// Compares two instances for inequality. 
	/// </summary>
	/// <param name="left">
	/// The left object. May be <b>null</b>.
	/// </param>
	/// <param name="right">
	/// The right object. May be <b>null</b>.
	/// </param>
	/// <returns>
	/// <b>false</b> if the objects are considered equal, <b>true</b> if they are not.
	/// </returns>

	public static bool operator !=([CanBeNull] AENotificationObservable left, [CanBeNull] AENotificationObservable right)
	{
		// Defined through == so the two operators can never disagree.
		return !(left == right);
	}

	#endregion


	#region "Public Methods"

	#region Method: Create(args)

	/// <overloads>
	/// Creates a new instance of the AENotificationObservable class with the specified arguments.
	/// </overloads>
	/// <summary>
	/// Creates a new instance of the AENotificationObservable class with the specified arguments.
	/// </summary>
	/// <param name="args">
	/// The arguments.
	/// </param>
	/// <returns>
	/// A new instance of the AENotificationObservable class with the specified arguments.
	/// </returns>

	[NotNull]
	public static AENotificationObservable Create([NotNull] AEEventsSubscriptionArguments args)
	{
		Always.RequiresNotNull(args, "args");

		// Wraps the single argument in a one-element array and reuses the sequence overload, so
		// the default selector and alias provider come from one place.
		return Create(new[] { args });
	}
	#endregion

	#region Method: Create(arguments)

	/// <summary>
	/// Creates a new instance of the AENotificationObservable class with the specified arguments.
	/// </summary>
	/// <param name="arguments">
	/// The arguments.
	/// </param>
	/// <returns>
	/// A new instance of the AENotificationObservable class with the specified arguments.
	/// </returns>

	[NotNull]
	public static AENotificationObservable Create([NotNull] [ItemNotNull] IEnumerable<AEEventsSubscriptionArguments> arguments)
	{
		Always.RequiresAllNotNull(arguments, "arguments");

		// Always uses the default client selector and alias provider; callers needing others must
		// use the constructor.
		return new AENotificationObservable(DefaultClientSelector, DefaultAliasProvider, arguments);
	}
	#endregion

	#region Method: Create(serverDescriptor, subscriptionParameters, refreshWhenActive, state)

	/// <summary>
	/// Creates a new instance of the AENotificationObservable class with the specified arguments.
	/// </summary>
	/// <param name="serverDescriptor">
	/// The server descriptor.
	/// </param>
	/// <param name="subscriptionParameters">
	/// The subscription parameters.
	/// </param>
	/// <param name="refreshWhenActive">
	/// If the server subscription is in Active state and this property is set to true then refresh to get all
	/// Alarms&Events events immediately, otherwise just reactivate the subscription.
	/// </param>
	/// <param name="state">
	/// Client-defined state.
	/// </param>
	/// <returns>
	/// A new instance of the AENotificationObservable class with the specified arguments.
	/// </returns>

	[NotNull]
	public static AENotificationObservable Create(
		[NotNull] ServerDescriptor serverDescriptor,
		[NotNull] AESubscriptionParameters subscriptionParameters,
		bool refreshWhenActive = true,
		[CanBeNull] object state = null)
	{
		Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
		Always.RequiresNotNull(subscriptionParameters, "subscriptionParameters");

		// refreshWhenActive defaults to true, so a refresh is requested when the subscription is
		// already active unless the caller opts out.
		return Create
		(
			new AEEventsSubscriptionArguments
			(
				serverDescriptor,
				subscriptionParameters,
				refreshWhenActive,
				state
			)
		);
	}
	#endregion

	#region Method: Create(machineName, serverClass, notificationRate)

	/// <summary>
	/// Creates a new instance of the AENotificationObservable class with the specified arguments.
	/// </summary>
	/// <param name="machineName">
	/// Machine name.
	/// </param>
	/// <param name="serverClass">
	/// Server class name.
	/// </param>
	/// <param name="notificationRate">
	/// The update rate in milliseconds.
	/// </param>
	/// <returns>
	/// A new instance of the AENotificationObservable class with the specified arguments.
	/// </returns>

	[NotNull]
	public static AENotificationObservable Create(
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
		[NotNull] string serverClass,
		int notificationRate)
	{
		Always.RequiresNotNull(machineName, "machineName");
		Always.RequiresNotNull(serverClass, "serverClass");
		// The rate is checked here and again by each overload it calls, so an invalid value fails
		// at the outermost call.
		AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");

		// A new, empty filter is used, and each call gets its own filter instance.
		return Create(machineName, serverClass, notificationRate, new AESubscriptionFilter());
	}
	#endregion

	#region Method: Create(machineName, serverClass, notificationRate, filter)

	/// <summary>
	/// Creates a new instance of the AENotificationObservable class with the specified arguments.
	/// </summary>
	/// <param name="machineName">
	/// Machine name.
	/// </param>
	/// <param name="serverClass">
	/// Server class name.
	/// </param>
	/// <param name="notificationRate">
	/// The update rate in milliseconds.
	/// </param>
	/// <param name="filter">
	/// The filter configuration.
	/// </param>
	/// <returns>
	/// A new instance of the AENotificationObservable class with the specified arguments.
	/// </returns>

	[NotNull]
	public static AENotificationObservable Create(
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
		[NotNull] string serverClass,
		int notificationRate,
		[NotNull] AESubscriptionFilter filter)
	{
		Always.RequiresNotNull(machineName, "machineName");
		Always.RequiresNotNull(serverClass, "serverClass");
		AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
		Always.RequiresNotNull(filter, "filter");

		// Passes an empty attribute set and true for both active and refreshWhenActive, with no
		// state.
		return Create(machineName, serverClass, notificationRate, filter, AEAttributeSetDictionary.Empty,
			true, true, null);
    }
	#endregion

	#region Method: Create(machineName, serverClass, notificationRate, filter, returnedAttributesByCategory, refreshWhenActive, active, state)

	/// <summary>
	/// Creates a new instance of the AENotificationObservable class with the specified arguments.
	/// </summary>
	/// <param name="machineName">
	/// Machine name.
	/// </param>
	/// <param name="serverClass">
	/// Server class name.
	/// </param>
	/// <param name="notificationRate">
	/// The update rate in milliseconds.
	/// </param>
	/// <param name="filter">
	/// The filter configuration.
	/// </param>
	/// <param name="returnedAttributesByCategory">
	/// Identification of attributes to be returned.
	/// </param>
	/// <param name="active">
	/// This argument is not used by the OPC Alarms&amp;Events specification. (OPC Foundation decided
	/// to remove that argument from the Subscribe function since it seems to render any value assigned
	/// in that argument meaningless.) The default is <b>true</b>. If a server does, however, expose
	/// such functionality, the functions offered by the IEasyClient interface allow changing the mode
	/// of the event subscription later, using the <see cref="IEasyAEClient.SetEventSubscriptionMode"/> functions.
	/// </param>
	/// <param name="refreshWhenActive">
	/// If the server subscription is in Active state and this property is set to true then refresh to get all
	/// Events immediately, otherwise just reactivate the subscription.
	/// </param>
	/// <param name="state">
	/// Client-defined state. May be <b>null</b>.
	/// </param>
	/// <returns>
	/// A new instance of the AENotificationObservable class with the specified arguments.
	/// </returns>

	[NotNull]
	public static AENotificationObservable Create(
		[NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
		[NotNull] string serverClass,
		int notificationRate,
		[NotNull] AESubscriptionFilter filter,
		[NotNull] [ElementsNotNull] AEAttributeSetDictionary returnedAttributesByCategory,
		bool active = true,
		bool refreshWhenActive = true,
		[CanBeNull] object state = null)
	{
		Always.RequiresNotNull(machineName, "machineName");
		Always.RequiresNotNull(serverClass, "serverClass");
		// Validation happens before the argument object is built, so a bad rate never reaches the
		// subscription arguments.
		AEUtilities.ValidateNotificationRate(notificationRate, "notificationRate");
		Always.RequiresNotNull(filter, "filter");
		Always.RequiresAllNotNull(returnedAttributesByCategory, "returnedAttributesByCategory");

		// The order of this call (state before filter, active before refreshWhenActive) differs
		// from this method's own parameter order; swapping the two booleans would compile without
		// error.
		return Create
		(
			new AEEventsSubscriptionArguments
			(
				machineName,
				serverClass,
				notificationRate,
				state,
				filter,
				returnedAttributesByCategory,
				active,
				refreshWhenActive
			)
		);
	}
	#endregion

	#endregion


	#region "Public properties"

	/// <summary>
	/// The OPC events to be observed.
	/// </summary>

	[Description("The OPC events to be observed.")]
	[DisplayName("Arguments")]
	[NotNull]
	[ItemNotNull]
	[TypeConverter(typeof(CollectionConverter))]
	public Collection<AEEventsSubscriptionArguments> Arguments
	{
		get { return _arguments; }
		// The setter is private and rejects a null collection or null items, so the Arguments
		// invariant holds after XML reading.
		private set { _arguments = Check.PassThroughAllNonNull(value, "value"); }
	}
	#endregion


	#region "Overridden Methods"

	/// <summary>
	/// Determines whether the specified object is equal to the current object.
	/// </summary>
	/// <param name="obj">The object to compare with the current object. May be <b>null</b>.</param>
	/// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>

	public override bool Equals(object obj)
	{
		// If the other is null, they cannot be equal.
		if (obj == null)
			return false;

		// If the other is of the exact type, they may be equal. Otherwise they cannot.
		if (GetType() != obj.GetType())
			return false;

		// Compare as the exact type.
		var other = (AENotificationObservable) obj;
		// Calls the protected typed overload, not this method, because other is statically typed
		// as AENotificationObservable.
		return Equals(other);
	}
	#endregion

	#region Method: GetHashCode()

	/// <summary>
	/// Gets a hash code for this instance.
	/// </summary>
	///
	/// <returns>
	/// The hash code.
	/// </returns>


	public override int GetHashCode()
	{
		// XORs the base hash with an element-wise hash of Arguments, matching Equals, which
		// compares Arguments in sequence.
		return base.GetHashCode()
			^Arguments.HashCodeOfElements();
	}
	#endregion


	#region "IClonable Methods"

	/// <summary>
	/// Creates a new object that is a copy of the current instance.
	/// </summary>
	///
	/// <returns>
	/// A new object that is a copy of this instance.
	/// </returns>

	public override object Clone()
	{
		// Always a deep copy via the copy constructor, so the clone's argument list is
		// independent.
		return DeepClone();
	}
	#endregion


	#region "IObservable<EasyAENotificationEventArgs> Interface Implementation"

	/// <summary>
	/// Subscribes the specified observer to the sequence of notifications. The observer is guaranteed to receive all notifications
	/// as long as it is subscribed. All subscribed observers receive the same notifications.
	/// </summary>
	/// <param name="observer">
	/// The object that is to receive event notifications.
	/// </param>
	/// <returns>
	/// Disposable object that serves as a connection to the notification mechanism.
	/// When you call Dispose on the object returned, the notification mechanism will terminate as expected
	/// and you will no longer receive events.
	/// </returns>

	public IDisposable Subscribe(IObserver<EasyAENotificationEventArgs> observer)
	{
		// With an empty Arguments collection, the subscribe call gets an empty array and the
		// result holds no server handles.
		Always.RequiresNotNull(observer, "observer");

		// Translate all OPC subscription arguments into the easy form
		var easyEventsSubscriptionArgumentsArray = Arguments
			.Select((args) => CreateEventsSubscriptionArguments(observer, args))
			.ToArray();

		// Obtain the client object
		var client = ObtainClient();

		// Subscribe
		var serverSubscriptionHandles = client.SubscribeMultipleEvents(easyEventsSubscriptionArgumentsArray);

		// Return the IDisposable
		return new AEEventsSubscription(this, client, observer, serverSubscriptionHandles);
	}
	#endregion


	#region "ISerializable Interface Implementation and related methods"

	/// <summary>
	/// Populates a SerializationInfo with the data needed to serialize the target.
	/// </summary>
	/// <param name="info">
	/// The SerializationInfo to populate with data.
	/// </param>
	/// <param name="context">
	/// The destination for this serialization.
	/// </param>

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		// The base data is added first; the "Arguments" key written after it must match the name
		// the deserializing constructor reads.
		Always.RequiresNotNull(info, "info");
		base.GetObjectData(info, context);

		info.AddValue("Arguments", Arguments);
	}
	#endregion


	#region Protected Methods

	/// <summary>
	/// Creates easy events subscription arguments that forward notifications to the specified observer.
	/// </summary>
	/// <param name="observer">
	/// The observer that receives the notifications.
	/// </param>
	/// <param name="eventsSubscriptionArguments">
	/// The events subscription arguments.
	/// </param>
	/// <returns>
	/// The easy events subscription arguments.
	/// </returns>

	[NotNull]
	protected virtual BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArguments CreateEventsSubscriptionArguments(
		[NotNull] IObserver<EasyAENotificationEventArgs> observer,
		[NotNull] AEEventsSubscriptionArguments eventsSubscriptionArguments)
	{
		// The observer is captured by the callback below, so a null here would fail only later, on
		// the first notification.
		Always.RequiresNotNull(observer, "observer");
		Always.RequiresNotNull(eventsSubscriptionArguments, "eventsSubscriptionArguments");

		// The handler ignores the sender and forwards only the event args, so all notifications
		// from every argument go to the same observer's OnNext; OnCompleted and OnError are never
		// called from here.
		return new BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.EasyAEEventsSubscriptionArguments
		(
			eventsSubscriptionArguments,
			(_, e) => observer.OnNext(e)
		);
	}
	#endregion

	#region "Private and protected parts"

	#region Method: Equals(AENotificationObservable)

	/// <summary>
	/// Indicates whether another AENotificationObservable object is equal to this one.
	/// </summary>
	/// <param name="other">
	/// The other object.
	/// </param>
	/// <returns>
	/// <b>true</b> if equal; <b>false</b> otherwise.
	/// </returns>

	protected bool Equals([NotNull] AENotificationObservable other)
	{
		Always.RequiresNotNull(other, "other");

		// Order matters: the same arguments in a different order make two instances unequal.
		return base.Equals(other)
			&& Arguments.SequenceEqual(other.Arguments);
    }
	#endregion


	#region "XML Serialization"

	/// <summary>
	/// Reads all properties from an <see cref="XmlReader"/>.
	/// </summary>
	/// <param name="reader">
	/// XML reader positioned at an XML element that belongs to this object.
	/// </param>

	protected override void ReadXmlElement(XmlReader reader)
	{
		Always.RequiresNotNull(reader, "reader");

		base.ReadXmlElement(reader);

		// Clears first so an XML without an Arguments element leaves an empty collection instead
		// of keeping earlier contents.
		Arguments.Clear();
		if (reader.IsStartElement("Arguments", XmlNs))
		{
			// Replaces the cleared collection with a new one rather than filling it, so a
			// reference to the old collection taken earlier does not see the read items.
			Arguments = reader.DeserializeNotNull<Collection<AEEventsSubscriptionArguments>>("Arguments", XmlNs);
		}
	}


	/// <summary>
	/// Writes all properties to an <see cref="XmlWriter"/>.
	/// </summary>
	/// <param name="writer">
	/// XML writer positioned already within an element that belongs to this object.
	/// This method will write into this element.
	/// </param>

	protected override void WriteXmlElement(XmlWriter writer)
	{
		Always.RequiresNotNull(writer, "writer");

		base.WriteXmlElement(writer);

		// An empty collection writes no element, and ReadXmlElement turns the missing element back
		// into an empty collection, so the round trip keeps the value.
		if (ShouldSerializeArguments())
		{
			writer.Serialize("Arguments", XmlNs, Arguments);
		}
	}
	#endregion
	#endregion

	#region "Internal and private parts"

	#region Constants, fields, properties

	/// <summary>
	/// Computed on every access, from this instance, so readers and writers use the same namespace.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string XmlNs
	{
		get { return ObjectUtilities.DataContractStaticNamespace<AENotificationObservable>(this); }
	}


	/// <summary>
	/// Assigned in every constructor, so it is never null after construction.
	/// </summary>
	[NotNull]
	[ItemNotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private Collection<AEEventsSubscriptionArguments> _arguments;
	#endregion


	#region Private Methods

	#region Method: DeepClone()

	/// <summary>
	/// Performs a deep copy of this object.
	/// </summary>
	///
	/// <returns>
	/// A deep copy of this object; a new object that is a copy of this object.
	/// </returns>

	[NotNull]
	private AENotificationObservable DeepClone()
	{
		// The copy constructor copies each argument, which is what makes this copy deep.
		return new AENotificationObservable(this);
	}
	#endregion
	#endregion


	#region "Private Methods called from the code produced by the Class Designer"


	#region Method: ObjectInvariant()

	/// <summary>
	/// Defines invariant conditions for this type.
	/// </summary>


	[UsedImplicitly]
	[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Used from the code produced by the Class Designer.", MessageId = "BriviNex.EasyOpc.AlarmsAndEvents.Reactive.AENotificationObservable.ObjectInvariant")]
	private void ObjectInvariant()
	{
	}
	#endregion
	#endregion

	#endregion


	#region Serialization

	/// <summary>
	/// Deserialization bypasses the public constructors, so the flag is set here instead.
	/// </summary>
	[OnDeserialized]
	private void OnDeserializedMethod(StreamingContext context)
	{
		// Indicate that constructor methods were executed
		_constructed = true;
	}


	/// <summary>
	/// Read by WriteXmlElement and, by naming convention, by designers to leave out an empty
	/// collection.
	/// </summary>
	private bool ShouldSerializeArguments()
	{
		// Zero means nothing is written.
		return Arguments.Count != 0;
	}
	#endregion

}

}
