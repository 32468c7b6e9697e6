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
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Declarations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Extensions;
using BriviNex.EasyOpc.UA.Generic;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Utilities;

namespace BriviNex.EasyOpc.UA.Reactive
{
    /// <summary>
    /// Contains methods for creating instances of <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/>.
    /// </summary>
    [ComVisible(false)]
    public static class UADataChangeNotificationObservable
    {
        /// <summary>
        /// Creates an instance of <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/> from the specified
        /// monitored item arguments.
        /// </summary>
        /// <typeparam name="TValue">Type of the data value.</typeparam>
        /// <param name="args">OPC UA monitored item arguments to create the instance from.</param>
        /// <returns>
        /// The OPC monitored item reactive instance corresponding to the specified monitored item arguments.
        /// </returns>
        [NotNull]
        public static UADataChangeNotificationObservable<TValue> Create<TValue>([NotNull] UAMonitoredItemArguments
            args)
        {
            ContractUtils.RequiresNotNull(args, nameof(args));
            ContractUtils.EnsuresNotNullResult<UADataChangeNotificationObservable<TValue>>();
            // The collection initializer adds to the existing Arguments collection; the observable
            // starts with exactly one monitored item.
            return new UADataChangeNotificationObservable<TValue> {Arguments = {args}};
        }

        /// <summary>
        /// Creates an instance of <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/>
        /// from the specified OPC monitored item descriptor and subscription and monitoring parameters.
        /// </summary>
        /// <typeparam name="TValue">Type of the data value</typeparam>
        /// <param name="endpointDescriptor">OPC endpoint descriptor.</param>
        /// <param name="nodeDescriptor">OPC node descriptor.</param>
        /// <param name="monitoringParameters">OPC monitoring parameters.</param>
        /// <param name="subscriptionParameters">OPC subscription parameters.</param>
        /// <param name="state">A user state to be passed in the event arguments.</param>
        /// <returns>
        /// The OPC monitored item reactive instance corresponding to
        /// the specified OPC monitored item descriptor and subscription and monitoring parameters.
        /// </returns>
        [NotNull, SuppressMessage("Microsoft.Design", "CA1026:DefaultParametersShouldNotBeUsed")]
        public static UADataChangeNotificationObservable<TValue> Create<TValue>(
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            [NotNull] UAMonitoringParameters monitoringParameters, [NotNull] UASubscriptionParameters subscriptionParameters,
            [CanBeNull] object state = null)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            ContractUtils.RequiresNotNull(monitoringParameters, nameof(monitoringParameters));
            ContractUtils.RequiresNotNull(subscriptionParameters, nameof(subscriptionParameters));
            ContractUtils.EnsuresNotNullResult<UADataChangeNotificationObservable<TValue>>();

            return Create
                <TValue>(new UAMonitoredItemArguments(state, endpointDescriptor, nodeDescriptor, monitoringParameters,
                    subscriptionParameters));
        }

        /// <summary>
        /// Creates an instance of <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/> from the specified
        /// OPC monitored item descriptor and subscription and monitoring parameters.
        /// </summary>
        /// <typeparam name="TValue">Type of the data value.</typeparam>
        /// <param name="endpointDescriptor">OPC endpoint descriptor.</param>
        /// <param name="nodeDescriptor">OPC node descriptor.</param>
        /// <param name="samplingInterval">Sampling interval (in milliseconds).</param>
        /// <returns>
        /// The OPC monitored item reactive instance corresponding to
        /// the specified OPC monitored item descriptor and subscription and monitoring parameters.
        /// </returns>
        [NotNull]
        public static UADataChangeNotificationObservable<TValue> Create<TValue>(
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            int samplingInterval)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            // Rejects invalid sampling intervals before any monitoring parameters are built from
            // them.
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));
            ContractUtils.EnsuresNotNullResult<UADataChangeNotificationObservable<TValue>>();

            // The state records which factory built the item, so notifications can be traced back
            // to this Create overload.
            return Create
                <TValue>(endpointDescriptor, nodeDescriptor, new UAMonitoringParameters(samplingInterval),
                    UASubscriptionParameters.Default,
                    new ActionSetInfo(nameof(UADataChangeNotificationObservable<TValue>), nameof(Create)));
        }

        /// <summary>
        /// Creates an instance of <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/> from the specified
        /// OPC monitored item descriptor and subscription and monitoring parameters.
        /// </summary>
        /// <typeparam name="TValue">Type of the data value.</typeparam>
        /// <param name="endpointDescriptor">OPC endpoint descriptor.</param>
        /// <param name="nodeDescriptor">OPC node descriptor.</param>
        /// <param name="samplingInterval">Sampling interval (in milliseconds).</param>
        /// <param name="absoluteDeadbandValue">Item value's absolute deadband value.</param>
        /// <returns>
        /// The OPC monitored item reactive instance corresponding to
        /// the specified OPC monitored item descriptor and subscription and monitoring parameters.
        /// </returns>
        [NotNull]
        public static UADataChangeNotificationObservable<TValue> Create<TValue>(
            [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor,
            int samplingInterval, double absoluteDeadbandValue)
        {
            ContractUtils.RequiresNotNull(endpointDescriptor, nameof(endpointDescriptor));
            ContractUtils.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));
            Contract.Requires<ArgumentOutOfRangeException>(UAUtilities.IsValidSamplingInterval(samplingInterval));
            ContractUtils.EnsuresNotNullResult<UADataChangeNotificationObservable<TValue>>();

            // The deadband value is applied as a percent deadband, whatever the parameter name says.
            return Create
                <TValue>(endpointDescriptor, nodeDescriptor,
                    new UAMonitoringParameters(samplingInterval, new UADataChangeFilter(UADeadbandType.Percent, absoluteDeadbandValue)),
                    UASubscriptionParameters.Default,
                    new ActionSetInfo(nameof(UADataChangeNotificationObservable<TValue>), nameof(Create)));
        }
    }

    /// <summary>
    /// Observes OPC data change notifications from a set of OPC monitored items.
    /// </summary>
    /// <typeparam name="TValue">Type of the item value.</typeparam>
    [ComVisible(false), SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral" +
        ", PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Serializable]
    public sealed partial class UADataChangeNotificationObservable<TValue>: UAClientReactive,
        IObservable<EasyUADataChangeNotificationEventArgs<TValue>>
    {
        [Description(
            "For each OPC monitored item, contains its OPC endpoint and node descriptors," +
            " and subscription and monitoring parameters.")]
        [NotNull]
        public Collection<UAMonitoredItemArguments> Arguments { get; private set; }

        /// <summary>
        /// Initializes a new instance of the class to reflect another specified instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public UADataChangeNotificationObservable([NotNull] UADataChangeNotificationObservable<TValue>
            dataChangeNotificationObservable)
            : base(dataChangeNotificationObservable)
        {
            ContractUtils.RequiresNotNull(dataChangeNotificationObservable, nameof(dataChangeNotificationObservable));
            Arguments = dataChangeNotificationObservable.Arguments.Select(arguments => arguments.TypedClone()).ToCollection();
        }

        /// <summary>
        /// Initializes a new instance of the class with all serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        UADataChangeNotificationObservable([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            Arguments = (Collection<UAMonitoredItemArguments>)info.GetValue(nameof(Arguments), typeof(Collection<UAMonitoredItemArguments>));
        }

        /// <summary>
        /// Determines whether two <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/> instances are equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns><b>True</b> if the instances are equal, <b>false</b> otherwise.</returns>
        public static bool operator ==([CanBeNull]UADataChangeNotificationObservable<TValue> left,
            [CanBeNull]UADataChangeNotificationObservable<TValue> right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/> instances are not equal.
        /// </summary>
        /// <param name="left">Left operand.</param>
        /// <param name="right">Right operand.</param>
        /// <returns><b>True</b> if the instances are not equal, <b>false</b> otherwise.</returns>
        public static bool operator !=([CanBeNull] UADataChangeNotificationObservable<TValue> left,
            [CanBeNull] UADataChangeNotificationObservable<TValue> right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Determines whether the specified instance is equal to the current <see cref="UADataChangeNotificationObservable&lt;TValue&gt;"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><b>True</b> if the specified object is equal to the current object, <b>false</b> otherwise.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type check rather than "is", so a subclass instance never compares equal to
            // a base instance.
            if (obj.GetType() != GetType())
                return false;
            UADataChangeNotificationObservable<TValue> other = (UADataChangeNotificationObservable<TValue>) obj;
            return Equals(other);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UADataChangeNotificationObservable<TValue> other)
        {
            if (ReferenceEquals(null, other))
                return false;

            // Equality needs the base state to match and the arguments to match element by element
            // in the same order; the same items in a different order are not equal.
            return base.Equals(other) && Arguments.SequenceEqual(other.Arguments);
        }

        public override int GetHashCode()
        {
            // Combines element hashes, so instances equal by SequenceEqual hash alike when the
            // element hashes follow their Equals.
            return base.GetHashCode() ^ Arguments.HashCodeOfElements();
        }

        public override object Clone()
        {
            return DeepClone();
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public IDisposable Subscribe(IObserver<EasyUADataChangeNotificationEventArgs<TValue>> observer)
        {
            NoContract.RequiresNotNull(observer, nameof(observer));

            // The Select is lazy: one observer adapter per argument is built only when ToArray
            // runs below, so every Subscribe call wraps its own observer.
            IEnumerable<EasyUAMonitoredItemArguments> easyUAMonitoredItemArgumentsArray =
                Arguments.Select(args => CreateMonitoredItemArguments(observer, args));

            // Note: Should not dispose of the client here!

            IEasyUAClient client = null;
            try
            {
                // A client obtained here is disposed if subscribing fails; on success the returned
                // subscription holds it.
                client = ObtainClient();
                // All arguments are subscribed in one call; the handles come back in argument
                // order and are kept so disposal can unsubscribe exactly these items.
                int[] handles = client.SubscribeMultipleMonitoredItems(easyUAMonitoredItemArgumentsArray.ToArray());

                return new UADataChangeNotificationSubscription<TValue>(this, client, observer, handles);
            }
            catch (Exception)
            {
                // Client is still null if ObtainClient itself threw, so there is nothing to
                // dispose.
                if (client != null)
                {
                    // The provider makes a new client for each call, and this one goes to no
                    // subscription, so it is disposed here.
                    client.Dispose();
                }
                // A bare rethrow keeps the original stack trace; "throw ex" would reset it.
                throw; // throw; is necessary to preserve proper call stack
            }
        }

        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            // Arguments is the only state added on top of what the base serializes; the
            // deserializing constructor relies on the base to restore it.
            info.AddValue(nameof(Arguments), Arguments);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        EasyUAMonitoredItemArguments CreateMonitoredItemArguments(
            [NotNull] IObserver<EasyUADataChangeNotificationEventArgs<TValue>> observer,
            [NotNull] UAMonitoredItemArguments monitoredItemArguments)
        {
            ContractUtils.RequiresNotNull(observer, nameof(observer));
            ContractUtils.RequiresNotNull(monitoredItemArguments, nameof(monitoredItemArguments));
            ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArguments>();

            // Adapts the client's (sender, args) callback to the Rx observer; the sender is
            // dropped and only the event arguments reach OnNext.
            // The monitored item arguments (in reporting mode by default) carry the callback, which
            // hands each notification, typed, to the observer.
            return new EasyUAMonitoredItemArguments(
                (obj, e) => observer.OnNext(new EasyUADataChangeNotificationEventArgs<TValue>(e)), monitoredItemArguments);
        }

        [NotNull]
        UADataChangeNotificationObservable<TValue> DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UADataChangeNotificationObservable<TValue>>();

            // Each argument is cloned so the copy shares no mutable argument objects with this
            // instance.
            var easyArguments = Arguments.Select(arguments => arguments.TypedClone());
            return new UADataChangeNotificationObservable<TValue>(arguments: easyArguments.ToCollection());
        }

        bool ShouldSerializeArguments()
        {
            // An empty Arguments collection is left out of serialization.
            return Arguments.Count > 0;
        }
    }
}
