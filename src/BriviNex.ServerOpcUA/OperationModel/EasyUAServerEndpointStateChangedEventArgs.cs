using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Engine;
using Testing = BriviNex.BaseLib.Testing;

#nullable enable
namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>AlleRo Server Endpoint State Changed Event Arguments</summary>
    /// <remarks>
    /// <para>Objects of this type are used with events that signal server endpoint connected condition change.</para>
    /// </remarks>
    /// <threadsafety static="true" instance="false"/>
    /// <preliminary/>
    [Serializable]
    [DisplayName("AlleRo Server Endpoint State Changed Event Arguments")]
    public class EasyUAServerEndpointStateChangedEventArgs : ConnectedConditionChangedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAServerEndpointStateChangedEventArgs" /> class.
        /// </summary>
        public EasyUAServerEndpointStateChangedEventArgs()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAServerEndpointStateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="connectedCondition">Old connection connectedCondition.</param>
        /// <param name="statistics">Connection statistics.</param>
        /// <param name="endpointUrlString">URL of the server.</param>
        /// <param name="messageSecurityModes">Effective message security modes.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="endpointUrlString" /> is <see langword="null" />.</para>
        /// </exception>
        public EasyUAServerEndpointStateChangedEventArgs(ConnectedCondition connectedCondition,
            ConnectedConditionStatistics statistics, string endpointUrlString, UAMessageSecurityModes messageSecurityModes)
            : base(connectedCondition.PassThroughNonNull(nameof(connectedCondition)),
                statistics.PassThroughNonNull(nameof(statistics)))
        {
            // The base constructor has already checked the condition and statistics, so only the
            // URL string is left to validate here.
            Always.RequiresNotNull(endpointUrlString, nameof(endpointUrlString));

            // Assigned through the field so the constructor does not depend on the property
            // setter, which performs the same null check.
            _endpointUrlString = endpointUrlString;
            MessageSecurityModes = messageSecurityModes;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAServerEndpointStateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="eventArgs">The <see cref="EasyUAServerEndpointStateChangedEventArgs"/> instance containing the event data.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="eventArgs" /> is <see langword="null" />.</para>
        /// </exception>
        public EasyUAServerEndpointStateChangedEventArgs(EasyUAServerEndpointStateChangedEventArgs eventArgs) :
            base(eventArgs.PassThroughNonNull(nameof(eventArgs)))
        {
            // The copy reads the public property; strings are immutable, so sharing the reference
            // with the source is harmless.
            _endpointUrlString = eventArgs.EndpointUrlString;
            MessageSecurityModes = eventArgs.MessageSecurityModes;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyUAServerEndpointStateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="info" /> is <see langword="null" />.</para>
        /// </exception>
        /// <exception cref="SerializationException">
        /// <para>There was a problem during deserialization. (Thrown also when an element is not present.)</para>
        /// </exception>
        protected EasyUAServerEndpointStateChangedEventArgs(SerializationInfo info, StreamingContext context) :
            base(info.PassThroughNonNull(nameof(info)), context)
        {
            // The element names read here must match those written in GetObjectData, or
            // deserialization throws SerializationException.
            _endpointUrlString = info.GetStringNotNull("EndpointUrlString");
            // Read as an object of the enum type, matching how GetObjectData adds it.
            MessageSecurityModes = info.GetObject<UAMessageSecurityModes>("MessageSecurityModes");
        }

        /// <summary>Indicates whether the two objects are the same.</summary>
        /// <remarks>
        /// <para>The operator performs a <i>deep comparison</i>; two
        /// objects are compared as being equal if all their properties are equal.</para>
        /// </remarks>
        public static bool operator ==(EasyUAServerEndpointStateChangedEventArgs? first, EasyUAServerEndpointStateChangedEventArgs? second)
        {
            // Goes through the static object.Equals, so null operands are handled before the
            // virtual Equals override is reached.
            return Equals(first, second);
        }

        /// <summary>Indicates whether the two objects differ.</summary>
        /// <remarks>
        /// <para>The operator performs a <i>deep comparison</i>; two
        /// objects are compared as being equal if all their properties are equal.</para>
        /// </remarks>
        public static bool operator !=(EasyUAServerEndpointStateChangedEventArgs? first, EasyUAServerEndpointStateChangedEventArgs? second)
        {
            return !Equals(first, second);
        }

        /// <summary>
        /// URL of the endpoint as <see cref="System.Uri" />. Value <see langword="null"/> means nothing has been selected.
        /// </summary>
        /// <remarks>
        /// The property is computed as needed and does not have own field.
        /// </remarks>
        [CanBeNull]
        [DefaultValue((string?)null)]
        [Browsable(false)]
        [Category("Communication")]
        [Description("The URL of the endpoint.")]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Testing.PropertyBehavior(false)]
        public Uri? EndpointUrl
        {
            get
            {
                // Computed on every read; a URL string that cannot form a Uri yields null rather
                // than an exception, going by the method name.
                return UriUtilities.SafeCreate(EndpointUrlString);
            }
            set
            {
                // A null assignment is ignored rather than clearing the string, because
                // EndpointUrlString must never be null.
                if (value != null)
                {
                    // OriginalString keeps the text exactly as given, so reading EndpointUrl back
                    // reparses that same text.
                    EndpointUrlString = value.OriginalString;
                }
            }
        }

        /// <summary>URL of the endpoint as <see cref="String" />.</summary>
        /// <exception cref="ArgumentNullException">
        /// <para>A <c>set</c> accessor is used and the value of the assignment is <see langword="null" />.</para>
        /// </exception>
        [NotNull]
        [DefaultValue("")]
        [Description("The URL string of the endpoint.")]
        [DisplayName("Endpoint URL String")]
        [Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [Testing.PropertyBehavior(true)]
        public string EndpointUrlString
        {
            get
            {
                return _endpointUrlString;
            }
            set
            {
                // Rejecting null here keeps the invariant that ObjectInvariant and the [NotNull]
                // contract rely on.
                _endpointUrlString = value.PassThroughNonNull(nameof(value));
            }
        }

        /// <summary>Message security modes that the endpoint supports.</summary>
        /// <remarks>Valid only for Binary protocol.</remarks>
        [DefaultValue(UAMessageSecurityModes.None)]
        [Description("The (effective) message security modes of the endpoint.")]
        [DisplayName("Message Security Modes")]
        [Testing.PropertyBehavior(true)]
        public UAMessageSecurityModes MessageSecurityModes { get; set; }

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        /// <see langword="true" /> if the specified <see cref="object" /> is equal to this instance; otherwise, <see langword="false" />.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact runtime type match is required, so a derived instance never equals a base
            // instance even when every shared property matches.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail, because the types were just found to be identical.
            return Equals((EasyUAServerEndpointStateChangedEventArgs)obj);
        }

        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>A hash code that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // Hashes the same members that Equals compares, so equal objects always produce equal
            // hash codes.
            return HashCode.Combine(base.GetHashCode(), EndpointUrlString, (int) MessageSecurityModes);
        }

        /// <summary>Returns a string that represents the current event arguments, including the cascade across
        /// the object hierarchy down to the result of a possibly unsuccessful operation attempt.</summary>
        /// <remarks>
        /// <para>Implicit usage. If you need to suppress ReSharper warning for non-use, make this attribute conditional
        /// to any custom symbol, for example <c>[UsedImplicitly(Conditional = "JETBRAINS_ANNOTATIONS")]</c>.</para>
        /// </remarks>
        public override string ToString()
        {
            var result = OpenStateString;

            // The retrial delay is shown only for a failed close, which is the case where a retry
            // would follow.
            if (ConnectionState == CommunicationConnectionState.Closed && !Succeeded)
            {
                // For example "Closed(RetrialDelay=...)", using the timeout formatter for the
                // delay value.
                result += $"({nameof(RetrialDelay)}={TimeoutUtilities.TimeoutToString(RetrialDelay)})";
            }

            result += $" - {EndpointUrlString} - [{MessageSecurityModes}]";

            // The result text is appended for any failure, and for successful transitions only
            // when they reach Open or Closed, so Opening and Closing stay brief.
            if (!Succeeded || ConnectionState == CommunicationConnectionState.Open || ConnectionState == CommunicationConnectionState.Closed)
            {
                result += "; " + ToResultString(true);
            }

            return result;
        }

        /// <summary>Creates a new object that is a copy of the current instance.</summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so the copy always has this exact type
            // even when the instance is a derived one.
            return DeepClone();
        }

        /// <summary>Gets object data.</summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="info"/> is <see langword="null" />.</para>
        /// </exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // Base data is written first, then the two keys that the deserialization constructor
            // reads by the same names.
            base.GetObjectData(info, context);
            info.AddValue("EndpointUrlString", EndpointUrlString);
            info.AddValue("MessageSecurityModes", MessageSecurityModes);
        }

        /// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns><see langword="true" /> if the current object is equal to the <paramref name="other" /> parameter; otherwise, <see langword="false" />.</returns>
        /// <remarks>
        /// <para>The comparison only tests for equality; it does not provide an ordering.</para>
        /// <para>Explicit usage of this method is NOT symmetric due to pattern matching as opposed to <c>GetType()</c>, because good enough.</para>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="other"/> is <see langword="null"/>.</para>
        /// </exception>
        protected bool Equals([NotNull] EasyUAServerEndpointStateChangedEventArgs other)
        {
            // Called only after the type check in Equals(object), but it is protected, so derived
            // callers could pass null.
            Always.RequiresNotNull(other, nameof(other));

            // Compares the backing field directly; it holds the same value that the property
            // returns.
            return base.Equals(other)
                && _endpointUrlString == other._endpointUrlString
                && MessageSecurityModes == other.MessageSecurityModes;
        }

        /// <summary>Open state as <see cref="String" />.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string OpenStateString
        {
            get
            {
                // The known states map to fixed names; any other value falls back to the enum's
                // own ToString.
                switch (ConnectionState)
                {
                    case CommunicationConnectionState.Closed:
                        return nameof(CommunicationConnectionState.Closed);
                    case CommunicationConnectionState.Opening:
                        return nameof(CommunicationConnectionState.Opening);
                    case CommunicationConnectionState.Open:
                        return nameof(CommunicationConnectionState.Open);
                    case CommunicationConnectionState.Closing:
                        return nameof(CommunicationConnectionState.Closing);
                    default:
                        return ConnectionState.ToString();
                }
            }
        }

        /// <summary>Gets a (shallow) copy of itself, preserving run time type.</summary>
        /// <returns>
        /// Copy of itself, preserving run time type.
        /// </returns>
        [NotNull]
        private EasyUAServerEndpointStateChangedEventArgs DeepClone()
        {
            // Despite the name, this is the copy constructor, so any member it shares by reference
            // is shared and not duplicated.
            return new EasyUAServerEndpointStateChangedEventArgs(this);
        }

        /// <summary>Object invariant checks.</summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Debug.Assert(EndpointUrlString != null);
        }

        /// <summary>
        /// Starts as an empty string, not null, so the parameterless constructor still satisfies
        /// the non-null invariant.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string _endpointUrlString = "";
    }
}
