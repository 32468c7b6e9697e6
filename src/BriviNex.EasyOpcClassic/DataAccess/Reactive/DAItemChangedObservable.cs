namespace BriviNex.EasyOpc.DataAccess.Reactive
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Xml;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;
    using BriviNex.EasyOpc.DataAccess.Generic;
    using BriviNex.EasyOpc.DataAccess.OperationModel;

    // ReSharper disable AutoPropertyCanBeMadeGetOnly.Local

    /// <summary>
    /// Class containing extension methods for the <see cref="DAItemChangedObservable{TValue}"/> class.
    /// </summary>
    ///
    [ComVisible(false)]
    public static class DAItemChangedObservable
    {
        #region Public Initializers

        /// <summary>
        /// Creates a <see cref="DAItemChangedObservable{TValue}"/> instance from the specified DA item group arguments.
        /// </summary>
        /// <param name="args">
        /// DA item group arguments.
        /// </param>
        ///
        [NotNull]
        public static DAItemChangedObservable<TValue> Create<TValue>([NotNull] DAItemGroupArguments args)
        {
            #region Contract

            ContractUtils.RequiresNotNull(args, "args");
            ContractUtils.EnsuresNotNullResult();

            #endregion

            // The collection initializer calls Add on the collection the parameterless constructor
            // leaves in Arguments, so that property must already be non-null at this point. The
            // result holds exactly one entry, which is args itself and not a copy.
            var result = new DAItemChangedObservable<TValue> { Arguments = { args } };

            #region Contract

            // Checks that the Arguments member of the new instance meets its declared contract,
            // which includes being non-null.
            ContractUtils.ValidateMember(typeof(DAItemChangedObservable<TValue>), result, "Arguments");

            #endregion

            return result;
        }

        /// <summary>
        /// Creates a <see cref="DAItemChangedObservable{TValue}"/> instance from the specified OPC server descriptor,
        /// OPC item descriptor and OPC group parameters.
        /// </summary>
        /// <param name="serverDescriptor">
        /// The OPC server descriptor.
        /// </param>
        /// <param name="itemDescriptor">
        /// The OPC item descriptor.
        /// </param>
        /// <param name="groupParameters">
        /// The OPC group parameters.
        /// </param>
        /// <param name="state">
        /// Application-defined state of the group; it is associated with the group.
        /// </param>
        ///
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public static DAItemChangedObservable<TValue> Create<TValue>(
            [NotNull] ServerDescriptor serverDescriptor, [NotNull] DAItemDescriptor itemDescriptor,
            [NotNull] DAGroupParameters groupParameters, [CanBeNull] object state = null)
        {
            #region Contract

            ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
            ContractUtils.RequiresNotNull(itemDescriptor, "itemDescriptor");
            ContractUtils.RequiresNotNull(groupParameters, "groupParameters");
            ContractUtils.EnsuresNotNullResult();

            #endregion

            // The state object travels with the group arguments and stays associated with the
            // group.
            var arguments = new DAItemGroupArguments(
                serverDescriptor: serverDescriptor, itemDescriptor: itemDescriptor,
                groupParameters: groupParameters, state: state);

            // All overloads end up here, so every observable built by this class starts with a
            // single group-arguments entry.
            return Create<TValue>(args: arguments);
        }

        /// <summary>
        /// Creates a <see cref="DAItemChangedObservable{TValue}"/> instance from the server details and the item definition,
        /// and the update rate.
        /// </summary>
        /// <param name="machineName">
        /// OPC server machine name, or a null reference (<c>Nothing</c> in Visual Basic) for local machine.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class name or CLSID.
        /// </param>
        /// <param name="itemId">
        /// Item ID of the OPC item.
        /// </param>
        /// <param name="requestedUpdateRate">
        /// Requested update rate (in milliseconds) for the group.
        /// </param>
        ///
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public static DAItemChangedObservable<TValue> Create<TValue>(
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int requestedUpdateRate)
        {
            #region Contract

            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
            ContractUtils.EnsuresNotNullResult();

            #endregion

            // Using existing method
            var result = Create<TValue>(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId), new DAGroupParameters(requestedUpdateRate));

            #region Contract

            ContractUtils.ValidateResult(result);

            #endregion

            return result;
        }

        /// <summary>
        /// Creates a <see cref="DAItemChangedObservable{TValue}"/> instance from the server details and the item definition,
        /// the update rate and the deadband.
        /// </summary>
        /// <param name="machineName">
        /// OPC server machine name, or a null reference (<c>Nothing</c> in Visual Basic) for local machine.
        /// </param>
        /// <param name="serverClass">
        /// OPC server class name or CLSID.
        /// </param>
        /// <param name="itemId">
        /// Item ID of the OPC item.
        /// </param>
        /// <param name="requestedUpdateRate">
        /// Requested update rate (in milliseconds) for the group.
        /// </param>
        /// <param name="percentDeadband">
        /// The percent deadband.
        /// </param>
        ///
        /// <returns>
        /// DAItemChangedObservable object instantiated with the specified values.
        /// </returns>
        ///
        [NotNull]
        public static DAItemChangedObservable<TValue> Create<TValue>(
            [NotNull] string machineName, [NotNull] string serverClass, [NotNull] string itemId, int requestedUpdateRate, float percentDeadband)
        {
            #region Contract

            ContractUtils.RequiresNotNull(machineName, "machineName");
            ContractUtils.RequiresNotNull(serverClass, "serverClass");
            ContractUtils.RequiresNotNull(itemId, "itemId");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidUpdateRate(requestedUpdateRate), "requestedUpdateRate");
            Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidPercentDeadband(percentDeadband), "percentDeadband");
            ContractUtils.EnsuresNotNullResult();

            #endregion

            // The deadband goes into the group parameters, so it applies to the whole group the
            // item is placed in.
            var groupParameters = new DAGroupParameters(requestedUpdateRate) { PercentDeadband = percentDeadband };
            var result = Create<TValue>(new ServerDescriptor(machineName, serverClass), new DAItemDescriptor(itemId), groupParameters);

            #region Contract

            ContractUtils.ValidateResult(result);

            #endregion

            return result;
        }

        #endregion
    }

    /// <summary>
    /// Represents a reactive OPC DA item.
    /// </summary>
    ///
    [Serializable]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public sealed partial class DAItemChangedObservable<TValue> : DAClientReactive, IObservable<EasyDAItemChangedEventArgs<TValue>>
    {
        #region Construction and Destruction

        public DAItemChangedObservable()
            : this(
                DefaultClientSelector, DefaultAliasProvider, Enumerable.Empty<DAItemGroupArguments>())
        {
            // This contructor is required for XmlSerializer.
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public DAItemChangedObservable([NotNull] DAItemChangedObservable<TValue> itemChangedObservable)
            : base(itemChangedObservable)
        {
            #region Contract

            ContractUtils.RequiresNotNull(itemChangedObservable, "itemChangedObservable");

            #endregion

            // This copies each non-null entry through its own copy constructor, so the clone
            // shares no argument objects with the source. Null entries are dropped, so a source
            // holding nulls yields a shorter clone that does not compare equal to it.
            Arguments = new Collection<DAItemGroupArguments>(
                (from aArguments in itemChangedObservable.Arguments
                where aArguments != null
                select new DAItemGroupArguments(aArguments)).ToList());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemChangedObservable{TValue}"/> class from serialization data.
        /// </summary>
        /// <param name="info">
        /// A System.Runtime.Serialization.SerializationInfo object containing the information required to serialize the <see cref="DAItemChangedObservable{TValue}"/> object.
        /// </param>
        /// <param name="context">
        /// A System.Runtime.Serialization.StreamingContext object containing the source and destination of the serialized stream associated with the <see cref="DAItemChangedObservable{TValue}"/> object.
        /// </param>
        ///
        private DAItemChangedObservable(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            #region Contract

            ContractUtils.RequiresNotNull(info, "info");

            #endregion

            // Reads back the arguments GetObjectData writes. Because we specified this constructor, we need
            // OnDeserializedMethod() now.
            Arguments = (Collection<DAItemGroupArguments>) info.GetValue("Arguments", typeof(Collection<DAItemGroupArguments>));
        }

        #endregion

        private bool _constructed;

        #region Public Operators

        public static bool operator ==(
            [CanBeNull] DAItemChangedObservable<TValue> left, [CanBeNull] DAItemChangedObservable<TValue> right)
        {
            // This also covers both operands being null, which count as equal.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            // The casts to object keep these null tests from calling this operator again and
            // recursing.
            if ((object) left == null || (object) right == null)
            {
                return false;
            }

            // Both operands are non-null here, so instance Equals decides.
            return left.Equals(right);
        }

        public static bool operator !=(
            [CanBeNull] DAItemChangedObservable<TValue> left, [CanBeNull] DAItemChangedObservable<TValue> right)
        {
            return !(left == right);
        }

        #endregion

        #region Public Properties

        [Description(
            "For each OPC item, contains its OPC server and item descriptors, and OPC group parameters.")]
        [NotNull]
        public Collection<DAItemGroupArguments> Arguments { get; private set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Determines whether the specified DAItemChangedObservable object equals this DAItemChangedObservable object.
        /// </summary>
        /// <param name="other">
        /// The DAItemChangedObservable object to compare against this DAItemChangedObservable object.
        /// </param>
        ///
        /// <returns>
        /// Whether the two objects are equal.
        /// </returns>
        ///
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public bool Equals([CanBeNull] DAItemChangedObservable<TValue> other)
        {
            // The cast to object makes this a reference null test rather than a call to the
            // overloaded operator.
            if ((object) other == null)
            {
                return false;
            }

            // SequenceEqual is order-sensitive, so the same entries in a different order are not
            // equal. It compares each pair of entries with their own Equals.
            return
                base.Equals(other)
                    && Arguments.SequenceEqual(other.Arguments);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            // Check that it really is the same type
            if (GetType() != obj.GetType())
            {
                return false;
            }

            // This runs the typed Equals, which adds the base comparison and the Arguments
            // comparison.
            return Equals((DAItemChangedObservable<TValue>) obj);
        }

        public override int GetHashCode()
        {
            // The element hash ignores order, while Equals respects it. This stays consistent
            // because equal sequences always produce equal order-free hashes. XOR with 0 leaves
            // the value unchanged.
            return
                base.GetHashCode()
                    // HashCodeOfElements() does not apply order, no need to compute order hash here
                    ^ Arguments.HashCodeOfElements()
                    ^ 0;
        }

        #endregion

        public override object Clone()
        {
            // Returns a deep copy built by the copy constructor, so changing the clone's Arguments
            // never affects this instance.
            return DeepClone();
        }

        #region Implementation of interface IObservable<out EasyDAItemChangedEventArgs<TValue>>

        /// <summary>
        /// Notifies the provider that an observer is to receive notifications.
        /// </summary>
        /// <param name="observer">
        /// The object that is to receive notifications.
        /// </param>
        /// <returns>
        /// A reference to an interface that allows observers to stop receiving notifications before
        ///             the provider has finished sending them.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public IDisposable Subscribe(IObserver<EasyDAItemChangedEventArgs<TValue>> observer)
        {
            #region Contract

            NoContract.RequiresNotNull(observer, "observer");

            #endregion

            // Select is lazy and every enumeration builds new subscription arguments with new
            // handlers. The ToArray call below runs it exactly once per Subscribe call.
            IEnumerable<EasyDAItemSubscriptionArguments> itemSubscriptionArgumentsCollection =
                Arguments.Select(
                    args => CreateItemSubscriptionArguments(observer, args));
            // Each Subscribe call obtains its own client. The subscription returned below owns it
            // until that subscription is disposed.
            IEasyDAClient client = ObtainClient();
            try
            {
                // One handle is returned per item, and all of them are released together when the
                // subscription is disposed.
                int[] handles = client.SubscribeMultipleItems(itemSubscriptionArgumentsCollection.ToArray());
                return new DAItemSubscription<TValue>(this, client, observer, handles);
            }
            catch (Exception)
            {
                // If subscribing fails, the client (which the provider made for this call) is disposed
                // before the original exception is rethrown with "throw;", which keeps its stack trace.
                (client as IDisposable)?.Dispose();
                throw;
            }
        }

        #endregion

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            #region Contract

            NoContract.RequiresNotNull(info, "info");

            #endregion

            base.GetObjectData(info, context);
            // The key name "Arguments" is part of the binary format, so existing serialized data
            // depends on it.
            info.AddValue("Arguments", Arguments);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            #region Contract

            NoContract.RequiresNotNull(reader, "reader");

            #endregion

            base.ReadXmlElement(reader);
            // The list is cleared before reading so that, when no Arguments element is present,
            // the result is empty. This matches WriteXmlElement, which skips an empty list.
            Arguments.Clear();

            if (reader.IsStartElement("Arguments", XmlNs))
            {
                // This replaces the collection instance instead of filling the existing one.
                // References taken earlier to the old collection do not see the loaded items.
                Arguments = reader.DeserializeNotNull<Collection<DAItemGroupArguments>>("Arguments", XmlNs);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            #region Contract

            NoContract.RequiresNotNull(writer, "writer");

            #endregion

            base.WriteXmlElement(writer);
            // An empty list writes no element at all. Reading it back still gives an empty list
            // because ReadXmlElement clears first.
            if (ShouldSerializeArguments())
            {
                writer.Serialize("Arguments", XmlNs, Arguments);
            }
        }

        #region Private Methods

        private bool ShouldSerializeArguments()
        {
            return Arguments.Count != 0;
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                #region Contract

                ContractUtils.EnsuresNotNullResult();

                #endregion

                // Reading and writing both use this namespace, so changing it stops existing XML
                // from loading the Arguments element.
                const string result = "http://schemas.example/EasyOPC/DAReactive/2012/05/15";

                return result;
            }
        }

        [NotNull]
        private DAItemChangedObservable<TValue> DeepClone()
        {
            #region Contract

            ContractUtils.EnsuresNotNullResult();

            #endregion

            var result = new DAItemChangedObservable<TValue>(this);

            #region Contract

            ContractUtils.ValidateResult(result);

            #endregion

            return result;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        private EasyDAItemSubscriptionArguments CreateItemSubscriptionArguments(
            [NotNull]
            IObserver<EasyDAItemChangedEventArgs<TValue>> observer, [NotNull] DAItemGroupArguments itemGroupArguments)
        {
            #region Contract

            ContractUtils.RequiresNotNull(observer, "observer");
            ContractUtils.RequiresNotNull(itemGroupArguments, "itemGroupArguments");
            ContractUtils.EnsuresNotNullResult();

            #endregion

            // The typed callback ignores the sender and forwards each change to the observer on
            // whatever thread raises it. It also keeps the observer referenced for as long as the
            // subscription arguments live.
            var result = new EasyDAItemSubscriptionArguments<TValue>(itemGroupArguments, (c, e) => observer.OnNext(e));

            #region Contract

            ContractUtils.ValidateResult(result);

            #endregion

            return result;
        }

        /// <summary>
        /// Runs when the entire object graph has been deserialized.
        /// </summary>
        /// <param name="context">
        /// A <see cref="StreamingContext"/> structure containing contextual information for serialization.
        /// </param>
        /// <remarks>
        /// This method does not run when the object is deserialized using an XmlSerializer.
        /// </remarks>
        ///
        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // The method OnDeserializedMethod() runs when deserialized by BinaryFormatter. The constructor runs
            // when deserialized by XmlSerializer.
            _constructed = true;
        }

        #endregion
    }

#if false // An older copy of DAItemSubscription<TValue> on the older base; 015's newer copy is built.
    /// <summary>
    /// Represents the subscription to an OPC item.
    /// </summary>
    ///
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class DAItemSubscription<TValue> : IDisposable
    {
        private bool _disposed;

        #region Construction and Destruction

        public DAItemSubscription(
            [NotNull] DAReactive reactive, [NotNull] EasyDAClient client,
            [NotNull] IObserver<EasyDAItemChangedEventArgs<TValue>> observer, [NotNull] IEnumerable<int> handles)
        {
            #region Contract

            ContractUtils.RequiresNotNull(reactive, "reactive");
            ContractUtils.RequiresNotNull(client, "client");
            ContractUtils.RequiresNotNull(observer, "observer");
            ContractUtils.RequiresNotNull(handles, "handles");

            #endregion

            Reactive = reactive;
            Client = client;
            Observer = observer;
            // The subscription takes over the client here, and Dispose later hands it back to the
            // reactive object.
            Handles = handles;
        }

        /// <summary>
        ///   Finalizer.
        /// </summary>
        ~DAItemSubscription()
        {
            // The finalizer runs the same release steps as Dispose, with the disposing flag set to
            // false.
            Dispose(false);
        }

        #endregion

        #region Public Methods

        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Public Properties

        [NotNull]
        public EasyDAClient Client { get; private set; }

        [NotNull]
        public IEnumerable<int> Handles { get; private set; }

        [NotNull]
        public IObserver<EasyDAItemChangedEventArgs<TValue>> Observer { get; private set; }

        [NotNull]
        public DAReactive Reactive { get; private set; }

        #endregion

        #region Protected Methods

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes a repeated Dispose do nothing once the steps have finished.
            if (!_disposed)
            {
                // unsubscribe from items
                Client.UnsubscribeMultipleItems(Handles);

                // The handles are released first, so the client goes back to the reactive object
                // with no item subscriptions left on it.
                Reactive.ReturnClient(Client);

                // propagate OnCompleted to the reactor
                Observer.OnCompleted();

                // set marker
                _disposed = true;
            }
        }

        #endregion

        #region Contract Methods

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // These invariants hold from construction onward because the constructor requires
            // every argument to be non-null and only private setters assign them.
            Contract.Invariant(Client != null);
            Contract.Invariant(Handles != null);
            Contract.Invariant(Observer != null);
            Contract.Invariant(Reactive != null);
        }

        #endregion
    }
#endif
}
