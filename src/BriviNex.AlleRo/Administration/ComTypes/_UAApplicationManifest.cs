// This is a generated file! Please edit the source only.

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Security;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.ValueDomains;

// ReSharper disable InconsistentNaming


namespace BriviNex.EasyOpc.UA.Administration.ComTypes
{
/// <summary>
/// The OPC UA application manifest, i.e. the application registration information together with data related to
/// PKI administration, such as paths to the certificate stores used.
/// </summary>
/// <remarks>
/// This object can be used to provide the appliation registration information and additional PKI-related data
/// when managing OPC UA client applications.
/// </remarks>
[ComVisible(true)]
[CLSCompliant(false)]
[Description("The OPC UA application manifest, i.e. the application registration information together with data related to PKI administration, such as paths to the certificate stores used.")]
[Guid("2C6D6170-BDF2-4932-BDBF-B82E8E8CC6B6")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.PseudoInterface)]
[MembersFrom(typeof(BriviNex.EasyOpc.UA.Discovery.ComTypes._UAApplicationElement))]
public interface _UAApplicationManifest
{
	#region Methods

	/// <summary>Returns a string that represents the current object.   </summary> 
	[Description("Returns a string that represents the current object.")]
	[NotNull]
	new string ToString();

	/// <summary>Determines whether the specified object is equal to the current object.   </summary> 
	[Description("Determines whether the specified object is equal to the current object.")]
	[ComAlias("Boolean")]
	new bool Equals([CanBeNull] object obj);

	/// <summary>Returns a hash code for the current object.   </summary> 
	[Description("Returns a hash code for the current object.")]
	[ComAlias("Int32")]
	new int GetHashCode();

	/// <summary>Gets the Type of the current instance.   </summary> 
	[Description("Gets the Type of the current instance.")]
	[ThrowsNothing]
	[CanBeNull]
	new Type GetType();

	/// <summary>Creates a new object that is a copy of the current instance.   </summary> 
	[Description("Creates a new object that is a copy of the current instance.")]
	[NotNull]
	[ComAlias("Object")]
	new object Clone();

	/// <summary>Converts an application element returned by discovery to an endpoint descriptor.   </summary> 
	[Description("Converts an application element returned by discovery to an endpoint descriptor.")]
	[NotNull]
	[ComAlias("UAEndpointDescriptor")]
	UAEndpointDescriptor ToUAEndpointDescriptor();

	#endregion

	#region Properties

	/// <summary>The display string for the current object.   </summary> 
	[DispId(0)]
	[CanBeNull]
	[ImplementedThrough(typeof(object), "ToString")]
	new string DisplayString { [Description("The display string for the current object.")] get; }

	/// <summary>The OPC-UA client application name. When empty, the component will make an application name automatically.   </summary> 
	[NotNull]
	string ApplicationName { [Description("The OPC-UA client application name. When empty, the component will make an application name automatically.")] get; [param: CanBeNull] set; }

	/// <summary>The type of application.   </summary> 
	[InstanceOverride(1, SettingsOverrideItemKind.Meaningless)]
	new UAApplicationTypes ApplicationType { [Description("The type of application.")] get; set; }

	/// <summary>The OPC-UA client application URI string. When empty, the component will make a URI string automatically.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string ApplicationUriString { [Description("The OPC-UA client application URI string. When empty, the component will make a URI string automatically.")] get; [param: CanBeNull] set; }

	/// <summary>The URL that can be used to reach the application, using discovery.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string DiscoveryUriString { [Description("The URL that can be used to reach the application, using discovery.")] get; [param: CanBeNull] set; }

	/// <summary>The URLs that can be used to reach the application, using discovery.   </summary> 
	[NotNull]
	[ItemNotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Meaningless)]
	new StringCollection DiscoveryUriStrings { [Description("The URLs that can be used to reach the application, using discovery.")] get; set; }

	/// <summary>The OPC-UA client product URI string. When empty, the component will make a URI string automatically.   </summary> 
	[NotNull]
	string ProductUriString { [Description("The OPC-UA client product URI string. When empty, the component will make a URI string automatically.")] get; [param: CanBeNull] set; }

	/// <summary>URI strings of the OPC UA security policies supported by the application.   </summary> 
	[NotNull]
	[ItemNotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Meaningless)]
	StringCollection SecurityPolicyUriStrings { [Description("URI strings of the OPC UA security policies supported by the application.")] get; [Throws(typeof(ArgumentNullException))] set; }

	/// <summary>The Server capabilities supported by the Server.   </summary> 
	[NotNull]
	[ItemNotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Meaningless)]
	new StringCollection ServerCapabilities { [Description("The Server capabilities supported by the Server.")] get; set; }

	/// <summary>The set of Server capabilities supported by the Server.   </summary> 
	[CanBeNull]
	[ItemNotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Meaningless)]
	new StringSet ServerCapabilitySet { [Description("The set of Server capabilities supported by the Server.")] get; }

	/// <summary>A country or region (two-letter code).   </summary> 
	[NotNull]
	string CountryName { [Description("A country or region (two-letter code).")] get; [param: CanBeNull] set; }

	/// <summary>The store containing trusted certification authorities for HTTPS certificates.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string HttpsIssuerStorePath { [Description("The store containing trusted certification authorities for HTTPS certificates.")] get; [param: CanBeNull] set; }

	/// <summary>The store containing trusted HTTPS certificates.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string HttpsTrustedStorePath { [Description("The store containing trusted HTTPS certificates.")] get; [param: CanBeNull] set; }

	/// <summary>The subject name of the client application certificate. When empty, the component will make a subject name automatically.   </summary> 
	[NotNull]
	[Obsolete("It is strongly recommended to use the ApplicationName and other properties instead.")]
	string InstanceCertificateSubject { [Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")] get; [param: CanBeNull] set; }

	/// <summary>The store containing trusted certification authorities for instance certificates.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string InstanceIssuerStorePath { [Description("The store containing trusted certification authorities for instance certificates.")] get; [param: CanBeNull] set; }

	/// <summary>The store containing application instance certificate (or where the application instance certificate will be created).   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string InstanceOwnStorePath { [Description("The store containing application instance certificate (or where the application instance certificate will be created).")] get; [param: CanBeNull] set; }

	/// <summary>The store containing trusted instance certificates.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string InstanceTrustedStorePath { [Description("The store containing trusted instance certificates.")] get; [param: CanBeNull] set; }

	/// <summary>A locality name.   </summary> 
	[NotNull]
	string LocalityName { [Description("A locality name.")] get; [param: CanBeNull] set; }

	/// <summary>An organization name.   </summary> 
	[NotNull]
	string OrganizationName { [Description("An organization name.")] get; [param: CanBeNull] set; }

	/// <summary>An organizational unit name.   </summary> 
	[NotNull]
	string OrganizationalUnitName { [Description("An organizational unit name.")] get; [param: CanBeNull] set; }

	/// <summary>The store for rejected certificates to be reviewed.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string RejectedStorePath { [Description("The store for rejected certificates to be reviewed.")] get; [param: CanBeNull] set; }

	/// <summary>A state or province name.   </summary> 
	[NotNull]
	string StateOrProvinceName { [Description("A state or province name.")] get; [param: CanBeNull] set; }

	/// <summary>The store containing trusted certification authorities for user certificates.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string UserIssuerStorePath { [Description("The store containing trusted certification authorities for user certificates.")] get; [param: CanBeNull] set; }

	/// <summary>The store containing trusted user certificates.   </summary> 
	[NotNull]
	[InstanceOverride(1, SettingsOverrideItemKind.Recommended)]
	string UserTrustedStorePath { [Description("The store containing trusted user certificates.")] get; [param: CanBeNull] set; }

	#endregion

}  // interface _UAApplicationManifest

}  // namespace BriviNex.EasyOpc.UA.Administration.ComTypes
