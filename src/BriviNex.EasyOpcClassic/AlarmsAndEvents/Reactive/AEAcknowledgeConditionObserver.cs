using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.Extensions;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Reactive
{
    /// <summary>
    /// Push-based notification receiver (observer) that acknowledges OPC-A&amp;E conditions.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    #region Design-Time Attributes

    [System.ComponentModel.Description("Push-based notification receiver (observer) that acknowledges OPC-A&E conditions.")]
    [System.ComponentModel.DisplayName("OPC-A&E Acknowledge Condition Observer")]
    [BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.Reactive.AEAcknowledgeConditionObserverInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    public sealed class AEAcknowledgeConditionObserver : AEClientReactive,
        IObserver<AEAcknowledgeConditionArguments>
    {
        /// <summary>
        /// Client used for acknowledging the conditions; obtained on the first notification.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEasyAEClient? _client;

        /// <summary>
        /// Object used for locking the serialization regions (critical sections) of some properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Creates an instance of <b>AEAcknowledgeConditionObserver</b> class.
        /// </summary>
        public AEAcknowledgeConditionObserver()
            : this(DefaultClientSelector, DefaultAliasProvider)
        {
        }

        /// <summary>
        /// Creates an instance of <b>AEAcknowledgeConditionObserver</b> class with the specified properties/features.
        /// </summary>
        /// <param name="clientSelector">
        /// EasyAEClient instance selector.
        /// </param>
        /// <param name="aliasProvider">
        /// Alias provider that will be used for aliasing of all the individual server objects which
        /// need one (such as <see cref="AEServer"/>, for example).
        /// </param>
        public AEAcknowledgeConditionObserver([NotNull] EasyAEClientSelector clientSelector, [NotNull] IAliasProvider aliasProvider)
            : base(Always.PassThroughNonNull(clientSelector, nameof(clientSelector)), Always.PassThroughNonNull(aliasProvider, nameof(aliasProvider)))
        {
        }

        /// <summary>
        /// Copy constructor for cloning; clones all settable properties.
        /// </summary>
        /// <remarks>
        /// To be used by the <see cref="M:BriviNex.EasyOpc.AlarmsAndEvents.Reactive.AEAcknowledgeConditionObserver.DeepClone"/> method.
        /// </remarks>
        public AEAcknowledgeConditionObserver([NotNull] AEAcknowledgeConditionObserver acknowledgeConditionObserver)
            : base(Always.PassThroughNonNull(acknowledgeConditionObserver, nameof(acknowledgeConditionObserver)))
        {
        }

        /// <summary>
        /// Specialized constructor for use only by derived class (deserialization).
        /// </summary>
        /// <param name="info">
        /// Serialization information.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        private AEAcknowledgeConditionObserver([NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Static equality operator. Two objects are considered equal if their <see cref="M:BriviNex.EasyOpc.AlarmsAndEvents.Reactive.AEAcknowledgeConditionObserver.Equals(BriviNex.EasyOpc.AlarmsAndEvents.Reactive.AEAcknowledgeConditionObserver)"/> methods returns true.
        /// </summary>
        public static bool operator ==(AEAcknowledgeConditionObserver? left, AEAcknowledgeConditionObserver? right)
        {
            // Reference equality covers two nulls and the same instance before any property
            // comparison.
            if (ReferenceEquals(left, right))
                return true;
            if (left is null || right is null)
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Static inequality operator. Uses instances's <see cref="op_Equality"/> method.
        /// </summary>
        public static bool operator !=(AEAcknowledgeConditionObserver? left, AEAcknowledgeConditionObserver? right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Creates an instance of <b>AEAcknowledgeConditionObserver</b> class.
        /// </summary>
        #region Design-Time Attributes

        /// <title>AEAcknowledgeConditionObserver Constructors</title>
        #endregion
        [NotNull]
        public static AEAcknowledgeConditionObserver Create()
        {
            return new AEAcknowledgeConditionObserver(DefaultClientSelector, DefaultAliasProvider);
        }

        /// <summary>
        /// Object equality. Two objects are considered equal if their properties are same.
        /// </summary>
        /// <param name="obj">
        /// Object to compare this instance with.
        /// </param>
        public override bool Equals(object? obj)
        {
            // ReSharper disable once TryCastAlwaysSucceeds
            if (obj is null || GetType() != obj.GetType())
                return false;
            // The cast cannot fail because the exact runtime types were compared above.
            var other = (AEAcknowledgeConditionObserver)obj;
            return Equals(other);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        
        #region Design-Time Attributes

        /// <exclude/>
        #endregion
        public override int GetHashCode()
        {
            // Only the base state enters the hash, matching Equals, which also compares base state
            // only.
            return base.GetHashCode();
        }

        #region Cloning

        /// <summary>
        /// Performs cloning of the object.
        /// </summary>
        /// <returns>
        /// Copy of the object on which the method is invoked.
        /// </returns>
        /// <remarks>
        /// Clones the settable properties of the class.
        /// </remarks>
        public override object Clone()
        {
            // ReSharper disable once PossibleNullReferenceException
            return DeepClone();
        }

        #endregion

        // -------------- IObserver implementation --------------

        /// <summary>
        /// Provides the observer with new data.
        /// </summary>
        /// <param name="value">The current notification in the form of a <see cref="T:BriviNex.EasyOpc.AlarmsAndEvents.OperationModel.AEAcknowledgeConditionArguments">record</see>.</param>
        /// <remarks>
        /// Exceptions thrown while acknowledging the condition are caught and ignored.
        /// </remarks>
        public void OnNext([NotNull] AEAcknowledgeConditionArguments value)
        {
            // A null argument is rejected before a client is obtained, so no client gets created
            // for an invalid notification.
            Always.RequiresNotNull(value, nameof(value));
            // The lock keeps concurrent first notifications from each obtaining a separate client.
            lock (_serialize) // Protect updating shared state
            {
                // The client is obtained lazily and only once; later notifications reuse it until
                // OnCompleted clears it.
                _client ??= ObtainClient();
            }

            // The acknowledgement runs outside the lock so that slow server calls from concurrent
            // notifications do not serialize on it.
            try
            {
                // This reads the field again after leaving the lock, so a concurrent OnCompleted
                // that sets it to null can lead to a NullReferenceException, which the catch below
                // then swallows.
                _client.AcknowledgeMultipleConditions(new[] { value });
            }
            // ReSharper disable once CatchAllClause
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Notifies the observer that the provider has experienced an exception while enumerating.
        /// </summary>
        /// <param name="error">
        /// An object that provides additional information about the exception.
        /// </param>
        /// <seealso cref="M:System.IObserver`1.OnError(System.Exception)"/>
        public void OnError(Exception error)
        {
            // Apart from the null check, errors from the provider are ignored and the client is
            // kept.
            Always.RequiresNotNull(error, nameof(error));
        }

        /// <summary>
        /// Notifies the observer that the provider has finished sending push-based notifications.
        /// </summary>
        /// <seealso cref="M:System.IObserver`1.OnCompleted"/>
        public void OnCompleted()
        {
            // Clearing the client makes a later OnNext obtain a new one; this is done without
            // taking the lock.
            _client = null;
        }
        #region Protected members (serialization)

        // ReSharper disable ConflictingAccessibility

        /// <summary>
        /// Performs getting value of properties for serialization.
        /// </summary>
        /// <param name="info">
        /// Serialization information.
        /// </param>
        /// <param name="context">
        /// Streaming context.
        /// </param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
        }

        // ReSharper restore ConflictingAccessibility

        #endregion
        #region Cloning helpers

        /// <summary>
        /// Returns a deep clone of the instance.
        /// </summary>
        [NotNull]
        private AEAcknowledgeConditionObserver DeepClone()
        {
            // The copy constructor copies only base-class settable state; the lazily obtained
            // client is not carried over.
            return new AEAcknowledgeConditionObserver(this);
        }
        #endregion

        /// <summary>
        /// Performs actual checking for equality.
        /// </summary>
        /// <param name="other">
        /// Other instance.
        /// </param>
        /// <returns>
        /// True if instances are equal.
        /// </returns>
        /// <remarks>
        /// Not a true override of <b>Object.Equals</b>.
        /// </remarks>
        private bool Equals([NotNull] AEAcknowledgeConditionObserver other)
        {
            // The observer adds no state of its own to compare, so equality is decided entirely by
            // the base.
            return base.Equals(other);
        }
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
