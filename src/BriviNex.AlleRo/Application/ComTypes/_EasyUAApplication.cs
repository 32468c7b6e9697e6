using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.ComTypes;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Application.ComTypes
{
#pragma warning disable 618
    /// <summary>
    /// Interface _EasyUAApplication is the COM entry interface
    /// for the <see cref="EasyUAApplication"/> component.
    /// </summary>
    [ComVisible(true), CLSCompliant(false)]
    [Guid("BACB537A-2156-4EC0-A9DB-495830D16CF7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_EasyUAClientServerApplication))]
    [MembersFrom(typeof(BriviNex.BaseLib.Widgets.ComTypes._Widget))]
    [InterfaceKind(ComInterfaceKind.ComInterface)]
    [Description("A component that allows management of the OPC UA application.")]
    public interface _EasyUAApplication
    {
        #region // BriviNex.BaseLib.Widgets.ComTypes._Widget

        /// <summary>
        /// Redeclared here, along with Equals, GetHashCode and GetType, so these Object members are
        /// reachable through this IUnknown-based COM interface; the declared result is never null.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Reference or value equality follows the implementing class; use ValueEquals when value
        /// comparison is explicitly wanted. A null argument is permitted.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        /// <summary>
        /// Must stay consistent with Equals for instances placed in hashed collections on the .NET
        /// side.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// Declared not to throw; the result may be null as seen from COM, so clients must check it
        /// before use.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId 0 makes this the default member for late-bound COM clients, so scripting hosts
        /// that print the object see this string. It is implemented through Object.ToString, so the
        /// two must stay consistent; it may be null even though ToString is declared not null.
        /// </summary>
        [CanBeNull]
        [DispId(0), ImplementedThrough(typeof(Object), "ToString")]
        string DisplayString
            { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The getter never returns null, while the setter accepts null, so the implementation is
        /// expected to normalize a null assignment to a non-null value. It does not take part in
        /// identifying the application itself.
        /// </summary>
        [NotNull]
        string CustomReference
            { [Description("Can be used to distinguish otherwise equal widgets.")] get; [param: CanBeNull] set; }

        #endregion

        #region // System.ICloneable

        /// <summary>
        /// Returns a new, non-null object of the same component kind; callers receive an object and
        /// must cast it to the interface they need.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region // BriviNex.BaseLib.Widgets.ComTypes._WidgetServiceProvider

        /// <summary>
        /// The service type is given by name because COM clients cannot easily pass a System.Type.
        /// A null or unknown name yields null rather than an exception, unlike GetService.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type, given by type name.")]
        object GetServiceByName([CanBeNull] string serviceTypeName);

        #endregion

        #region // BriviNex.BaseLib.Widgets.ComTypes._WidgetValueEquatable

        /// <summary>
        /// Accepts null and any object type, so implementations must handle mismatched types by
        /// returning false rather than throwing.
        /// </summary>
        [Description("Determines whether this instance has the same value as a given other instance.")]
        bool ValueEquals([CanBeNull] object other);

        #endregion

        #region // BriviNex.BaseLib.Widgets.ComTypes._Event

        /// <summary>
        /// Defaults to false; the getter is declared not to throw, so COM clients can poll it at
        /// any time, including while events are locked.
        /// </summary>
        [DefaultValue(false)]
        [ThrowsNothing]
        bool AreEventsLocked
            { [Description("Determines whether events are currently locked.")] get; }

        /// <summary>
        /// Declared not to throw, so a client can lock events unconditionally before a batch of
        /// changes and unlock afterwards.
        /// </summary>
        [Description("Locks the events on the component.")]
        [ThrowsNothing]
        void LockEvents();

        /// <summary>
        /// Unlike LockEvents, this is declared to throw InvalidOperationException, so callers must
        /// pair each unlock with an earlier lock rather than call it defensively.
        /// </summary>
        [Description("Unlocks the events on the component.")]
        [Throws(typeof(InvalidOperationException))]
        void UnlockEvents();

        #endregion

        #region // BriviNex.BaseLib.ComTypes._Service

        /// <summary>
        /// Takes a System.Type for .NET callers and throws ArgumentNullException on null; COM
        /// scripting clients should prefer GetServiceByName.
        /// </summary>
        [CanBeNull]
        [Description("Gets the service object of the specified type.")]
        [Throws(typeof(ArgumentNullException))]
        object GetService([NotNull] Type serviceType);

        #endregion

        /// <summary>
        /// A dictionary containing the application ID for each GDS endpoint
        /// the application is registered with, as known to the application.
        /// </summary>
        [ElementsNotNull]
        [NotNull]
        _StringUANodeIdReadOnlyDictionary ApplicationIdDictionary
            { [Description("A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")] [ThrowsNothing] get; }

        /// <summary>
        /// The PKI store group used by the OPC UA application.
        /// </summary>
        [NotNull]
        IPkiApplicationStoreGroup ApplicationStoreGroup
            { [Description("The PKI store group used by the OPC UA application.")] [ThrowsNothing] get; }

        /// <summary>
        /// The certificate generation parameters used by the application if no other parameters are specified.
        /// </summary>
        [NotNull]
        CertificateGenerationParameters CertificateGenerationParameters
            { [Description("The certificate generation parameters used by the application if no other parameters are specified.")] [ThrowsNothing] get; }

        /// <summary>
        /// The certificate request parameters used by the application if no other parameters are specified.
        /// </summary>
        [NotNull]
        UACertificateRequestParameters CertificateRequestParameters
            { [Description("The certificate request parameters used by the application if no other parameters are specified.")] [ThrowsNothing] get; }

        /// <summary>
        /// The certificate type Id of the default certificate type used by the application.
        /// </summary>
        [NotNull]
        UANodeId DefaultCertificateTypeId
            { [Description("The certificate type Id of the default certificate type used by the application.")] [ThrowsNothing] get; }

        /// <summary>
        /// A collection of host names for the application instance.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        StringCollection HostNames
            { [Description("A collection of host names for the application instance.")] get; }

        /// <summary>
        /// The certificate type Ids of the certificates in the application certificate pack.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        UANodeIdCollection PackCertificateTypeIds
            { [Description("The certificate type Ids of the certificates in the application certificate pack.")] get; }

        /// <summary>
        /// Determines whether GDS and CM operations are supported.
        /// </summary>
        bool SupportsGds
            { [Description("Determines whether GDS and CM operations are supported.")] [ThrowsNothing] get; }

        /// <summary>
        /// Assures presence and validity of the own certificate pack the application is currently configured to use.
        /// </summary>
        [Description("Assures presence and validity of the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        bool AssureOwnCertificatePack();

        /// <summary>
        /// Assures presence and validity of the own certificate or certificate pack the application is currently configured to use,
        /// based on the specified parameters.
        /// </summary>
        [Description("Assures presence and validity of the own certificate or certificate pack the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        bool AssureOwnCertificateOrCertificatePack([NotNull] object createOwnCertificateArguments);

        /// <summary>
        /// Assures the presence of the own application certificate pack in the trusted peers certificate store.
        /// </summary>
        [Description("Assures the presence of the own application certificate pack in the trusted peers certificate store.")]
        [Throws(typeof(Exception))]
        void AssureOwnTrustedPeersCertificatePack();

        /// <summary>
        /// Assures the presence of the own application certificate or certificate pack in the trusted peers certificate store.
        /// </summary>
        [Description("Assures the presence of the own application certificate or certificate pack in the trusted peers certificate store.")]
        [Throws(typeof(Exception))]
        void AssureOwnTrustedPeersCertificateOrCertificatePack(
            [CanBeNull] string certificateSubId,
            [NotNull] object certificateTypeId);

        /// <summary>
        /// Creates the own certificate pack the application is currently configured to use.
        /// </summary>
        [Description("Creates the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        void CreateOwnCertificatePack();

        /// <summary>
        /// Creates the own certificate or certificate pack the application is currently configured to use,
        /// based on the specified parameters.
        /// </summary>
        [Description("Creates the own certificate or certificate pack the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        void CreateOwnCertificateOrCertificatePack([NotNull] object createOwnCertificateArguments);

        /// <summary>
        /// Exports the OPC UA application configuration data into an XML stream.
        /// </summary>
        [Description("Exports the OPC UA application configuration data into an XML stream.")]
        [Throws(typeof(Exception))]
        void ExportApplicationConfiguration([NotNull] System.IO.Stream stream);

        /// <summary>
        /// Exports the OPC UA application configuration data into an XML file.
        /// </summary>
        [Description("Exports the OPC UA application configuration data into an XML file.")]
        [Throws(typeof(Exception))]
        void ExportApplicationConfigurationToFile([CanBeNull] string filePath);

        /// <summary>
        /// Exports the own certificate and optionally its private key to a given file.
        /// </summary>
        [Description("Exports the own certificate and optionally its private key to a given file.")]
        [Throws(typeof(Exception))]
        void ExportOwnCertificateOrCertificatePackToFile([NotNull] object exportCertificateArguments);

        /// <summary>
        /// Exports the registration data of the OPC UA application into an XML stream.
        /// </summary>
        [Description("Exports the registration data of the OPC UA application into an XML stream.")]
        [Throws(typeof(Exception))]
        void ExportRegisteredApplication([NotNull] System.IO.Stream stream);

        /// <summary>
        /// Exports the registration data of the OPC UA application into an XML file.
        /// </summary>
        [Description("Exports the registration data of the OPC UA application into an XML file.")]
        [Throws(typeof(Exception))]
        void ExportRegisteredApplicationToFile([CanBeNull] string filePath);

        /// <summary>
        /// Exports the security settings of the OPC UA application into an XML stream.
        /// </summary>
        [Description("Exports the security settings of the OPC UA application into an XML stream.")]
        [Throws(typeof(Exception))]
        void ExportSecuredApplication([NotNull] System.IO.Stream stream);

        /// <summary>
        /// Exports the security settings of the OPC UA application into an XML file.
        /// </summary>
        [Description("Exports the security settings of the OPC UA application into an XML file.")]
        [Throws(typeof(Exception))]
        void ExportSecuredApplicationToFile([CanBeNull] string filePath);

        /// <summary>
        /// Finds all registrations for this application URI in the GDS.
        /// </summary>
        [Description("Finds all registrations for this application URI in the GDS.")]
        [ElementsNotNull]
        [NotNull]
        [Throws(typeof(Exception))]
        _UANodeIdUAApplicationElementReadOnlyDictionary FindGdsRegistrations(
            [NotNull] object gdsEndpointDescriptor);

        /// <summary>
        /// Finds the own certificate the application is currently configured to use.
        /// </summary>
        [Description("Finds the own certificate the application is currently configured to use.")]
        [CanBeNull]
        [Throws(typeof(Exception))]
        _PkiCertificate FindOwnCertificate(
            [CanBeNull] string certificateSubId,
            [NotNull] object certificateTypeId);

        /// <summary>
        /// Gets the OPC UA registration information for this application.
        /// </summary>
        [Description("Gets the OPC UA registration information for this application.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UAApplicationElement GetApplicationElement();

        /// <summary>
        /// Gets an application ID assigned to the application by a specified GDS.
        /// </summary>
        [Description("Gets an application ID assigned to the application by a specified GDS.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UANodeId GetApplicationId(
            [NotNull] object gdsEndpointDescriptor);

        /// <summary>
        /// Gets the subject distinguished name the application is configured to use for its certificates.
        /// </summary>
        [Description("Gets the subject distinguished name the application is configured to use for its certificates.")]
        [NotNull]
        [Throws(typeof(Exception))]
        string GetCertificateSubjectName([CanBeNull] string certificateSubId);

        /// <summary>
        /// Gets a dictionary of certificate subject names corresponding to all application certificate sub-ids.
        /// </summary>
        [Description("Gets a dictionary of certificate subject names corresponding to all application certificate sub-ids.")]
        [ElementsNotNull]
        [NotNull]
        [Throws(typeof(Exception))]
        _StringStringDictionary GetCertificateSubjectNameDictionary();

        /// <summary>
        /// Gets the effective OPC UA application manifest, i.e. the currently used application registration
        /// information together with data related to PKI administration, such as paths to the certificate stores used.
        /// </summary>
        [Description("Gets the effective OPC UA application manifest, i.e. the currently used application registration information together with data related to PKI administration, such as paths to the certificate stores used.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UAApplicationManifest GetEffectiveApplicationManifest();


        /// <summary>
        /// Get the effective application host names.
        /// </summary>
        [Description("Get the effective application host names.")]
        [ItemNotNull]
        [MustUseReturnValue]
        [NotNull]
        [Pure]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(UAException))]
        StringCollection GetEffectiveHostNames([CanBeNull] object hostNames);

        /// <summary>
        /// Gets the own certificate pack with given certificate sub-id, and optionally allowing for incomplete pack.
        /// </summary>
        [Description("Gets the own certificate pack with given certificate sub-id, and optionally allowing for incomplete pack.")]
        [ElementsCanBeNull]
        [NotNull]
        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary GetOwnCertificatePack(
            [CanBeNull] string certificateSubId,
            bool allowIncomplete);

        /// <summary>
        /// Determines strength of the password that is configured for use with the given certificate.
        /// </summary>
        [Description("Determines strength of the password that is configured for use with the given certificate.")]
        [Throws(typeof(Exception))]
        float GetPrivateKeyPasswordStrength([CanBeNull] string certificateSubId);

        /// <summary>
        /// Determines whether the application's own certificate or certificate pack, given sub-id,
        /// is present.
        /// </summary>
        [Description("Determines whether the application's own certificate or certificate pack is present, specifying certificate sub-id.")]
        [Throws(typeof(Exception))]
        bool HasOwnCertificateOrCertificatePack(
            [CanBeNull] string certificateSubId,
            [NotNull] object certificateTypeId);

        /// <summary>
        /// Determines whether the application's own certificate pack is present.
        /// </summary>
        [Description("Determines whether the application's own certificate pack is present.")]
        [Throws(typeof(Exception))]
        bool HasOwnCertificatePack();

        /// <summary>
        /// Determines whether a non-empty password is in use for the given certificate.
        /// </summary>
        [Description("Determines whether a non-empty password is in use for the given certificate.")]
        [Throws(typeof(Exception))]
        bool HasPrivateKeyPassword([CanBeNull] string certificateSubId);

        /// <summary>
        /// Imports the own certificate or certificate pack and its private key from a given file.
        /// </summary>
        [Description("Imports the own certificate or certificate pack and its private key from a given file.")]
        [Throws(typeof(Exception))]
        void ImportOwnCertificateOrCertificatePackFromFile([NotNull] object importCertificateArguments);

        /// <summary>
        /// Finds all application certificate sub-ids.
        /// </summary>
        [Description("Finds all application certificate sub-ids.")]
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(Exception))]
        StringSet ListCertificateSubIds(
            [CanBeNull] string certificateSubIdPattern);

        /// <summary>
        /// Retrieves certificate type elements for the certificate types available for a given application store kind.
        /// </summary>
        [Description("Retrieves certificate type elements for the certificate types available for a given application store kind.")]
        [ItemNotNull]
        [NotNull]
        [Throws(typeof(Exception))]
        UACertificateTypeElementCollection ListCertificateTypeElements(
            [CanBeNull] object gdsEndpointDescriptor,
            PkiApplicationStoreKind applicationStoreKind);

        /// <summary>
        /// Obtains a new application own certificate or certificate pack from the certificate manager, and
        /// stores it for subsequent usage.
        /// </summary>
        [Description("Obtains a new application own certificate or certificate pack from the certificate manager, and stores it for subsequent usage.")]
        [ElementsCanBeNull]
        [NotNull]
        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary ObtainNewCertificateOrCertificatePack([NotNull] object arguments);

        /// <summary>
        /// Obtains a new application certificate pack from the certificate manager, and stores it for subsequent usage.
        /// </summary>
        [Description("Obtains a new application certificate pack from the certificate manager, and stores it for subsequent usage.")]
        [ElementsCanBeNull]
        [NotNull]
        [Throws(typeof(Exception))]
        _UANodeIdPkiCertificateReadOnlyDictionary ObtainNewCertificatePack([NotNull] object gdsEndpointDescriptor);

        /// <summary>
        /// Protects or unprotects the private key of the given certificate, or certificate pack.
        /// </summary>
        [Description("Protects or unprotects the private key of the given certificate, or certificate pack.")]
        [Throws(typeof(Exception))]
        bool ProtectOrUnprotectOwnCertificateOrCertificatePack(
            [CanBeNull] string certificateSubId,
            [CanBeNull] object certificateTypeId,
            [CanBeNull] string newPrivateKeyPassword);

        /// <summary>
        /// Protects the private keys of the certificate pack.
        /// </summary>
        [Description("Protects the private keys of the certificate pack.")]
        [Throws(typeof(Exception))]
        void ProtectOwnCertificatePack([CanBeNull] string newPrivateKeyPassword);

        /// <summary>
        /// Retrieves the current trust lists for the application from the certificate manager,
        /// and refreshes own certificate stores accordingly.
        /// </summary>
        [Description("Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.")]
        [Throws(typeof(Exception))]
        UATrustListMasks RefreshTrustLists(
            [NotNull] object gdsEndpointDescriptor,
            bool updateGdsRegistration);

        /// <summary>
        /// Creates an application registration in the GDS, assigning it a new application ID.
        /// Existing registrations with the same application URI are removed first.
        /// </summary>
        [Description("Creates an application registration in the GDS, assigning it a new application ID. Existing registrations with the same application URI are removed first.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UANodeId RegisterToGds(
            [NotNull] object gdsEndpointDescriptor);

        /// <summary>
        /// Removes the own certificate pack the application is currently configured to use.
        /// </summary>
        [Description("Removes the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        void RemoveOwnCertificatePack();

        /// <summary>
        /// Removes the own certificates the application is currently configured to use, that match
        /// the specified sub-id pattern and certificate type, and returns the number of certificates removed.
        /// </summary>
        [Description("Removes the own certificates the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        int RemoveOwnCertificatesOrCertificatePack(
            [CanBeNull] string certificateSubIdPattern,
            [CanBeNull] object certificateTypeId,
            bool mustExist,
            bool updateTrustedPeerCertificates);

        /// <summary>
        /// Removes the password used to access the private key for given certificate.
        /// </summary>
        [Description("Removes the password used to access the private key for given certificate.")]
        [Throws(typeof(Exception))]
        void RemovePrivateKeyPassword([CanBeNull] string certificateSubId);

        /// <summary>
        /// Revokes the own certificates or certificate pack issued by the Certificate Manager (CM).
        /// </summary>
        [Description("Revokes the own certificates or certificate pack issued by the Certificate Manager (CM).")]
        [Throws(typeof(Exception))]
        int RevokeOwnCertificatesOrCertificatePack(
            [NotNull] object gdsEndpointDescriptor,
            [CanBeNull] string certificateSubIdPattern,
            [CanBeNull] object certificateTypeId);

        /// <summary>
        /// Sets the password used to access the private key for given certificate.
        /// </summary>
        [Description("Sets the password used to access the private key for given certificate.")]
        [Throws(typeof(Exception))]
        void SetPrivateKeyPassword(
            [CanBeNull] string certificateSubId,
            [CanBeNull] string privateKeyPassword);

        /// <summary>
        /// Unprotects the private keys of the certificate pack.
        /// </summary>
        [Description("Unprotects the private keys of the certificate pack.")]
        [Throws(typeof(Exception))]
        void UnprotectOwnCertificatePack();

        /// <summary>
        /// Removes an application registration from the GDS, if it exists.
        /// All existing registrations for the application URI are removed.
        /// </summary>
        [Description("Removes an application registration from the GDS, if it exists. All existing registrations for the application URI are removed.")]
        [Throws(typeof(Exception))]
        void UnregisterFromGds(
            [NotNull] object gdsEndpointDescriptor);

        /// <summary>
        /// Updates an application registration in the GDS, keeping its application ID.
        /// A new registration is created if the application is not yet registered in the GDS.
        /// Preexisting registrations with the same application URI are removed.
        /// </summary>
        [Description("Updates an application registration in the GDS, keeping its application ID. A new registration is created if the application is not yet registered in the GDS. Preexisting registrations with the same application URI are removed.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UANodeId UpdateGdsRegistration(
            [NotNull] object gdsEndpointDescriptor);

        /// <summary>
        /// Validates the own certificate pack the application is currently configured to use.
        /// </summary>
        [Description("Validates the own certificate pack the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        void ValidateOwnCertificatePack();

        /// <summary>
        /// Validates the own certificate or certificate pack the application is currently configured to use,
        /// based on the specified parameters.
        /// </summary>
        [Description("Validates the own certificate or certificate pack the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        void ValidateOwnCertificateOrCertificatePack([NotNull] object certificateGenerationArguments);

        /// <summary>
        /// Assigning null is declared invalid and raises ArgumentNullException, so COM callers must
        /// always supply a parameters object; the getter never returns null.
        /// </summary>
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        UAClientServerApplicationParameters ApplicationParameters
            { [Description("Contains parameters that define the OPC UA application and its behavior.")] get; [Throws(typeof(ArgumentNullException))] set; }

        /// <summary>
        /// When false, data shared through this component, such as ApplicationParameters, is left
        /// out of serialization, so a deserialized copy will not carry it.
        /// </summary>
        bool SerializeSharedData
            { [Description("Determines whether shared data made available by this component (such as ApplicationParameters) will be serialized.")] get; set; }
    }
#pragma warning restore 618
}
