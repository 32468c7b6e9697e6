using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel
{
    /// <summary>
    /// Provides data for the <see cref="IEasyUASubscriber.DataSetMessage"/> event.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._EasyUADataSetMessageEventArgs))]
    [ComVisible(true)]
    [Description("Provides data for the IEasyUASubscriber.DataSetMessage event.")]
    [Designable]
    [DisplayName("AlleRo DataSet Message Event Arguments")]
    [Guid("AB4ADB6F-E7CC-4FEB-91FF-A2A84E738B13")]
    public class EasyUADataSetMessageEventArgs : EasyUAPubSubMessageEventArgs, ComTypes._EasyUADataSetMessageEventArgs
    {
        //=== Constructors, destructors

        #region <<Constructors, destructors>> -------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUADataSetMessageEventArgs"/> class.
        /// </summary>
        public EasyUADataSetMessageEventArgs()
        {
            // The default constructor never touches the base locators, so PubSubLocators stays at
            // UAPubSubLocators.Null and both DataSetHeader and DataSetData read as null until one
            // is assigned.
            _arguments = EasyUASubscribeDataSetArguments.Default;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUADataSetMessageEventArgs"/> class, by copying
        /// all the properties from the specified object.
        /// </summary>
        /// <param name="eventArgs">An object to copy the properties from. Cannot be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="eventArgs"/> parameter is <c>null</c>.
        /// </exception>
        public EasyUADataSetMessageEventArgs([NotNull] EasyUADataSetMessageEventArgs eventArgs)
            : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
        {
            // The arguments are copied rather than shared, so a clone and its source can change
            // their subscription arguments independently; the base constructor has already copied
            // the locators and the resolved descriptor.
            _arguments = new EasyUASubscribeDataSetArguments(eventArgs.Arguments);
        }

        /// <summary>
        /// Initializes a new instance of the type <see cref="EasyUADataSetMessageEventArgs"/> by using values provided
        /// as arguments.
        /// </summary>
        /// <param name="arguments">Arguments supplied to the event.</param>
        public EasyUADataSetMessageEventArgs([NotNull] EasyUASubscribeDataSetArguments arguments)
        {
            // This constructor leaves the operation result and locators at their base defaults, so
            // only the arguments carry information.
            Always.RequiresNotNull(arguments, nameof(arguments));
            // The caller's instance is stored as is, so later changes to it show through this
            // object.
            _arguments = arguments;
        }

        /// <summary>
        /// Initializes a new instance of the type <see cref="EasyUADataSetMessageEventArgs"/> by using values provided
        /// as arguments.
        /// </summary>
        /// <param name="operationResult">Result of the operation associated with the event.</param>
        /// <param name="subscribeDataSetArguments">Arguments that were used to subscribe to the dataset.</param>
        /// <param name="resolvedDataSetSubscriptionDescriptor">Resolved dataset subscription descriptor, if available.</param>
        /// <param name="pubSubLocators">Data set locators.</param>
        /// <exception cref="ArgumentNullException">
        /// One of the parameters is <c>null</c>.
        /// </exception>
        public EasyUADataSetMessageEventArgs(
            [NotNull] OperationResult operationResult,
            [NotNull] EasyUASubscribeDataSetArguments subscribeDataSetArguments,
            [CanBeNull] UADataSetSubscriptionDescriptor resolvedDataSetSubscriptionDescriptor,
            [NotNull] UAPubSubLocators pubSubLocators)
            : base(
                Always.PassThroughNonNull(operationResult, nameof(operationResult)),
                resolvedDataSetSubscriptionDescriptor,
                Always.PassThroughNonNull(pubSubLocators, nameof(pubSubLocators)))
        {
            // The base constructor has already checked the operation result and the locators, so
            // only the arguments are left to check here.
            Always.RequiresNotNull(subscribeDataSetArguments, nameof(subscribeDataSetArguments));

            // The caller's arguments object is kept by reference and not copied.
            _arguments = subscribeDataSetArguments;
        }

        #endregion

        //=== Operators

        #region <<Operators>> -----------------------------------------------------------------------------------------

        /// <summary>
        /// Determines whether two specified object have the same value.
        /// </summary>
        public static bool operator ==([CanBeNull] EasyUADataSetMessageEventArgs left, [CanBeNull] EasyUADataSetMessageEventArgs right)
        {
            // object.Equals handles null on either side and then calls the virtual Equals, so two
            // nulls compare equal and a null never equals an instance.
            return object.Equals(left, right);
        }

        /// <summary>
        /// Determines whether two specified have different values.
        /// </summary>
        public static bool operator !=([CanBeNull] EasyUADataSetMessageEventArgs left, [CanBeNull] EasyUADataSetMessageEventArgs right)
        {
            // This stays the exact negation of the == operator.
            return !object.Equals(left, right);
        }

        #endregion

        //=== Own Public Instance Properties

        #region <<Own Public Instance Properties>> --------------------------------------------------------------------

        /// <summary>
        /// Gets or sets arguments that were used to subscribe to the dataset.
        /// </summary>
        /// <value>
        /// Arguments that were used to subscribe to the dataset. The default is <see cref="EasyUASubscribeDataSetArguments.Default"/>.
        /// </value>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="value"/> is <c>null</c>.
        /// </exception>
        [Description("Holds arguments that were used to subscribe to the dataset.")]
        [DisplayName("Arguments")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyUASubscribeDataSetArguments Arguments
        {
            // Never null: every constructor and the setter reject null.
            [Pure] get { return _arguments; }
            set
            {
                // Null is rejected; to go back to the default, assign
                // EasyUASubscribeDataSetArguments.Default.
                _arguments = Always.PassThroughNonNull(value, nameof(value));
            }
        }

        /// <summary>
        /// Gets or sets the dataset data, or <c>null</c> if not available.
        /// </summary>
        [Description("Contains the received dataset data.")]
        [DisplayName("Dataset Data")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        [IgnoreDataMember]
        [XmlIgnore]
        public UADataSetData DataSetData
        {
            // This is a typed view over DataSetHeader and has no storage of its own. It is null
            // when the header is null or is a header of another type.
            [Pure] get { return DataSetHeader as UADataSetData; }
            // Assigning null here also clears DataSetHeader, which puts the locators back to
            // UAPubSubLocators.Null.
            set { DataSetHeader = value; }
        }

        /// <summary>
        /// Gets or sets the dataset header, or <c>null</c> if not available.
        /// </summary>
        [Description("Contains the received dataset header.")]
        [DisplayName("Dataset Header")]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public UADataSetHeader DataSetHeader
        {
            // The header is stored in the base PubSubLocators, so it is null whenever the locators
            // are not a UADataSetHeader, including UAPubSubLocators.Null.
            [Pure] get { return PubSubLocators as UADataSetHeader; }
            // Null is mapped to UAPubSubLocators.Null because the base setter rejects null; the
            // base validation still runs on a non-null value.
            set { PubSubLocators = value ?? UAPubSubLocators.Null; }
        }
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
            // Note that an instance with a null operand returns false before any cast.
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so a subclass instance never equals a base instance
            // even when their fields match.
            if (obj.GetType() != GetType())
                return false;

            // The cast cannot fail here because the type check above has passed.
            return Equals((EasyUADataSetMessageEventArgs) obj);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // The result can overflow, so unchecked lets it wrap. For example, a base hash of 10
            // gives 3970, which is then XORed with the arguments hash.
            unchecked
            {
                // ReSharper disable NonReadonlyMemberInGetHashCode
                return (base.GetHashCode()*397) ^ _arguments.GetHashCode();
                // ReSharper restore NonReadonlyMemberInGetHashCode
            }
        }

        /// <inheritdoc/>
        public override object Clone()
        {
            // The clone is made through the copy constructor, which copies the arguments, locators
            // and resolved descriptor.
            return DeepClone();
        }
        #endregion

        //=== ComTypes._EasyUADataSetMessageEventArgs Members

        #region <<ComTypes._EasyUADataSetMessageEventArgs Members>> ---------------------------------------------------

        /// <summary>
        /// Gets the string representation of the event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._EasyUADataSetMessageEventArgs.DisplayString => ToString();

        /// <summary>
        /// This explicit implementation lets COM clients read the runtime type, because
        /// object.GetType is not exposed through the interface.
        /// </summary>
        Type ComTypes._EasyUADataSetMessageEventArgs.GetType()
        {
            return base.GetType();
        }
        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="EasyUADataSetMessageEventArgs"/> is equal to the current object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="EasyUADataSetMessageEventArgs"/> is equal to the current <see cref="EasyUADataSetMessageEventArgs"/>; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals([NotNull] EasyUADataSetMessageEventArgs other)
        {
            // The public Equals overload ensures other is never null here.
            Always.RequiresNotNull(other, nameof(other));

            // The base comparison covers the locators, the resolved descriptor and the operation
            // data; only the arguments are added here.
            return base.Equals(other) && _arguments.Equals(other._arguments);
        }

        // === Private part

        #region <<Private part>> --------------------------------------------------------------------------------------

        /// <summary>
        /// Indicates whether there is non-default data set data available.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool HasDataSetData => DataSetData is not null;

        /// <summary>
        /// Indicates whether there is non-default data set header available.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool HasDataSetHeader => DataSetHeader is not null;

        /// <summary>
        /// Makes a deep clone of this object.
        /// </summary>
        /// <returns>Deep clone of this object.</returns>
        [NotNull]
        private EasyUADataSetMessageEventArgs DeepClone()
        {
            // The copy constructor copies the arguments and the base copy constructor copies the
            // locators and descriptor, so the clone shares none of these with the source.
            return new EasyUADataSetMessageEventArgs(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// This pairs with ShouldSerializeArguments in the System.ComponentModel
        /// Reset/ShouldSerialize naming pattern, so designers can restore the default.
        /// </summary>
        private void ResetArguments()
        {
            Arguments = EasyUASubscribeDataSetArguments.Default;
        }

        /// <summary>
        /// This uses the overloaded operator, so the comparison is by value and not by reference.
        /// </summary>
        private bool ShouldSerializeArguments()
        {
            return Arguments != EasyUASubscribeDataSetArguments.Default;
        }

        /// <summary>
        /// DataSetData is shown only when the locators really hold dataset data.
        /// </summary>
        [UsedImplicitly]
        private bool ShouldShowDataSetData()
        {
            return HasDataSetData;
        }

        // ReSharper disable once UnusedMember.Local
        [UsedImplicitly]
        private bool ShouldShowDataSetHeader()
        {
            // When data is present it already covers the header view, so the header is shown only
            // when there is a header that is not data.
            return HasDataSetHeader && !HasDataSetData;
        }

        #endregion

        //=== Private Instance Fields

        #region <<Private Instance Fields>> --------------------------------------------------------------------------

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUASubscribeDataSetArguments _arguments;

        #endregion
    }
}
