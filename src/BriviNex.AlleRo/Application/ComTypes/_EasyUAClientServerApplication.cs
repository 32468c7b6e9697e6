using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Specialized.ComTypes;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;
using BriviNex.EasyOpc.UA.OperationModel;
using UAApplicationElement=BriviNex.EasyOpc.UA.Discovery.UAApplicationElement;
using UANodeId=BriviNex.EasyOpc.UA.AddressSpace.UANodeId;
using _UANodeIdUAApplicationElementReadOnlyDictionary=BriviNex.EasyOpc.UA.ComTypes._UANodeIdUAApplicationElementReadOnlyDictionary;
using UAApplicationManifest=BriviNex.EasyOpc.UA.Administration.UAApplicationManifest;
using _StringStringDictionary=BriviNex.BaseLib.Collections.Specialized.ComTypes._StringStringDictionary;
using UATrustListMasks=BriviNex.EasyOpc.UA.Gds.UATrustListMasks;
using _StringUANodeIdReadOnlyDictionary=BriviNex.EasyOpc.UA.ComTypes._StringUANodeIdReadOnlyDictionary;

namespace BriviNex.EasyOpc.UA.Application.ComTypes
{

// === COM-support interfaces ===

/// <summary>The <c>_EasyUAClientServerApplication</c> interface is a representation of the <c>EasyUAClientServerApplication</c> ActiveX object in managed code.</summary>
[ComVisible(true)]
[Guid("B7F50F59-162D-4bad-829F-3069BD5BB8C3")]
[InterfaceKind(ComInterfaceKind.Control)]
[MembersFrom(typeof(IEventLocking))]
[MembersFrom(typeof(IServiceProvider))]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[CLSCompliant(false)]
[Description("Allows management of the OPC UA client/server application.")]
public interface _EasyUAClientServerApplication
{
    /// <summary>Returns a string that represents the current object.</summary>
    /// <returns>A string that represents the current object.</returns>
    [NotNull]
    [Description("Returns a string that represents the current object.")]
    string ToString();    

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>Value <c>true</c> if the specified object is equal to the current object; otherwise, value <c>false</c>.</returns>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals(
        [CanBeNull] object obj);

    /// <summary>Returns a hash code for the current object.</summary>
    /// <returns>A hash code for the current object.</returns>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>Gets the <see cref="Type"/> of the current instance.</summary>
    /// <returns>
    /// The exact  <see cref="Type">runtime class type</see> of the current instance.
    /// </returns>
    [CanBeNull]
    [ThrowsNothing]
    [Description("Gets the Type of the current instance.")]
    Type GetType();

    /// <summary>The display string for the current object.</summary>
    [DispId(0)]
    [ImplementedThrough(typeof(object), "ToString")]
    [CanBeNull]
    string DisplayString { [Description("The display string for the current object.")] get; }



    /// <summary>Determines whether events are currently locked.</summary>
    [ThrowsNothing]
    [DefaultValue(false)]
    bool AreEventsLocked { [Description("Determines whether events are currently locked.")] get; }

    /// <summary>Locks the events on the component.</summary>
    /// <remarks>
    /// Successive calls of this method cause increment of an internal reference counter.
    /// It must be matched by the same number of calls to <see cref="UnlockEvents"/> in order to unlock events again.
    /// </remarks>
    [Description("Locks the events on the component.")]
    [ThrowsNothing]
    void LockEvents();

    /// <summary>Unlocks the events on the component.</summary>
    /// <exception cref="InvalidOperationException">
    /// Thrown when the number of invocations of method <see cref="UnlockEvents"/> exceeds that of method <see cref="LockEvents"/>.
    /// </exception>
    [Description("Unlocks the events on the component.")]
    [Throws(typeof(InvalidOperationException))]
    void UnlockEvents();

    /// <summary>Gets the service object of the specified type.</summary>
    /// <param name="serviceType">An object that specifies the type of service object to get.</param>
    /// <returns>A service object of type <paramref name="serviceType"/>, or null if there is no service object of type <paramref name="serviceType"/>.</returns>
    /// <exception cref="ArgumentNullException">Thrown when <paramref name="serviceType"/> is null.</exception>
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    [Description("Gets the service object of the specified type.")]
    object GetService([NotNull] Type serviceType);




    /// <summary>
    /// A dictionary containing the application ID for each GDS endpoint the application is registered with,
    /// as known to the application.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    _StringUANodeIdReadOnlyDictionary ApplicationIdDictionary
    {
        // The Description here repeats the property's summary so that tools reading attributes
        // through reflection see the same text as the XML documentation. Keep the two in step when
        // either one changes. Because the interface is declared InterfaceIsIUnknown, COM clients
        // bind to it through vtable slots in declaration order, and each property getter takes a
        // slot of its own. Adding, removing or reordering members anywhere in this interface
        // shifts the slots of every member after it and breaks clients built against the current
        // layout. ThrowsNothing records the contract that reading the dictionary does not raise. A
        // caller that has no registrations yet should get a dictionary back rather than an
        // exception, which is consistent with the NotNull annotation on the property.
        [Description("A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")]
        [ThrowsNothing]
        get;
    }

    /// <summary>The PKI store group used by the OPC UA application.</summary>
    [NotNull]
    IPkiApplicationStoreGroup ApplicationStoreGroup
    {
        // The store group is annotated NotNull and ThrowsNothing, so callers may read it without a
        // null check or exception handling. An implementation has to keep a store group available
        // for the whole life of the object, not only after certificates have been created.
        [Description("The PKI store group used by the OPC UA application.")]
        [ThrowsNothing]
        get;
    }

    /// <summary>The certificate generation parameters used by the application if no other parameters are specified.</summary>
    [NotNull]
    CertificateGenerationParameters CertificateGenerationParameters
    {
        // These parameters are the fallback used when a caller supplies no generation arguments of
        // its own. The getter is annotated NotNull and ThrowsNothing, so the fallback must always
        // be present and safe to read.
        [Description("The certificate generation parameters used by the application if no other parameters are specified.")]
        [ThrowsNothing]
        get;
    }

    /// <summary>The certificate request parameters used by the application if no other parameters are specified.</summary>
    [NotNull]
    UACertificateRequestParameters CertificateRequestParameters
    {
        // These are the fallback request parameters, by the same rule as the generation parameters
        // above. The getter is annotated NotNull and ThrowsNothing, so callers can rely on getting
        // a value back without handling an exception.
        [Description("The certificate request parameters used by the application if no other parameters are specified.")]
        [ThrowsNothing]
        get;
    }

    /// <summary>The certificate type Id of the default certificate type used by the application.</summary>
    [NotNull]
    UANodeId DefaultCertificateTypeId
    {
        // The default certificate type is the one used when a method takes a certificate type
        // argument and the caller gives none. The getter must return a non-null UANodeId without
        // throwing, even when PackCertificateTypeIds is empty.
        [Description("The certificate type Id of the default certificate type used by the application.")]
        [ThrowsNothing]
        get;
    }

    /// <summary>A collection of host names for the application instance.</summary>
    [NotNull, ItemNotNull]
    StringCollection HostNames { [Description("A collection of host names for the application instance.")] get; }

    /// <summary>The certificate type Ids of the certificates in the application certificate pack.</summary>
    [NotNull, ItemNotNull]
    UANodeIdCollection PackCertificateTypeIds { [Description("The certificate type Ids of the certificates in the application certificate pack.")] get; }

    /// <summary>Determines whether GDS and CM operations are supported.</summary>
    /// <returns>Value <c>true</c> if GDS and CM operations are supported; value <c>false</c> otherwise.</returns>
    bool SupportsGds
    {
        // Callers are expected to check SupportsGds before they invoke the GDS and certificate
        // manager members, such as RegisterToGds, RefreshTrustLists and ObtainNewCertificatePack,
        // because those members are declared to throw. This getter is annotated ThrowsNothing, so
        // checking it is always a safe first step.
        [Description("Determines whether GDS and CM operations are supported.")]
        [ThrowsNothing]
        get;
    }

    /// <summary>Assures presence and validity of the own certificate pack the application is currently configured to use.</summary>
    /// <returns>
    /// Value <c>true</c> if the certificate was replaced (generated); value <c>false</c> otherwise.
    /// </returns>
    [Description("Assures presence and validity of the own certificate pack the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    bool AssureOwnCertificatePack();

    /// <summary>
    /// Assures presence and validity of the own certificate or certificate pack the application is currently
    /// configured to use.
    /// </summary>
    /// <param name="createOwnCertificateArguments">Arguments for creation of the own certificate or certificate pack.</param>
    /// <returns>
    /// Value <c>true</c> if the certificate was replaced (generated); value <c>false</c> otherwise.
    /// </returns>
    [Description("Assures presence and validity of the own certificate or certificate pack the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    bool AssureOwnCertificateOrCertificatePack(
        [NotNull] object createOwnCertificateArguments);

    /// <summary>Assures the presence of the own application certificate pack in the trusted peers certificate store.</summary>
    [Description("Assures the presence of the own application certificate pack in the trusted peers certificate store.")]
    [Throws(typeof(Exception))]
    void AssureOwnTrustedPeersCertificatePack();

    /// <summary>Assures the presence of the own application certificate or certificate pack in the trusted peers certificate store.</summary>
    [Description("Assures the presence of the own application certificate or certificate pack in the trusted peers certificate store.")]
    [Throws(typeof(Exception))]
    void AssureOwnTrustedPeersCertificateOrCertificatePack(
        [CanBeNull] string certificateSubId,
        [NotNull] object certificateTypeId);

    /// <summary>Creates the own certificate pack the application is currently configured to use.</summary>
    [Description("Creates the own certificate pack the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    void CreateOwnCertificatePack();

    /// <summary>Creates the own certificate or certificate pack the application is currently configured to use.</summary>
    /// <param name="createOwnCertificateArguments">Arguments for creation of the own certificate or certificate pack.</param>
    [Description("Creates the own certificate or certificate pack the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    void CreateOwnCertificateOrCertificatePack(
        [NotNull] object createOwnCertificateArguments);

    /// <summary>Exports the OPC UA application configuration data into an XML stream.</summary>
    /// <param name="stream">The stream to export data into.</param>
    [Description("Exports the OPC UA application configuration data into an XML stream.")]
    [Throws(typeof(Exception))]
    void ExportApplicationConfiguration(
        [NotNull] System.IO.Stream stream);

    /// <summary>Exports the OPC UA application configuration data into an XML file.</summary>
    /// <param name="filePath">Path to the XML file into which data should be exported.</param>
    [Description("Exports the OPC UA application configuration data into an XML file.")]
    [Throws(typeof(Exception))]
    void ExportApplicationConfigurationToFile(
        [CanBeNull] string filePath);

    /// <summary>Exports the own certificate and optionally its private key to a given file.</summary>
    /// <param name="exportCertificateArguments">Arguments for exporting the certificate.</param>
    [Description("Exports the own certificate and optionally its private key to a given file.")]
    [Throws(typeof(Exception))]
    void ExportOwnCertificateOrCertificatePackToFile(
        [NotNull] object exportCertificateArguments);

    /// <summary>Exports the registration data of the OPC UA application into an XML stream.</summary>
    /// <param name="stream">The stream to export data into.</param>
    [Description("Exports the registration data of the OPC UA application into an XML stream.")]
    [Throws(typeof(Exception))]
    void ExportRegisteredApplication(
        [NotNull] System.IO.Stream stream);

    /// <summary>Exports the registration data of the OPC UA application into an XML file.</summary>
    /// <param name="filePath">Path to the XML file into which data should be exported.</param>
    [Description("Exports the registration data of the OPC UA application into an XML file.")]
    [Throws(typeof(Exception))]
    void ExportRegisteredApplicationToFile(
        [CanBeNull] string filePath);

    /// <summary>Exports the security settings of the OPC UA application into an XML stream.</summary>
    /// <param name="stream">The stream to export data into.</param>
    [Description("Exports the security settings of the OPC UA application into an XML stream.")]
    [Throws(typeof(Exception))]
    void ExportSecuredApplication(
        [NotNull] System.IO.Stream stream);

    /// <summary>Exports the security settings of the OPC UA application into an XML file.</summary>
    /// <param name="filePath">Path to the XML file into which data should be exported.</param>
    [Description("Exports the security settings of the OPC UA application into an XML file.")]
    [Throws(typeof(Exception))]
    void ExportSecuredApplicationToFile(
        [CanBeNull] string filePath);

    /// <summary>Finds all registrations for this application URI in the GDS.</summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to search registrations in, or null to search in the GDS endpoint that is currently active.
    /// </param>
    /// <returns>
    /// A collection with results of the search in form of a dictionary, in which each key is the application ID, and
    /// the value is the application record.
    /// </returns>
    [ElementsNotNull]
    [NotNull]
    [Description("Finds all registrations for this application URI in the GDS.")]
    [Throws(typeof(Exception))]
    _UANodeIdUAApplicationElementReadOnlyDictionary FindGdsRegistrations(
        [NotNull] object gdsEndpointDescriptor);

    /// <summary>Finds the own certificate the application is currently configured to use.</summary>
    /// <param name="certificateSubId">Sub-Id of the certificate to find.</param>
    /// <param name="certificateTypeId">UANodeId (Id) of the certificate type that is requested, if any.</param>
    /// <returns>
    /// The found certificate object, or null if the certificate does not exist.
    /// </returns>
    [CanBeNull]
    [Description("Finds the own certificate the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    _PkiCertificate FindOwnCertificate(
        [CanBeNull] string certificateSubId,
        [NotNull] object certificateTypeId);

    /// <summary>Gets the OPC UA registration information for this application.</summary>
    /// <returns>The OPC UA registration information for this application.</returns>
    [NotNull]
    [Description("Gets the OPC UA registration information for this application.")]
    [Throws(typeof(Exception))]
    UAApplicationElement GetApplicationElement();

    /// <summary>Gets an application ID assigned to the application by a specified GDS.</summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to get application ID from, or null to get the application ID from the GDS endpoint that is
    /// currently active.
    /// </param>
    /// <returns>
    /// The application ID.
    /// </returns>
    [NotNull]
    [Description("Gets an application ID assigned to the application by a specified GDS.")]
    [Throws(typeof(Exception))]
    UANodeId GetApplicationId(
        [NotNull] object gdsEndpointDescriptor);

    /// <summary>Gets the subject distinguished name the application is configured to use for its certificates.</summary>
    /// <param name="certificateSubId">Sub-ID of the certificate, or null for the default ID.</param>
    /// <returns>The subject distinguished name the certificate is configured to use.</returns>
    [NotNull]
    [Description("Gets the subject distinguished name the application is configured to use for its certificates.")]
    [Throws(typeof(Exception))]
    string GetCertificateSubjectName(
        [CanBeNull] string certificateSubId);

    /// <summary>
    /// Gets a dictionary of certificate subject names corresponding to all application certificate sub-ids.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    [Description("Gets a dictionary of certificate subject names corresponding to all application certificate sub-ids.")]
    [Throws(typeof(Exception))]
    _StringStringDictionary GetCertificateSubjectNameDictionary();

    /// <summary>
    /// Gets the effective OPC UA application manifest, i.e. the currently used application registration information
    /// together with data related to PKI administration, such as paths to the certificate stores used.
    /// </summary>
    [NotNull]
    [Description("Gets the effective OPC UA application manifest, i.e. the currently used application registration information together with data related to PKI administration, such as paths to the certificate stores used.")]
    [Throws(typeof(Exception))]
    UAApplicationManifest GetEffectiveApplicationManifest();

    /// <summary>
    /// Get the effective application host names.
    /// </summary>
    /// <param name="hostNames">
    /// Specified host names, or null to use the host names from <see cref="HostNames"/>.
    /// </param>
    /// <returns>
    /// If <paramref name="hostNames"/> is null, this method returns the same collection as <see cref="HostNames"/>.
    /// </returns>
    [MustUseReturnValue]
    [NotNull, ItemNotNull]
    [Pure]
    [Description("Get the effective application host names.")]
    [Throws(typeof(Exception))]
    StringCollection GetEffectiveHostNames([CanBeNull] object hostNames);

    /// <summary>
    /// Gets the own certificate pack with given certificate sub-id, and optionally allowing for incomplete pack.
    /// </summary>
    /// <param name="certificateSubId">Sub-ID of the certificate pack, or null for the default certificate pack.</param>
    /// <param name="allowIncomplete">
    /// Specify true if the method should return a dictionary with empty values if the certificate pack is incomplete.
    /// Specify false (the default) if exception should be thrown in that case.
    /// </param>
    /// <returns>
    /// A dictionary with certificate type Ids of the certificates in the pack being keys, and the corresponding
    /// certificates being the values.
    /// </returns>
    [ElementsCanBeNull]
    [NotNull]
    [Description("Gets the own certificate pack with given certificate sub-id, and optionally allowing for incomplete pack.")]
    [Throws(typeof(Exception))]
    _UANodeIdPkiCertificateReadOnlyDictionary GetOwnCertificatePack(
        [CanBeNull] string certificateSubId,
        bool allowIncomplete);

    /// <summary>Gets the service object of the specified type, given by type name.</summary>
    /// <param name="serviceTypeName">An object that specifies the type of service object to get.</param>
    /// <returns>A service object of type <paramref name="serviceTypeName"/>, or null if there is no service object of type <paramref name="serviceTypeName"/>.</returns>
    [CanBeNull]
    [Description("Gets the service object of the specified type, given by type name.")]
    object GetServiceByName(
        [CanBeNull] string serviceTypeName);

    /// <summary>Determines strength of the password that is configured for use with the given certificate.</summary>
    /// <param name="certificateSubId">Sub-ID of the certificate, or null for the default ID.</param>
    /// <returns>Password strength as a value between 0.0 and 1.0. Value 0 for no password at all, value 1 for an extremely strong password.</returns>
    [Description("Determines strength of the password that is configured for use with the given certificate.")]
    [Throws(typeof(Exception))]
    float GetPrivateKeyPasswordStrength(
        [CanBeNull] string certificateSubId);

    /// <summary>Determines whether the application's own certificate or certificate pack is present, specifying certificate sub-id.</summary>
    /// <param name="certificateSubId">> Sub-ID of the certificate or certificate pack, or null for the default Sub-ID.</param>
    /// <param name="certificateTypeId">UANodeId (Id) of the certificate type that is requested, if any.</param>
    /// <returns>
    /// Value <c>true</c> if the application's own certificate or certificate pack is present; value <c>false</c> otherwise.
    /// </returns>
    [Description("Determines whether the application's own certificate or certificate pack is present, specifying certificate sub-id.")]
    [Throws(typeof(Exception))]
    bool HasOwnCertificateOrCertificatePack(
        [CanBeNull] string certificateSubId,
        [NotNull] object certificateTypeId);

    /// <summary>Determines whether the application's own certificate pack is present.</summary>
    /// <returns>Value <c>true</c> if the application's own certificate pack is present; value <c>false</c> otherwise.</returns>
    [Description("Determines whether the application's own certificate pack is present.")]
    [Throws(typeof(Exception))]
    bool HasOwnCertificatePack();

    /// <summary>Determines whether a non-empty password is in use for the given certificate.</summary>
    /// <param name="certificateSubId">Sub-ID of the certificate, or null for the default ID.</param>
    /// <returns>Value <c>true</c> if a non-empty password is in use; value <c>false</c> otherwise.</returns>
    [Description("Determines whether a non-empty password is in use for the given certificate.")]
    [Throws(typeof(Exception))]
    bool HasPrivateKeyPassword(
        [CanBeNull] string certificateSubId);

    /// <summary>Imports the own certificate or certificate pack and its private key from a given file.</summary>
    /// <param name="importCertificateArguments">Arguments for importing the certificate.</param>
    [Description("Imports the own certificate or certificate pack and its private key from a given file.")]
    [Throws(typeof(Exception))]
    void ImportOwnCertificateOrCertificatePackFromFile(
        [NotNull] object importCertificateArguments);

    /// <summary>Finds all application certificate sub-ids.</summary>
    /// <param name="certificateSubIdPattern">Sub-Id pattern, or null for all sub-ids.</param>
    /// <returns>
    /// Returns a set of the certificate sub-ids found.
    /// </returns>
    [ItemNotNull]
    [NotNull]
    [Description("Finds all application certificate sub-ids.")]
    [Throws(typeof(Exception))]
    StringSet ListCertificateSubIds(
        [CanBeNull] string certificateSubIdPattern);

    /// <summary>
    /// Retrieves certificate type elements for the certificate types available for a given application store kind.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to search certificate types in, or null to search in the GDS endpoint that is currently active.
    /// </param>
    /// <param name="applicationStoreKind">Application store kind whose supported certificate type ids are of interest.</param>
    /// <returns>
    /// A collection with search results in form of elements of type <see cref="UACertificateTypeElement"/>.
    /// </returns>
    [ItemNotNull]
    [NotNull]
    [Description("Retrieves certificate type elements for the certificate types available for a given application store kind.")]
    [Throws(typeof(Exception))]
    UACertificateTypeElementCollection ListCertificateTypeElements(
        [CanBeNull] object gdsEndpointDescriptor,
        PkiApplicationStoreKind applicationStoreKind);

    /// <summary>Obtains a new application own certificate or certificate pack from the certificate manager, and stores it for subsequent usage.</summary>
    /// <param name="arguments">
    /// Arguments for the new application certificate or certificate pack.
    /// </param>
    /// <returns>
    /// A dictionary with certificate type Ids of the certificates in the pack being keys, and the corresponding
    /// certificates being the values.
    /// </returns>
    [ElementsCanBeNull]
    [NotNull]
    [Description("Obtains a new application own certificate or certificate pack from the certificate manager, and stores it for subsequent usage.")]
    [Throws(typeof(Exception))]
    _UANodeIdPkiCertificateReadOnlyDictionary ObtainNewCertificateOrCertificatePack(
        [NotNull] object arguments);

    /// <summary>Obtains a new application certificate pack from the certificate manager, and stores it for subsequent usage.</summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to use, or null to use the GDS endpoint that is currently active.
    /// </param>
    /// <returns>
    /// A dictionary with certificate type Ids of the certificates in the pack being keys, and the corresponding
    /// certificates being the values.
    /// </returns>
    [ElementsCanBeNull]
    [NotNull]
    [Description("Obtains a new application certificate pack from the certificate manager, and stores it for subsequent usage.")]
    [Throws(typeof(Exception))]
    _UANodeIdPkiCertificateReadOnlyDictionary ObtainNewCertificatePack(
        [NotNull] object gdsEndpointDescriptor);

    /// <summary>Protects or unprotects the private key of the given certificate, or certificate pack.</summary>
    /// <param name="certificateSubId">Sub-Id of the certificate, or null for the default Id.</param>
    /// <param name="certificateTypeId">UANodeId (Id) of the certificate type that is requested, if any.</param>
    /// <param name="newPrivateKeyPassword">
    /// New password to be associated with the certificate's private key (to protect the key).
    /// Null or empty string specifies that the key should be unprotected.
    /// </param>
    /// <returns>
    /// Value <c>true</c> if the certificate had protected (encrypted) private key before (and therefore it had to be
    /// unprotected first); value false otherwise.
    /// </returns>
    [Description("Protects or unprotects the private key of the given certificate, or certificate pack.")]
    [Throws(typeof(Exception))]
    bool ProtectOrUnprotectOwnCertificateOrCertificatePack(
        [CanBeNull] string certificateSubId,
        [CanBeNull] object certificateTypeId,
        [CanBeNull] string newPrivateKeyPassword);

    /// <summary>Protects the private keys of the certificate pack.</summary>
    /// <param name="newPrivateKeyPassword">
    /// New password to be associated with the certificate's private key (to protect the key).
    /// </param>
    [Description("Protects the private keys of the certificate pack.")]
    [Throws(typeof(Exception))]
    void ProtectOwnCertificatePack(
        [CanBeNull] string newPrivateKeyPassword);

    /// <summary>
    /// Retrieves the current trust lists for the application from the certificate manager, and refreshes own
    /// certificate stores accordingly.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to retrieve trust lists from, or null to retrieve from the GDS endpoint that is currently active.
    /// </param>
    /// <param name="updateGdsRegistration">
    /// Specify true for the application to immediately re-register to GDS using the guest trust list, if needed.
    /// Specify false to retrieve the trust lists only.
    /// </param>
    /// <returns>
    /// A <see cref="UATrustListMasks"/> value that indicates which trust lists could be refreshed without encountering
    /// malformed information in them.
    /// </returns>
    [Description("Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.")]
    [Throws(typeof(Exception))]
    UATrustListMasks RefreshTrustLists(
        [NotNull] object gdsEndpointDescriptor,
        bool updateGdsRegistration);

    /// <summary>
    /// Creates an application registration in the GDS, assigning it a new application ID. Existing registrations with
    /// the same application URI are removed first.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to register in, or null to register in the endpoint that is currently active.
    /// </param>
    /// <returns>
    /// New application ID.
    /// </returns>
    [NotNull]
    [Description("Creates an application registration in the GDS, assigning it a new application ID. Existing registrations with the same application URI are removed first.")]
    [Throws(typeof(Exception))]
    UANodeId RegisterToGds(
        [NotNull] object gdsEndpointDescriptor);

    /// <summary>Removes the own certificate pack the application is currently configured to use.</summary>
    [Description("Removes the own certificate pack the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    void RemoveOwnCertificatePack();

    /// <summary>Removes the own certificates the application is currently configured to use.</summary>
    /// <param name="certificateSubIdPattern">
    /// Sub-ID pattern of the certificates to include, or null (or empty string) for any.
    /// Specify the exact Sub-ID to remove only one certificate.
    /// </param>
    /// <param name="certificateTypeId">
    /// UANodeId (Id) of the certificate type of certificates to include, or null to ignore this restriction.
    /// </param>
    /// <param name="mustExist">
    /// Specifies that exception should be raised if there are no certificates that can be deleted.
    /// </param>
    /// <param name="updateTrustedPeerCertificates">
    /// Pass true to update trusted peer certificate stores to remove the trust, or false to leave them unchanged.
    /// </param>
    /// <returns>Number of certificates actually removed.</returns>
    [Description("Removes the own certificates the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    int RemoveOwnCertificatesOrCertificatePack(
        [CanBeNull] string certificateSubIdPattern,
        [CanBeNull] object certificateTypeId,
        bool mustExist,
        bool updateTrustedPeerCertificates);

    /// <summary>Removes the password used to access the private key for given certificate.</summary>
    /// <param name="certificateSubId">Sub-ID of the certificate, or null for the default ID.</param>
    [Description("Removes the password used to access the private key for given certificate.")]
    [Throws(typeof(Exception))]
    void RemovePrivateKeyPassword(
        [CanBeNull] string certificateSubId);

    /// <summary>Revokes the own certificates or certificate pack issued by the Certificate Manager (CM).</summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to revoke certificates at, or null to use the GDS endpoint that is currently active.
    /// </param>
    /// <param name="certificateSubIdPattern">
    /// Sub-ID pattern of the certificates to include, or null (or empty string) for any.
    /// Specify the exact Sub-ID to revoke only one certificate.
    /// </param>
    /// <param name="certificateTypeId">
    /// UANodeId (Id) of the certificate type of certificates to include, or null to ignore this restriction.
    /// </param>
    /// <returns>Number of certificates actually revoked.</returns>
    [Description("Revokes the own certificates or certificate pack issued by the Certificate Manager (CM).")]
    [Throws(typeof(Exception))]
    int RevokeOwnCertificatesOrCertificatePack(
        [NotNull] object gdsEndpointDescriptor,
        [CanBeNull] string certificateSubIdPattern,
        [CanBeNull] object certificateTypeId);

    /// <summary>Sets the password used to access the private key for given certificate.</summary>
    /// <param name="certificateSubId">Sub-ID of the certificate, or null for the default ID.</param>
    /// <param name="privateKeyPassword">Private key password, or null to remove the password.</param>
    [Description("Sets the password used to access the private key for given certificate.")]
    [Throws(typeof(Exception))]
    void SetPrivateKeyPassword(
        [CanBeNull] string certificateSubId,
        [CanBeNull] string privateKeyPassword);

    /// <summary>Unprotects the private keys of the certificate pack.</summary>
    [Description("Unprotects the private keys of the certificate pack.")]
    [Throws(typeof(Exception))]
    void UnprotectOwnCertificatePack();

    /// <summary>
    /// Removes an application registration from the GDS, if it exists. All existing registrations for the
    /// application URI are removed.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to unregister the application from, or null to unregister from the GDS endpoint that is currently active.
    /// </param>
    [Description("Removes an application registration from the GDS, if it exists. All existing registrations for the application URI are removed.")]
    [Throws(typeof(Exception))]
    void UnregisterFromGds(
        [NotNull] object gdsEndpointDescriptor);

    /// <summary>
    /// Updates an application registration in the GDS, keeping its application ID. A new registration is created if
    /// the application is not yet registered in the GDS. Preexisting registrations with the same application URI are
    /// removed.
    /// </summary>
    /// <param name="gdsEndpointDescriptor">
    /// GDS endpoint to register in, or null to register in the endpoint that is currently active.
    /// </param>
    /// <returns>
    /// Application ID.
    /// </returns>
    [NotNull]
    [Description("Updates an application registration in the GDS, keeping its application ID. A new registration is created if the application is not yet registered in the GDS. Preexisting registrations with the same application URI are removed.")]
    [Throws(typeof(Exception))]
    UANodeId UpdateGdsRegistration(
        [NotNull] object gdsEndpointDescriptor);

    /// <summary>Validates the own certificate pack the application is currently configured to use.</summary>
    [Description("Validates the own certificate pack the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    void ValidateOwnCertificatePack();

    /// <summary>Validates the own certificate or certificate pack the application is currently configured to use.</summary>
    /// <param name="certificateGenerationArguments">Arguments for generation of the own certificate or certificate pack.</param>
    [Description("Validates the own certificate or certificate pack the application is currently configured to use.")]
    [Throws(typeof(Exception))]
    void ValidateOwnCertificateOrCertificatePack(
        [NotNull] object certificateGenerationArguments);
}

} // namespace BriviNex.EasyOpc.UA.Application.ComTypes
