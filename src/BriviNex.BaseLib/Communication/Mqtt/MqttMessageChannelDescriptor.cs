using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.BaseLib.Communication.Mqtt
{
    /// <summary>
    /// Describes an MQTT message channel.
    /// </summary>
    [ComVisible(false)]
    [PublicAPI]
    [Serializable]
    public class MqttMessageChannelDescriptor : MessageChannelDescriptor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MqttMessageChannelDescriptor" /> class.
        /// </summary>
        /// <exception cref="System.ArgumentException">Thrown when the assignment of the argument would result in an invalid object state.</exception>
        public MqttMessageChannelDescriptor()
            : this(canReceive: true, canSend: true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MqttMessageChannelDescriptor" /> class.
        /// </summary>
        /// <param name="canReceive">Whether the message channel can receive.</param>
        /// <param name="canSend">Whether the message channel can send.</param>
        /// <exception cref="System.ArgumentException">Thrown when the assignment of the argument would result in an invalid object state.</exception>
        public MqttMessageChannelDescriptor(bool canReceive, bool canSend)
            : this(canReceive, canSend, interfaceName: string.Empty, urlString: string.Empty, clientId: null, cleanSession: false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MqttMessageChannelDescriptor" /> class.
        /// </summary>
        /// <param name="canReceive">Whether the message channel can receive.</param>
        /// <param name="canSend">Whether the message channel can send.</param>
        /// <param name="interfaceName">Name of the MQTT interface.</param>
        /// <param name="urlString">The URL string.</param>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="cleanSession">if set to <c>true</c>, this is a clean session.</param>
        /// <exception cref="System.ArgumentException">Thrown when the assignment of the argument would result in an invalid object state.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        public MqttMessageChannelDescriptor(bool canReceive, bool canSend, [NotNull] string interfaceName, [NotNull] string urlString,
            [CanBeNull] string? clientId, bool cleanSession)
            : this(canReceive, canSend,
                Always.PassThroughNonNull(interfaceName, nameof(interfaceName)),
                Always.PassThroughNonNull(urlString, nameof(urlString)),
                clientId, cleanSession, new StringStringDictionary())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MqttMessageChannelDescriptor" /> class.
        /// </summary>
        /// <param name="canReceive">Whether the message channel can receive.</param>
        /// <param name="canSend">Whether the message channel can send.</param>
        /// <param name="interfaceName">Name of the MQTT interface.</param>
        /// <param name="urlString">The URL string.</param>
        /// <param name="clientId">The client identifier.</param>
        /// <param name="cleanSession">if set to <c>true</c>, this is a clean session.</param>
        /// <param name="userPropertyValueDictionary">The user property value dictionary.</param>
        /// <exception cref="System.ArgumentException">Thrown when the assignment of the argument would result in an invalid object state.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        public MqttMessageChannelDescriptor(bool canReceive, bool canSend, [NotNull] string interfaceName, [NotNull] string urlString,
            [CanBeNull] string? clientId, bool cleanSession, [ElementsNotNull, NotNull] StringStringDictionary userPropertyValueDictionary)
            : base(canReceive, canSend)
        {
            // Preconditions
            Always.RequiresNotNull(interfaceName, nameof(interfaceName));
            Always.RequiresNotNull(urlString, nameof(urlString));
            // Every key and value in the user property dictionary must be non-null.
            Always.RequiresAllNotNull(userPropertyValueDictionary, nameof(userPropertyValueDictionary));

            ClientId = clientId;
            CleanSession = cleanSession;
            InterfaceName = interfaceName;
            UrlString = urlString;
            UserPropertyValueDictionary = userPropertyValueDictionary;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MqttMessageChannelDescriptor" /> class.
        /// </summary>
        /// <param name="mqttMessageChannelDescriptor">The MQTT message channel descriptor.</param>
        /// <exception cref="System.ArgumentException">Thrown when the assignment of the argument would result in an invalid object state.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        public MqttMessageChannelDescriptor([NotNull] MqttMessageChannelDescriptor mqttMessageChannelDescriptor)
            : base(Always.PassThroughNonNull(mqttMessageChannelDescriptor, nameof(mqttMessageChannelDescriptor)))
        {
            ClientId = mqttMessageChannelDescriptor.ClientId;
            CleanSession = mqttMessageChannelDescriptor.CleanSession;
            InterfaceName = mqttMessageChannelDescriptor.InterfaceName;
            UrlString = mqttMessageChannelDescriptor.UrlString;
            // The user properties are copied into a new dictionary, so changing the copy does not
            // change the source descriptor.
            UserPropertyValueDictionary = new StringStringDictionary(mqttMessageChannelDescriptor.UserPropertyValueDictionary);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MqttMessageChannelDescriptor"/> class.
        /// </summary>
        /// <param name="info">The serialization info.</param>
        /// <param name="context">The serialization context.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        protected MqttMessageChannelDescriptor([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // ClientId may be null, so GetString is used here instead of the not-null reader used
            // for the other strings.
            ClientId = info.GetString("ClientId");
            CleanSession = info.GetBoolean("CleanSession");
            InterfaceName = info.GetStringNotNull("InterfaceName");
            UrlString = info.GetStringNotNull("UrlString");
            // Serialization stores this value under the key "UserProperties", not under the
            // property name. GetObjectData must use the same key.
            UserPropertyValueDictionary = info.GetObjectNotNull<StringStringDictionary>("UserProperties")!;
        }

        /// <summary>
        /// Compares two values of the <see cref="MqttMessageChannelDescriptor"/> type.
        /// </summary>
        /// <param name="left">The left-hand side value.</param>
        /// <param name="right">The right-hand side value.</param>
        /// <returns>
        /// <c>true</c> if the operands are equal, otherwise <c>false</c>.
        /// </returns>
        public static bool operator ==([CanBeNull] MqttMessageChannelDescriptor? left, [CanBeNull] MqttMessageChannelDescriptor? right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Compares two values of the <see cref="MqttMessageChannelDescriptor"/> type.
        /// </summary>
        /// <param name="left">The left-hand side value.</param>
        /// <param name="right">The right-hand side value.</param>
        /// <returns>
        /// <c>false</c> if the operands are equal, otherwise <c>true</c>.
        /// </returns>
        public static bool operator !=([CanBeNull] MqttMessageChannelDescriptor? left, [CanBeNull] MqttMessageChannelDescriptor? right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Gets whether to clean session.
        /// </summary>
        /// <value>
        /// <c>true</c> if the session is regarded as a clean session; otherwise, <c>false</c>.
        /// </value>
        public bool CleanSession { get; }

        /// <summary>
        /// Gets the client identifier.
        /// </summary>
        /// <value>
        /// The client identifier.
        /// </value>
        [CanBeNull]
        public string? ClientId { get; }

        /// <summary>
        /// Gets the Standard interface name.
        /// </summary>
        /// <value>
        /// The interface name.
        /// </value>
        [NotNull]
        public string InterfaceName { get; }

        /// <summary>
        /// Gets the URL, or <c>null</c> when the URL string is not in a valid format.
        /// </summary>
        [CanBeNull]
        public Uri? Url
        {
            // Url is parsed again on every read. It is null when UrlString is not a valid URI, and
            // with the default constructors UrlString is empty.
            get { return UriUtilities.SafeCreate(UrlString); }
        }

        /// <summary>
        /// Gets the URL string.
        /// </summary>
        /// <value>
        /// The URL string.
        /// </value>
        [NotNull]
        public string UrlString { get; }

        /// <summary>
        /// Gets the user property dictionary that tells the user properties of this MQTT message channel.
        /// </summary>
        [ElementsNotNull, NotNull]
        public StringStringDictionary UserPropertyValueDictionary { get; }

        #region Operation System Members

        #region Equals

        /// <summary>
        /// Determines whether this instance equals another object.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns>
        /// true if this instance equals <paramref name="obj"/>; otherwise false.
        /// </returns>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a derived descriptor never equals a base
            // instance even when the shared fields agree.
            if (obj.GetType() != GetType()) return false;
            return Equals((MqttMessageChannelDescriptor)obj);
        }

        #endregion

        #region GetHashCode

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                var result = base.GetHashCode();
                // 397 is a prime multiplier used to mix the fields. The unchecked block lets the
                // products wrap around on overflow instead of throwing.
                result = (result * 397) ^ CleanSession.GetHashCode();
                // The user properties are left out of the hash. That is allowed because equal
                // objects still hash the same, since Equals compares them as well.
                result = (result * 397) ^ (ClientId != null ? ClientId.GetHashCode() : 0);
                result = (result * 397) ^ InterfaceName.GetHashCode(); // Matters
                result = (result * 397) ^ UrlString.GetHashCode(); // Matters
                return result;
            }
        }

        #endregion

        #region Clone

        /// <summary>
        /// Gets a copy of this instance, by deep cloning.
        /// </summary>
        public override object Clone()
        {
            // Clone goes through the copy constructor, so the user property dictionary is copied
            // as well.
            return DeepClone();
        }

        #endregion

        #region GetObjectData

        /// <summary>
        /// When implemented in a derived class, fills the provided <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> with the information needed to serialize the target object.
        /// </summary>
        /// <param name="info">Represents the <see cref="T:System.Runtime.Serialization.SerializationInfo"></see> to populate with data.</param>
        /// <param name="context">Represents the destination for this serialization (MSDN: Describes the source and destination of a given serialized stream, and provides an additional caller-defined context). Reserved for future use; pass a default instance.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Preconditions
            Always.RequiresNotNull(info, nameof(info));

            // Body
            base.GetObjectData(info, context);
            info.AddValue("ClientId", ClientId);
            info.AddValue("CleanSession", CleanSession);
            info.AddValue("InterfaceName", InterfaceName);
            info.AddValue("UrlString", UrlString);
            // Any key renamed here must also be renamed in the serialization constructor, or
            // deserialization will fail.
            info.AddValue("UserProperties", UserPropertyValueDictionary);
        }

        #endregion

        #endregion

        /// <summary>
        /// Determines whether the specified descriptor is equal to the current object.
        /// </summary>
        /// <param name="other">The other value to compare to.</param>
        /// <returns>
        /// <c>true</c> if both descriptors are the same; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        protected bool Equals([NotNull] MqttMessageChannelDescriptor other)
        {
            // Preconditions
            Always.RequiresNotNull(other, nameof(other));

            // Body
            return
                base.Equals(other)
                && (CleanSession == other.CleanSession)
                && String.Equals(ClientId, other.ClientId)
                && String.Equals(InterfaceName, other.InterfaceName) // Matters
                && String.Equals(UrlString, other.UrlString) // Matters
                && UserPropertyValueDictionary.ContentEquals(other.UserPropertyValueDictionary)
                ;
        }

        /// <summary>
        /// Gets a deep copy of this instance.
        /// </summary>
        [NotNull]
        private MqttMessageChannelDescriptor DeepClone()
        {
            return new MqttMessageChannelDescriptor(this);
        }
    }
}
