using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Subject;

namespace BriviNex.EasyOpc.UA.Application
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Style", "IDE0049:Avoid predefined types",
       Justification = "Consistency with generated code.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0079",
        Justification = "Generated code is out of our control")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S125", Justification = "Will be cleaned up.")]
    internal class NamespaceDoc
    { }

    /// <summary>
    /// OPC-UA application identity.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [DisplayName("OPC UA Application Identity")]
    public class UAApplicationIdentity : Info, IApplicationIdentity
    {
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the class with the passed parameters.
        /// </summary>
        /// <param name="applicationUriString">Application URI string.</param>
        /// <param name="isTrusted">Flag indicating whether the application is trusted. A trusted application
        /// is one to which existing objects have given appropriate rights directly </param>
        public UAApplicationIdentity([NotNull] string applicationUriString, bool isTrusted)
        {
            // Null is rejected, but the empty string and text that is not a valid URI are
            // accepted. The Uri overload passes OriginalString, so the text is stored exactly as
            // the caller wrote it, not normalized.
            Always.RequiresNotNull(applicationUriString, nameof(applicationUriString));
            //
            ApplicationUriString = applicationUriString;
            IsTrusted = isTrusted;
        }
        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">The other object, to be cloned. Cannot be <see langword="null" />.</param>
        public UAApplicationIdentity([NotNull] UAApplicationIdentity other)
            : base(Always.PassThroughNonNull(other, nameof(other)))
        {
            // Both properties are get-only and the string is immutable, so copying the values
            // gives a fully independent copy.
            ApplicationUriString = other.ApplicationUriString;
            IsTrusted = other.IsTrusted;
        }
        /// <summary>
        /// Initializes a new instance of the class with the given initial data.
        /// </summary>
        /// <param name="applicationUri">Application URI.</param>
        /// <param name="isTrusted">Flag indicating whether the application is trusted. A trusted application
        /// is one to which existing objects have given appropriate rights directly </param>
        public UAApplicationIdentity([NotNull] Uri applicationUri, bool isTrusted)
            : this(Always.PassThroughNonNull(applicationUri, nameof(applicationUri)).OriginalString, isTrusted)
        {
        }

        /// <summary>
        /// Constructor used by serialization.
        /// </summary>
        /// <param name="info">Serialization information holding the data.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="System.ArgumentNullException">info is
        /// <see langword="null" />.</exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">Null
        /// reference or other invalid value was obtained during deserialization.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAApplicationIdentity([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // A null string read back is mapped to "" below. This keeps ApplicationUriString
            // non-null even though the public constructors would reject null.
            Always.RequiresNotNull(info, nameof(info));
            //
            ApplicationUriString = info.GetString(nameof(ApplicationUriString)) ?? "";
            // The keys here come from nameof, while GetObjectData writes them as literals.
            // Renaming a property changes these keys but not the written ones, and data stored
            // earlier no longer reads back.
            IsTrusted = info.GetBoolean(nameof(IsTrusted));
        }
        #endregion

        #region Public operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">Left objcet.</param>
        /// <param name="right">Right object.</param>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAApplicationIdentity left, [CanBeNull] UAApplicationIdentity right)
        {
            // This is the static object.Equals, not this operator. It returns true for the same
            // reference or two nulls, false when only one is null, and otherwise calls the virtual
            // Equals(object).
            return Equals(left, right);
        }
        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">Left objcet.</param>
        /// <param name="right">Right object.</param>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAApplicationIdentity left, [CanBeNull] UAApplicationIdentity right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the application URI string that identifies the application.
        /// </summary>
        [DefaultValue("")]
        [Description("Gets the application URI string that identifies the application.")]
        [DisplayName("Application URI String")]
        [NotNull]
        public string ApplicationUriString { get; }

        /// <summary>
        /// Gets a value indicating whether the application is trusted.
        /// </summary>
        [DefaultValue(false)]
        [Description("Gets a value indicating whether the application is trusted.")]
        [DisplayName("Is Trusted")]
        public bool IsTrusted { get; }

        #endregion
        #region ISubjectIdentity, ISecurityObject Members

        /// <summary>
        /// Gets the identifier of the authentication type used to establish the identity.
        /// </summary>
        [DefaultValue("http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0")]
        [Description("Gets the identifier of the authentication type used to establish the identity.")]
        [DisplayName("Authentication Type ID")]
        public string AuthenticationTypeId => "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0";

        /// <summary>
        /// Gets the security identifier of the object.
        /// </summary>
        [DefaultValue("")]
        [Description("Gets the security identifier of the object.")]
        [DisplayName("Security ID")]
        public string SecurityId => ApplicationUriString;
        #endregion

        /// <summary>
        /// Returns <see langword="true" /> if two instances are equal.
        /// </summary>
        /// <param name="obj">Object to perform the comparison with.</param>
        /// <returns>Returns <see langword="true" /> if the objects are equal.</returns>
        [ThrowsNothing]
        public override bool Equals(object obj)
        {
            // The class is not sealed. A subclass instance never equals a base instance, even with
            // the same URI and trust flag.
            if (obj == null)
                return false;
            //
            if (ReferenceEquals(this, obj))
                return true;
            //
            if (obj.GetType() != GetType())
                return false;
            //
            return Equals((UAApplicationIdentity) obj);
        }

        /// <summary>
        /// Returns the hash code of this instance. See the remarks section for more information.
        /// </summary>
        /// <returns>Returns the hash value generated for the object.</returns>
        /// <remarks>
        /// <para>After <see cref="GetHashCode"/> is called on the object, any new changes made to the
        /// object will most likely not change its hash code. If you cannot violate this limitation of the hash
        /// code, implement your own hash algorithm and perform the gets and sets using that algorithm
        /// instead.</para>
        /// </remarks>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            return HashCode.Combine(base.GetHashCode(), ApplicationUriString, IsTrusted);
            // ReSharper restore NonReadonlyMemberInGetHashCode
        }

        /// <summary>
        /// Returns the string representation of this instance.
        /// </summary>
        /// <returns>Returns the application URI string.</returns>
        public override string ToString()
        {
            // Never null. The constructors reject null, and deserialization maps null to "".
            return ApplicationUriString;
        }

        /// <summary>
        /// Returns object data for serialization. This function is usually not called directly but rather by the
        /// serializer services.
        /// </summary>
        /// <param name="info">Object containing the serialized object data.</param>
        /// <param name="context">Serialization context.</param>
        /// <exception cref="System.ArgumentNullException">info is
        /// <see langword="null" />.</exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">Null
        /// reference or other invalid value was obtained during deserialization.</exception>
        /// <remarks>
        /// <para>The function is only called if implemented here or in a base class in the hierarchy.</para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first, matching the base(info, context) call in the
            // serialization constructor. The literal keys below must equal the nameof keys that
            // constructor reads.
            Always.RequiresNotNull(info, nameof(info));
            //
            base.GetObjectData(info, context);
            //
            info.AddValue("ApplicationUriString", ApplicationUriString);
            info.AddValue("IsTrusted", IsTrusted);
        }

        /// <summary>
        /// Returns a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Cloning goes through the copy constructor, which copies both immutable values.
            return DeepClone();
        }

        /// <summary>
        /// Returns <see langword="true" /> if two instances are equal.
        /// </summary>
        /// <param name="other">The other object to perform the comparison with.</param> 
        /// <remarks>
        /// <para><see cref="object.GetType"/> needs to return the same for both objects for the objects to be equal. </para>
        /// <para>This function is implemented using a protected abstract implementation 
        /// function, which must be implemented explicitly by every class.</para>
        /// </remarks>
        /// <exception cref="System.ArgumentNullException">Null reference or other invalid value was
        /// obtained during deserialization.</exception>
        [Throws(typeof(ArgumentNullException))]
        protected bool Equals([NotNull] UAApplicationIdentity other)
        {
            // Unlike Equals(object), a null here throws instead of returning false. The exact type
            // test happens only in Equals(object), so subclass code that calls this overload
            // directly skips it. base.Equals must also hold.
            Always.RequiresNotNull(other, nameof(other));
            //
            return base.Equals(other) &&
                ApplicationUriString == other.ApplicationUriString &&
                IsTrusted == other.IsTrusted;
        }
        #region Private methods
        /// <summary>
        /// Returns deep clone of this instance.
        /// </summary>
        /// <returns>New instance of this class which is a deep clone of this instance.</returns>
        [NotNull]
        [ThrowsNothing]
        private UAApplicationIdentity DeepClone() => new UAApplicationIdentity(this);
        #endregion
    }
}
