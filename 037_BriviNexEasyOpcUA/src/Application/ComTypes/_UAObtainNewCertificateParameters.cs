using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.Application.ComTypes
{
    /// <summary>
    /// Contains parameters for obtaining new application instance certificate for an OPC UA Client.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("2D9D29A3-02C1-4643-A9FE-9B665CCEF2E3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [InterfaceKind(ComInterfaceKind.ComVisibleParameters)]
    [Description("Contains parameters for obtaining a new application certificate from the OPC UA Global Discovery Server (GDS).")]
    [MembersFrom(typeof(_Parameters))]
    public interface _UAObtainNewCertificateParameters
    {
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [CanBeNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            // The dispatch ID 0 makes this the default member for COM clients, and it yields the
            // same string as ToString.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // An empty string means the combination has no standard name.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            get;
            // The setter accepts null while the getter is declared never to return null, so
            // implementations have to map null to a non-null value.
            [CanBeNull]
            set;
        }

        /// <summary>
        /// Name of the file with the instance certificate private key.
        /// </summary>
        [CanBeNull]
        string InstanceCertificatePrivateKeyFileName
        {
            // Null when no private key file is given. This is the same kind of key file name that
            // CreateCsr takes.
            [Description("Name of the file with the instance certificate private key.")]
            get;
            // Assign this before requesting the certificate if an existing key is to be used.
            set;
        }

        /// <summary>
        /// Password needed to access the private key (optional).
        /// </summary>
        [CanBeNull]
        string InstanceCertificatePrivateKeyPassword
        {
            // Null or empty when the key file is not password protected.
            [Description("Password needed to access the private key (optional).")]
            get;
            // The value is passed as plain text through COM.
            set;
        }

        /// <summary>
        /// The format of the private key.
        /// </summary>
        [CanBeNull]
        string PrivateKeyFormat
        {
            // Null when no specific format is requested. This matches the privateKeyFormat string
            // that SetInstanceCertificate expects from IPkiCertificate.PrivateKeyFormat.
            [Description("The format of the private key.")]
            get;
            set;
        }

        /// <summary>
        /// Determines whether a private key will be reused, if possible.
        /// </summary>
        bool ReuseExistingPrivateKey
        {
            // When true, an existing private key is used for the signing request where one can be
            // accessed; otherwise a new key pair is requested.
            [Description("Determines whether a private key will be reused, if possible.")]
            get;
            // The words "if possible" mean that setting this to true does not guarantee reuse.
            set;
        }
    }
}
