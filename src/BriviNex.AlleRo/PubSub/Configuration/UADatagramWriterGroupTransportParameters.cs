/*
 * Holds the datagram transport settings of a writer group: the base writer group state plus a
 * network address, a repeat count for network messages and a repeat delay in milliseconds that is
 * never negative. Equality covers all four parts. The hash uses the base, the delay and the count.
 * The copy constructor copies each value and clones the address, and Clone goes through it. The
 * address defaults to the ResourceAddress.Null placeholder and is never null. Designers use
 * ResetAddress and ShouldSerializeAddress to decide when to persist the address.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub.Configuration
{
    // ReSharper disable RedundantDefaultMemberInitializer

    #region Class

    /// <include file='CommonInclude.xml' path='doc/remarks/remark[@value = "UADatagramWriterGroupTransportParameters"]/*' />
    [Serializable]
    [Designable]
    [Description("Represents the datagram specific transport mapping parameters for writer groups.")]
    [DisplayName("OPC UA Datagram Writer Group Transport Parameters")]
    [Guid("D4E27A38-F07E-4DB2-A0B1-56B1746CFDA6")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._UADatagramWriterGroupTransportParameters))]
    [CLSCompliant(true)]
    [TypeConverter(typeof(ThisTypeConverter))]
    [ComVisible(true)]
    public class UADatagramWriterGroupTransportParameters : UAWriterGroupTransportParameters,
        ComTypes._UADatagramWriterGroupTransportParameters
    {
        #region Private Types

        private class ThisTypeConverter : ConvertToDefaultConstructorInstanceDescriptorTypeConverter
        {
            public ThisTypeConverter()
                : base(new ExpandableObjectConverter(), typeof(UADatagramWriterGroupTransportParameters))
            {
            }
        }
        #endregion

        #region Construction

        public UADatagramWriterGroupTransportParameters()
        {
            // do nothing
        }

        /// <summary>
        /// Copies the base state through the base copy constructor, then this class's three values.
        /// </summary>
        public UADatagramWriterGroupTransportParameters([NotNull] UADatagramWriterGroupTransportParameters datagramWriterGroupTransportParameters)
            : base(Always.PassThroughNonNull(datagramWriterGroupTransportParameters))
        {
            // Clones the address so the copy and the source don't share one address object.
            _address = datagramWriterGroupTransportParameters.Address.TypedClone();
            MessageRepeatCount = datagramWriterGroupTransportParameters.MessageRepeatCount;
            // Writes the field directly, skipping the setter's range check; the source's own
            // setter has already checked the value.
            _messageRepeatDelay = datagramWriterGroupTransportParameters.MessageRepeatDelay;
        }

        /// <summary>
        /// Copies only the base state. The address keeps its field default, ResourceAddress.Null,
        /// and the count and delay stay 0.
        /// </summary>
        public UADatagramWriterGroupTransportParameters([NotNull] UAWriterGroupTransportParameters writerGroupTransportParameters)
            : base(Always.PassThroughNonNull(writerGroupTransportParameters))
        {
        }
        #endregion

        #region API

        /// <summary>
        /// Builds a new instance on each get, so changing it never changes the next Default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UADatagramWriterGroupTransportParameters Default
        {
            get
            {
                // For non-class types, beware that Default may return a different (but identical) instance on every call.
                return new UADatagramWriterGroupTransportParameters();
            }
        }

        // ReSharper disable PossibleUnintendedReferenceComparison
        // ReSharper disable ImpureMethodCallOnReadonlyValueField
        public static bool operator ==([CanBeNull]UADatagramWriterGroupTransportParameters left,
            [CanBeNull]UADatagramWriterGroupTransportParameters right)
        {
            // The static object.Equals handles nulls, then calls the override that compares
            // address, count and delay.
            return Equals(left, right);
        }
        public static bool operator !=([CanBeNull]UADatagramWriterGroupTransportParameters left,
            [CanBeNull]UADatagramWriterGroupTransportParameters right)
        {
            return !Equals(left, right);
        }

        // ReSharper restore ImpureMethodCallOnReadonlyValueField
        // ReSharper restore PossibleUnintendedReferenceComparison
        [Description("Contains the network address information for the communication middleware.")]
        [DisplayName("Address")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        public NetworkAddress Address
        {
            // ReSharper disable ExplicitCallerInfoArgument
            get => _address;
            // PassThroughNonNull checks the value before the assignment, so a null never reaches
            // the field.
            set => _address = Always.PassThroughNonNull(value);
            // ReSharper restore ExplicitCallerInfoArgument
        }

        /// <summary>
        /// The default of 0 matches the value a new instance starts with, so designers treat 0 as
        /// unchanged.
        /// </summary>
        [DefaultValue((byte)0)]
        [Description("Defines how many times every network message is repeated.")]
        [DisplayName("Message Repeat Count")]
        [PropertyBehavior(true)]
        public byte MessageRepeatCount { get; set; }

        [DefaultValue(0d)]
        [Description("Defines the time between network message repeats, in milliseconds.")]
        [DisplayName("Message Repeat Delay")]
        [PropertyBehavior(true)]
        [UnitOfMeasure("ms")]
        [ValueLimits(0, double.MaxValue)]
        public double MessageRepeatDelay
        {
            get => _messageRepeatDelay;

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // A negative value fails this check, and so does NaN, since NaN >= 0.0 is false.
                // The field keeps its old value.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0.0);
                _messageRepeatDelay = value;
            }
        }
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // ReSharper disable once PossibleUnintendedReferenceComparison
            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != this.GetType())
                return false;

            return Equals((UADatagramWriterGroupTransportParameters) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiplication binds tighter than XOR. Base 1, delay hash 0 and count 2 give
                // (397 XOR 0) * 397 = 157609, then XOR 2 gives 157611. The address is left out, so
                // objects that differ only in address share a hash, but Equals still tells them
                // apart.
                return ((base.GetHashCode() * 397) ^ _messageRepeatDelay.GetHashCode()) * 397 ^ MessageRepeatCount.GetHashCode();
            }
        }

        public override string ToString()
        {
            // Shows the repeat count after an asterisk, then the address. A count of 3 gives "*3,
            // " followed by the address text.
            return $"*{MessageRepeatCount}, {this.Address}";
        }

        public override object Clone()
        {
            return DeepClone();
        }
        #endregion

        #region ComTypes._UADatagramWriterGroupTransportParameters
        #region ComTypes._UADatagramWriterGroupTransportParameters implementation

// ReSharper disable ExplicitCallerInfoArgument
// ReSharper disable InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADatagramWriterGroupTransportParameters.DisplayString => ToString();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [IgnoreDataMember]
        string ComTypes._UADatagramWriterGroupTransportParameters.StandardName
        {
            get => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName;
            set => ((BriviNex.BaseLib.ComTypes._Parameters)this).StandardName = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        BriviNex.BaseLib.Networking.ComTypes._NetworkAddress ComTypes._UADatagramWriterGroupTransportParameters.Address
        {
            get => this.Address;
            // Needs the COM object to be a .NET NetworkAddress; the cast fails for any other
            // _NetworkAddress implementation.
            set => this.Address = (NetworkAddress) Always.PassThroughNonNull(value);
        }

        System.Type ComTypes._UADatagramWriterGroupTransportParameters.GetType() => base.GetType();

// ReSharper restore InconsistentNaming
// ReSharper restore ExplicitCallerInfoArgument
        #endregion
        #endregion
        #region Protected Methods

        protected bool Equals([NotNull] UADatagramWriterGroupTransportParameters other)
        {
            Always.RequiresNotNull(other);

            // Checks the base state first, then the delay, the count and, last, the address by
            // value.
            return
                base.Equals(other) &&
                _messageRepeatDelay.Equals(other._messageRepeatDelay) &&
                MessageRepeatCount == other.MessageRepeatCount &&
                _address.Equals(other._address);
        }
        #endregion

        #region Private Methods

        [NotNull]
        private UADatagramWriterGroupTransportParameters DeepClone()
        {
            return new UADatagramWriterGroupTransportParameters(this);
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion

        #region Property Serialization

        /// <summary>
        /// Designers call this, by the ResetX naming pattern, to put back the field's
        /// ResourceAddress.Null default.
        /// </summary>
        private void ResetAddress()
        {
            Address = ResourceAddress.Null;
        }

        /// <summary>
        /// Persists the address only when it differs from the ResourceAddress.Null default.
        /// </summary>
        private bool ShouldSerializeAddress()
        {
            return Address != ResourceAddress.Null;
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Starts as ResourceAddress.Null, so every constructor, including the one taking the base
        /// type, leaves it non-null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull] private NetworkAddress _address = ResourceAddress.Null;

        // ReSharper disable once InconsistentNaming
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _messageRepeatDelay;

        #endregion
    }

    // ReSharper restore RedundantDefaultMemberInitializer
    #endregion
}
