using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates.ComTypes;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Gds;

namespace BriviNex.EasyOpc.UA.Application.ComTypes
{
    /// <summary>
    /// Allows management of the OPC UA client application.
    /// </summary>
    [Description("Allows management of the OPC UA client application.")]
    [MembersFrom(typeof(_EasyUAApplication))]
    [InterfaceKind(ComInterfaceKind.InteroperabilityInterface)]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Guid("B7F50F59-162D-4BAD-829F-3069BD5BB8C3")]
    [SuppressMessage("Design", "CA1409:ComVisibleTypesShouldBeCreatableIfNecessary")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface
        _EasyUAClientApplication
    {
        /// <returns>
        /// <see cref="IEasyUAClientApplication.ApplicationIdDictionary"/>
        /// </returns>
        [ElementsNotNull]
        [NotNull]
        _UAEndpointDescriptorUANodeIdReadOnlyDictionary ApplicationIdDictionary
        {
            // The COM view exposes the same per-endpoint ID mapping through a COM dictionary type,
            // since the generic read-only dictionary cannot cross COM.
            [Description(
                "A dictionary containing the application ID for each GDS endpoint the application is registered with, as known to the application.")]
            [ThrowsNothing]
            get;
        }

        /// <returns>
        /// <see cref="IEasyUAApplication.ApplicationStoreGroup"/>
        /// </returns>
        [NotNull]
        IPkiApplicationStoreGroup ApplicationStoreGroup
        {
            // Same store group as in the .NET interface; like there, reading it throws nothing.
            [Description("The PKI store group used by the OPC UA application.")]
            [ThrowsNothing]
            get;
        }

        /// <param name="stream">
        /// <copydocref nameref="Stream"/>
        /// </param>
        [Description("Exports the OPC UA application configuration data into an XML stream.")]
        [ThrowsAttribute(typeof(Exception))]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        void ExportApplicationConfiguration([NotNull] System.IO.Stream stream);

        /// <param name="filePath">
        /// <copydocref nameref="FilePath(String)"/>
        /// </param>
        [Description("Exports the OPC UA application configuration data into an XML file.")]
        [Throws(typeof(Exception))]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        void ExportApplicationConfigurationToFile([CanBeNull] string filePath);

        /// <param name="stream">
        /// <copydocref nameref="Stream"/>
        /// </param>
        [Description("Exports the registration data of the OPC UA application into an XML stream.")]
        [ThrowsAttribute(typeof(Exception))]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        void ExportRegisteredApplication([NotNull] System.IO.Stream stream);

        /// <param name="filePath">
        /// <copydocref nameref="FilePath(String)"/>
        /// </param>
        [Description("Exports the registration data of the OPC UA application into an XML file.")]
        [Throws(typeof(Exception))]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        void ExportRegisteredApplicationToFile([CanBeNull] string filePath);

        /// <param name="stream">
        /// <copydocref nameref="Stream"/>
        /// </param>
        [Description("Exports the security settings of the OPC UA application into an XML stream.")]
        [ThrowsAttribute(typeof(Exception))]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        void ExportSecuredApplication([NotNull] System.IO.Stream stream);

        /// <param name="filePath">
        /// <copydocref nameref="FilePath(String)"/>
        /// </param>
        [Description("Exports the security settings of the OPC UA application into an XML file.")]
        [Throws(typeof(Exception))]
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings")]
        void ExportSecuredApplicationToFile([CanBeNull] string filePath);

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <returns>
        /// <see cref="IEasyUAApplication.FindGdsRegistrations"/>
        /// </returns>
        [Description("Finds all registrations for this application URI in the GDS.")]
        [ElementsNotNull]
        [NotNull]
        [Throws(typeof(Exception))]
        _UANodeIdUAApplicationElementReadOnlyDictionary FindGdsRegistrations(
            [NotNull] object gdsEndpointDescriptor);

        /// <returns>
        /// The result is a <see cref="UAApplicationElement"/> object describing the application.
        /// </returns>
        [Description("Gets the OPC UA registration information for this application.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UAApplicationElement GetApplicationElement();

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <returns>
        /// The result is a <see cref="UANodeId"/> object with the application ID.
        /// </returns>
        [Description("Gets an application ID assigned to the application by a specified GDS.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UANodeId GetApplicationId([NotNull] object gdsEndpointDescriptor);

        /// <returns>
        /// <see cref="IEasyUAApplication.GetApplicationManifest"/>
        /// </returns>
        [Description(
            "Gets the OPC UA application manifest, i.e. the application registration information together with data related to PKI administration, such as paths to the certificate stores used.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UAApplicationManifest GetApplicationManifest();

        /// <returns>
        /// <see cref="IEasyUAApplication.GetInstanceCertificate"/>
        /// </returns>
        [CanBeNull]
        [Description("Gets the instance certificate the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        _PkiCertificate GetInstanceCertificate();

        /// <returns>
        /// A String with the subject distinguished name the application is configured to use for its certificates.
        /// </returns>
        [Description(
            "Gets the subject distinguished name the application is configured to use for its certificates.")]
        [NotNull]
        [Throws(typeof(Exception))]
        string GetCertificateSubjectName();

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <param name="parameters">
        /// <copydocref nameref="ParametersParameter(UAObtainNewCertificateParameters)"/>
        /// </param>
        /// <returns>
        /// The result is a PKI certificate.
        /// </returns>
        [Description(
            "Obtains a new application instance certificate from the certificate manager, and stores it for subsequent usage.")]
        [NotNull]
        [Throws(typeof(Exception))]
        _PkiCertificate ObtainNewCertificate([NotNull] object gdsEndpointDescriptor, [NotNull] object parameters);

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        [Description(
            "Retrieves the current trust lists for the application from the certificate manager, and refreshes own certificate stores accordingly.")]
        [Throws(typeof(Exception))]
        UATrustListMasks RefreshTrustLists([NotNull] object gdsEndpointDescriptor);

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <returns>
        /// <para>
        /// The result is the application ID the GDS assigned to itself.
        /// The application ID can be thereafter found in the dictionary returned by <see cref="ApplicationIdDictionary"/>.
        /// </para>
        /// </returns>
        [Description(
            "Creates an application registration in the GDS, assigning it a new application ID. Existing registrations with the same application URI are removed first.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UANodeId RegisterToGds([NotNull] object gdsEndpointDescriptor);

        /// <summary>
        /// Only the application's configured instance certificate is removed; GDS registrations and
        /// the recorded application IDs are not touched by this call.
        /// </summary>
        [Description("Removes the instance certificate the application is currently configured to use.")]
        [Throws(typeof(Exception))]
        void RemoveInstanceCertificate();

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        [Description(
            "Removes an application registration from the GDS, if it exists. All existing registrations for the application URI are removed.")]
        [Throws(typeof(Exception))]
        void UnregisterFromGds([NotNull] object gdsEndpointDescriptor);

        /// <param name="gdsEndpointDescriptor">
        /// <copydocref nameref="GdsEndpointDescriptor"/>
        /// </param>
        /// <returns>
        /// <para>
        /// The result is the application ID the GDS assigned to itself.
        /// The application ID can be thereafter found in the dictionary returned by <see cref="ApplicationIdDictionary"/>.
        /// </para>
        /// </returns>
        [Description(
            "Updates an application registration in the GDS, keeping its application ID. A new registration is created if the application is not yet registered in the GDS. Preexisting registrations with the same application URI are removed.")]
        [NotNull]
        [Throws(typeof(Exception))]
        UANodeId UpdateGdsRegistration([NotNull] object gdsEndpointDescriptor);

        #region _IDispatch dummy methods

        /// <returns>
        /// It is <b>null</b> (Nothing in Visual Basic) if the type has no display string defined. Otherwise, it is a string in the form of "Type(AdditionalDescriptionString)", such as "Circle(Radius=5)".
        /// </returns>
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes this the default member of the dual interface, so COM clients that
            // ask for the object's value receive this string; it is backed by ToString and may be
            // null.
            [Description("The display string for the current object.")]
            get;
        }

        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        [CanBeNull]
        new Type GetType();

        #endregion
    }
}
