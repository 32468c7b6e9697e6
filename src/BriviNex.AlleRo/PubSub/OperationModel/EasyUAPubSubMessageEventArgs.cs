using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
    /// <summary>
    /// Provides common data for OPC UA PubSub events.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._EasyUAPubSubMessageEventArgs))]
    [ComVisible(false)]
    [Description("Provides common data for OPC UA PubSub events.")]
    [Designable]
    [DisplayName("AlleRo PubSub Message Event Arguments")]
    [Guid("822D80F3-7994-4A99-A999-703F38AA2B46")]
    public abstract class EasyUAPubSubMessageEventArgs : OperationEventArgs, ComTypes._EasyUAPubSubMessageEventArgs
    {
        //=== Constructors, destructors

        #region <<Constructors, destructors>> -------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAPubSubMessageEventArgs"/> class.
        /// </summary>
        protected EasyUAPubSubMessageEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAPubSubMessageEventArgs"/> class, by copying
        /// all the properties from the specified object.
        /// </summary>
        /// <param name="eventArgs">An object to copy the properties from. Cannot be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="eventArgs"/> parameter is <c>null</c>.
        /// </exception>
        protected EasyUAPubSubMessageEventArgs([NotNull] EasyUAPubSubMessageEventArgs eventArgs)
            : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
        {
            // The locators are cloned so the copy and the source do not share a mutable locator
            // object.
            _pubSubLocators = eventArgs.PubSubLocators.TypedClone();
            // A null descriptor stays null; a non-null one is copied through its copy constructor.
            ResolvedDataSetSubscriptionDescriptor = eventArgs.ResolvedDataSetSubscriptionDescriptor is null? null: new UADataSetSubscriptionDescriptor(eventArgs.ResolvedDataSetSubscriptionDescriptor);
        }

        /// <summary>
        /// Initializes a new instance of the type <see cref="EasyUAPubSubMessageEventArgs"/> by using values provided
        /// as arguments.
        /// </summary>
        /// <param name="operationResult">Result of the operation associated with the event.</param>
        /// <param name="resolvedDataSetSubscriptionDescriptor">Data set subscription descriptor, if available.</param>
        /// <param name="pubSubLocators">Data set locators.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="operationResult"/> or <paramref name="pubSubLocators"/> parameter is <c>null</c>.
        /// </exception>
        protected EasyUAPubSubMessageEventArgs(
            [NotNull] OperationResult operationResult,
            [CanBeNull] UADataSetSubscriptionDescriptor resolvedDataSetSubscriptionDescriptor,
            [NotNull] UAPubSubLocators pubSubLocators)
            : base(Always.PassThroughNonNull(operationResult, nameof(operationResult)))
        {
            // This check runs before the virtual validation, so an override never receives null.
            Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));
            // ValidatePubSubLocators is virtual and is called from the constructor before the
            // subclass constructor body runs, so an override must not rely on subclass fields.
            ValidatePubSubLocators(pubSubLocators);
            _pubSubLocators = pubSubLocators;
            ResolvedDataSetSubscriptionDescriptor = resolvedDataSetSubscriptionDescriptor;
        }

        #endregion

        //=== Operators

        #region <<Operators>> -----------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether two specified object have the same value.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyUAPubSubMessageEventArgs left, [CanBeNull] EasyUAPubSubMessageEventArgs right)
        {
            // This compares by value through the virtual Equals, and null is handled on both
            // sides.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified have different values.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyUAPubSubMessageEventArgs left, [CanBeNull] EasyUAPubSubMessageEventArgs right)
        {
            return !object.Equals(left, right);
        }
        #endregion

        //=== Own Public Instance Properties

        #region <<Own Public Instance Properties>> --------------------------------------------------------------------

        /// <summary>
        /// Gets or sets pair subscription locators that were used to create the event.
        /// </summary>
        /// <value>
        /// Pair subscription locators that were used to create the event. The default is <see cref="UAPubSubLocators.Null"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="value" /> is <c>null</c>.
        /// </exception>
        [Description("Contains the PubSub locators for this event.")]
        [DisplayName("PubSub Locators")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAPubSubLocators PubSubLocators
        {
            // Never null: the field initializer, the constructors and the setter all guarantee a
            // value.
            [Pure] get { return _pubSubLocators; }
            set
            {
                // Null is rejected here; assign UAPubSubLocators.Null to clear.
                Always.RequiresNotNull(value, nameof(value));
                // A subclass may reject locator types it does not support, and it throws before
                // the field changes.
                ValidatePubSubLocators(value);
                _pubSubLocators = value;
            }
        }

        /// <summary>
        /// Gets or sets the resolved dataset subscription descriptor, if any.
        /// </summary>
        [Description("Contains the resolved dataset subscription descriptor, if available.")]
        [DisplayName("Resolved Dataset Subscription Descriptor")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public UADataSetSubscriptionDescriptor ResolvedDataSetSubscriptionDescriptor { get; set; }
        #endregion

        //=== Overridden Instance Methods

        #region <<Overridden Instance Methods>> -----------------------------------------------------------------------

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the specified object is equal to the current object; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Null never equals an instance.
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so instances of different subclasses are never
            // equal.
            if (obj.GetType() != GetType())
                return false;

            return Equals((EasyUAPubSubMessageEventArgs) obj);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Each step multiplies by 397 and XORs; unchecked lets overflow wrap. A null
            // descriptor adds 0.
            unchecked
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                return ((base.GetHashCode()*397) ^ _pubSubLocators.GetHashCode()) * 397 ^ (ResolvedDataSetSubscriptionDescriptor?.GetHashCode() ?? 0);
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // The locators are left out of the text when they are UAPubSubLocators.Null.
            string result = base.ToString();
            if (PubSubLocators != UAPubSubLocators.Null)
                result += @"; " + PubSubLocators;
            return result;
        }
        #endregion

        //=== ComTypes._EasyUAPubSubMessageEventArgs Members

        #region <<ComTypes._EasyUAPubSubMessageEventArgs Members>> ----------------------------------------------------

        /// <summary>
        /// Gets the string representation of the event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUAPubSubMessageEventArgs.DisplayString => ToString();

        /// <summary>
        /// This explicit implementation gives COM clients the runtime type.
        /// </summary>
        Type ComTypes._EasyUAPubSubMessageEventArgs.GetType()
        {
            return base.GetType();
        }
        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="EasyUAPubSubMessageEventArgs"/> is equal to the current object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="EasyUAPubSubMessageEventArgs"/> is equal to the current <see cref="EasyUAPubSubMessageEventArgs"/>; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals([NotNull] EasyUAPubSubMessageEventArgs other)
        {
            // The public Equals overload ensures other is never null here.
            Always.RequiresNotNull(other, nameof(other));

            // The static object.Equals is used so that a null descriptor on both sides counts as
            // equal.
            return base.Equals(other) && Equals(_pubSubLocators, other._pubSubLocators) && Equals(ResolvedDataSetSubscriptionDescriptor, other.ResolvedDataSetSubscriptionDescriptor);
        }

        /// <summary>
        /// Validates whether the specified data set locators are valid for this event.
        /// </summary>
        /// <param name="pubSubLocators">Locators to be validated.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="pubSubLocators"/> is not valid for this event.
        /// </exception>
        protected virtual void ValidatePubSubLocators([NotNull] UAPubSubLocators pubSubLocators)
        {
            // This base check only rejects null; overrides add rules about the locator type.
            Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));
        }

        // === Private part

        #region <<Private part>> --------------------------------------------------------------------------------------

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// This pairs with ShouldSerializePubSubLocators for designer reset and persistence.
        /// </summary>
        private void ResetPubSubLocators()
        {
            PubSubLocators = UAPubSubLocators.Null;
        }

        /// <summary>
        /// The comparison uses the overloaded operator, so any value-equal Null locators are
        /// treated as default.
        /// </summary>
        private bool ShouldSerializePubSubLocators()
        {
            return PubSubLocators != UAPubSubLocators.Null;
        }


        // ReSharper disable once UnusedMember.Local
        [UsedImplicitly]
        private bool ShouldShowPubSubLocators()
        {
            // Only plain locators are shown here; subtypes such as a header are shown through the
            // subclass properties.
            return PubSubLocators.GetType() == typeof(UAPubSubLocators);
        }
        #endregion

        //=== Private Instance Fields

        #region <<Private Instance Fields>> --------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAPubSubLocators _pubSubLocators = UAPubSubLocators.Null;
        #endregion
    }
}
