using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasySparkplug.OperationModel
{
    /// <summary>
    /// Provides data for an event of a <see cref="SparkplugConnectionDescriptor"/> connection descriptor changing its state.
    /// </summary>
    [Serializable]
    [DisplayName(@"Sparkplug Connection State Changed Event Arguments")]
    public class SparkplugConnectionStateChangedEventArgs : ConnectedConditionChangedEventArgs
        {
        #region Private fields

        /// <summary>
        /// Never null. GetHashCode, Equals and the copy constructor dereference this field without
        /// a check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private SparkplugConnectionDescriptor _connectionDescriptor;

        /// <summary>
        /// Starts as empty rather than null, so the parameterless constructor meets the non-null
        /// rule. This also matches the DefaultValue("") declared on ClientId.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _clientId = "";

        #endregion

        #region Construction

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        [ThrowsNothing]
        public SparkplugConnectionStateChangedEventArgs()
        {
            // A fresh descriptor is created so the non-null rule holds even when no descriptor is
            // supplied.
            _connectionDescriptor = new SparkplugConnectionDescriptor();
        }

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="connectedCondition">The connected condition to be associated with the event.</param>
        /// <param name="statistics">The statistics to be associated with the event.</param>
        /// <param name="connectionDescriptor">The Sparkplug connection descriptor to be associated with the event.</param>
        /// <param name="clientId">The client ID to be associated with the event.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="connectedCondition"/>, <paramref name="statistics"/>,
        /// <paramref name="connectionDescriptor" /> or <paramref name="clientId"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public SparkplugConnectionStateChangedEventArgs([NotNull] ConnectedCondition connectedCondition, [NotNull] ConnectedConditionStatistics statistics,
            [NotNull] SparkplugConnectionDescriptor connectionDescriptor, [NotNull] string clientId)
            : base(Always.PassThroughNonNull(connectedCondition, nameof(connectedCondition)),
                Always.PassThroughNonNull(statistics, nameof(statistics)))
        {
            // The base constructor validates only the condition and the statistics, so the
            // descriptor and client ID are checked here, before anything is stored.
            Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));
            Always.RequiresNotNull(clientId, nameof(clientId));
            _clientId = clientId;
            // The descriptor is stored as given, not cloned, so this event shares the caller's
            // descriptor object.
            _connectionDescriptor = connectionDescriptor;
        }

        /// <summary>
        /// Creates a new instance of this type.
        /// </summary>
        /// <param name="eventArgs">The object upon which the new instance will be based.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="eventArgs"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public SparkplugConnectionStateChangedEventArgs([NotNull] SparkplugConnectionStateChangedEventArgs eventArgs)
            : base(Always.PassThroughNonNull(eventArgs, nameof(eventArgs)))
        {
            // Strings are immutable, so sharing the source's client ID is equivalent to copying
            // it.
            _clientId = eventArgs.ClientId;
            // The descriptor is cloned so the copy and the source do not share one descriptor
            // object.
            _connectionDescriptor = eventArgs.ConnectionDescriptor.TypedClone();
        }

        #endregion

        #region Serialization (when needed)

        /// <summary>
        /// Provides implementation of the <see cref="ISerializable"/> interface (as if it was sealed).
        /// </summary>
        /// <param name="info">A structure that holds the object data to be serialized.</param>
        /// <param name="context">A structure that specifies the context for the serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="info"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        /// <exception cref="SerializationException">
        /// A problem occurred when accessing a serialization value - either getting or adding it.
        /// Most likely caused by mismatch between actual type and what this code expects, or a mismatch between
        /// <see cref="ConnectedConditionChangedEventArgs.GetObjectData" /> and the serialization constructor.
        /// </exception>
        protected SparkplugConnectionStateChangedEventArgs([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // Both keys must match those written in GetObjectData, and both values must be present
            // and non-null. Renaming either property changes its key through nameof.
            _clientId = info.GetStringNotNull(nameof(ClientId));
            _connectionDescriptor = info.GetObjectNotNull<SparkplugConnectionDescriptor>(nameof(ConnectionDescriptor));
        }

        #endregion

        #region Comparisons and ordering

        /// <summary>
        /// Indicates whether two object instances are equal.
        /// </summary>
        /// <returns>
        /// true if <paramref name="left" /> and <paramref name="right" /> are equal; otherwise, false.
        /// </returns>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        [ThrowsNothing]
        // ReSharper disable once InconsistentNaming
        public static bool operator ==([CanBeNull] SparkplugConnectionStateChangedEventArgs left, [CanBeNull] SparkplugConnectionStateChangedEventArgs right)
            {
            // The static object.Equals returns true when both operands are null and false when
            // only one is. Otherwise it calls the Equals override.
            return Equals(left, right);
            }

        /// <summary>
        /// Indicates whether two object instances are not equal.
        /// </summary>
        /// <returns>
        /// true if <paramref name="left" /> and <paramref name="right" /> are not equal; otherwise, false.
        /// </returns>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        [ThrowsNothing]
        // ReSharper disable once InconsistentNaming
        public static bool operator !=([CanBeNull] SparkplugConnectionStateChangedEventArgs left, [CanBeNull] SparkplugConnectionStateChangedEventArgs right)
            {
            // Defined as the exact negation of ==.
            return !Equals(left, right);
            }

        /// <summary>
        /// Determines whether the specified <see cref="Object" /> is equal to this object instance.
        /// </summary>
        /// <returns>
        /// true if <paramref name="obj" /> is equal to this object instance, false otherwise.
        /// </returns>
        /// <param name="obj">The <see cref="Object" /> this object instance is to be compared to.</param>
        /// <remarks>
        /// 	<para>Two object instances are equal if they belong to the same type, and all properties are equal.</para>
        /// </remarks>
        [Pure, ThrowsNothing]
        public override bool Equals(object obj)
            {
            // Null is rejected first so the later type check never dereferences null.
            if (obj is null)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // Types must match exactly, so a derived instance never equals a base instance,
            // keeping equality symmetric.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail after the exact type check.
            return Equals((SparkplugConnectionStateChangedEventArgs) obj);
            }

        /// <summary>
        /// ClientId is left out of the hash. Instances that differ only by client ID collide, which
        /// is still consistent with Equals because equal instances always agree on the hashed
        /// parts.
        /// </summary>
        [ThrowsNothing]
        public override int GetHashCode()
            {
            // Unchecked so that overflow in the multiplication wraps instead of throwing when the
            // project builds with overflow checking.
            unchecked
                {
                return (base.GetHashCode() * 397) ^ _connectionDescriptor.GetHashCode();
                }
            }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the string representation of this object.
        /// </summary>
        /// <returns>A string representation of this instance.</returns>
        [ThrowsNothing, NotNull]
        public override string ToString()
            {
            // The tripled braces produce literal braces around the descriptor. For example,
            // descriptor text "D" and client ID "c1" give "{D} 'c1' " followed by the base text.
            return $"{{{ConnectionDescriptor}}} '{ClientId}' {base.ToString()}";
            }

        #endregion

        #region Implementation of the ICloneable interface method

        /// <summary>
        /// Provides the covariant (more strongly typed) implementation of the <see cref="ICloneable.Clone"/> method.
        /// </summary>
        /// <returns>A cloned object.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // The result is built by this type's copy constructor, so it is an instance of exactly
            // this type even when called on a derived instance.
            return DeepClone();
        }

        #endregion

        #region Protected methods

        #region Serialization (when needed)

        /// <summary>
        /// Provides a <see cref="ISerializable"/> implementation for serialization. Allows derivation by classes in other languages
        /// than C# - separate implementation method from the <see cref="System.Runtime.Serialization.ISerializable.GetObjectData" />
        /// (interface) method.
        /// </summary>
        /// <param name="info">A structure that holds the object data to be serialized.</param>
        /// <param name="context">A structure that specifies the context for the serialization.</param>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="info"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first, and the serialization constructor reads base data
            // first, so the two stay in step.
            Always.RequiresNotNull(info, nameof(info));
            base.GetObjectData(info, context);
            // The key names must stay equal to those read in the serialization constructor.
            info.AddValue(nameof(ClientId), ClientId);
            info.AddValue(nameof(ConnectionDescriptor), ConnectionDescriptor);
        }

        #endregion

        /// <summary>
        /// Indicates whether another <see cref="SparkplugConnectionStateChangedEventArgs"/> object is equal to this instance.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns><see langword="true"/> if <paramref name="other"/> is equal to this instance; otherwise <see langword="false"/>.</returns>
        /// <exception cref="ArgumentNullException">
        /// The <paramref name="other"/> parameter is a <see langword="null"/> reference.
        /// </exception>
        [Pure]
        protected bool Equals([NotNull] SparkplugConnectionStateChangedEventArgs other)
            {
            // Throws on null, unlike the object overload. The client IDs are compared with the
            // string == operator, which is ordinal and case-sensitive, so "A" and "a" are not
            // equal.
            Always.RequiresNotNull(other, nameof(other));
            return base.Equals(other) && _connectionDescriptor.Equals(other._connectionDescriptor) && ClientId == other.ClientId;
            }

        /// <summary>
        /// Copies through the copy constructor, which clones the descriptor and shares the
        /// immutable client ID.
        /// </summary>
        [NotNull, ThrowsNothing]
        private SparkplugConnectionStateChangedEventArgs DeepClone()
        {
            return new SparkplugConnectionStateChangedEventArgs(this);
        }

        [UsedImplicitly, ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        #region Serialization control (when needed)

        /// <summary>
        /// The name follows the ComponentModel ResetPropertyName convention. It is found by name
        /// and is not called from this code.
        /// </summary>
        [ThrowsNothing]
        private void ResetConnectionDescriptor()
            {
            // Resets to the shared Null descriptor rather than a new instance, which keeps the
            // field non-null.
            ConnectionDescriptor = SparkplugConnectionDescriptor.Null;
            }

        /// <summary>
        /// The name follows the ComponentModel ShouldSerializePropertyName convention. It is found
        /// by name and is not called from this code.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeConnectionDescriptor()
            {
            return ConnectionDescriptor != SparkplugConnectionDescriptor.Null;
            }

        #endregion

        #endregion

        #region Public properties

        /// <summary>
        /// The declared default of "" matches the field's initial value, so an instance built by
        /// the parameterless constructor shows ClientId at its default.
        /// </summary>
        [PropertyBehavior(IsPersistable = true)]
        [DefaultValue("")]
        [Description("The client ID associated with this event.")]
        [DisplayName(@"Client ID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ClientId
            {
            [ThrowsNothing]
            get { return _clientId; }
            // Rejects null with ArgumentNullException, so the string comparison in Equals never
            // meets a null client ID.
            [Throws(typeof(ArgumentNullException))]
            set { _clientId = Always.PassThroughNonNull(value, nameof(value)); }
            }

        /// <summary>
        /// Gets or sets the <see cref="SparkplugConnectionDescriptor" /> to be associated with this event.
        /// </summary>
        [PropertyBehavior(IsPersistable = true)]
        [Description("The Sparkplug connection descriptor associated with this event.")]
        [DisplayName(@"Connection Descriptor")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public SparkplugConnectionDescriptor ConnectionDescriptor
            {
            [ThrowsNothing]
            get { return _connectionDescriptor; }
            // Rejects null with ArgumentNullException, which keeps the non-null rule that Equals
            // and GetHashCode rely on.
            [Throws(typeof(ArgumentNullException))]
            set { _connectionDescriptor = Always.PassThroughNonNull(value, nameof(value)); }
            }

        #endregion
        }
}
