using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Administration
{
/// <summary>
/// An interface to a read-only version of <see cref="UAApplicationManifest"/>.
/// </summary>
[ComVisible(false)]
[ExceptionContractAnnotation(true)]
public interface IUAReadOnlyApplicationManifest : IUAReadOnlyApplicationElement
{
	/// <summary>
	/// A country or region (two-letter code).
	/// </summary>
	[Description("A country or region (two-letter code).")]
	[NotNull]
	string CountryName { [ThrowsNothing] get; }

	/// <summary>
	/// The store containing trusted certification authorities for HTTPS certificates.
	/// </summary>
	[Description("The store containing trusted certification authorities for HTTPS certificates.")]
	[NotNull]
	string HttpsIssuerStorePath { [ThrowsNothing] get; }

	/// <summary>
	/// The store containing trusted HTTPS certificates.
	/// </summary>
	[Description("The store containing trusted HTTPS certificates.")]
	[NotNull]
	string HttpsTrustedStorePath { [ThrowsNothing] get; }

	/// <summary>
	/// The subject name of the client application certificate.
	/// When empty, the component will make a subject name automatically.
	/// </summary>
	[Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")]
	[NotNull]
	string InstanceCertificateSubject { [ThrowsNothing] get; }

	/// <summary>
	/// The store containing trusted certification authorities for instance certificates.
	/// </summary>
	[Description("The store containing trusted certification authorities for instance certificates.")]
	[NotNull]
	string InstanceIssuerStorePath { [ThrowsNothing] get; }

	/// <summary>
	/// The store containing application instance certificate (or where the application instance certificate will
	/// be created).
	/// </summary>
	[Description("The store containing application instance certificate (or where the application instance certificate will be created).")]
	[NotNull]
	string InstanceOwnStorePath { [ThrowsNothing] get; }

	/// <summary>
	/// The store containing trusted instance certificates.
	/// </summary>
	[Description("The store containing trusted instance certificates.")]
	[NotNull]
	string InstanceTrustedStorePath { [ThrowsNothing] get; }

	/// <summary>
	/// A locality name.
	/// </summary>
	[Description("A locality name.")]
	[NotNull]
	string LocalityName { [ThrowsNothing] get; }

	/// <summary>
	/// An organization name.
	/// </summary>
	[Description("An organization name.")]
	[NotNull]
	string OrganizationName { [ThrowsNothing] get; }

	/// <summary>
	/// An organizational unit name.
	/// </summary>
	[Description("An organizational unit name.")]
	[NotNull]
	string OrganizationalUnitName { [ThrowsNothing] get; }

	/// <summary>
	/// The store for rejected certificates to be reviewed.
	/// </summary>
	[Description("The store for rejected certificates to be reviewed.")]
	[NotNull]
	string RejectedStorePath { [ThrowsNothing] get; }

	/// <summary>
	/// URI strings of the OPC UA security policies supported by the application.
	/// </summary>
	[Description("URI strings of the OPC UA security policies supported by the application.")]
	[NotNull]
	[ItemNotNull]
	StringCollection SecurityPolicyUriStrings { [ThrowsNothing] get; }

	/// <summary>
	/// A state or province name.
	/// </summary>
	[Description("A state or province name.")]
	[NotNull]
	string StateOrProvinceName { [ThrowsNothing] get; }

	/// <summary>
	/// The store containing trusted certification authorities for user certificates.
	/// </summary>
	[Description("The store containing trusted certification authorities for user certificates.")]
	[NotNull]
	string UserIssuerStorePath { [ThrowsNothing] get; }

	/// <summary>
	/// The store containing trusted user certificates.
	/// </summary>
	[Description("The store containing trusted user certificates.")]
	[NotNull]
	string UserTrustedStorePath { [ThrowsNothing] get; }

}  // interface IUAReadOnlyApplicationManifest

}  // namespace BriviNex.EasyOpc.UA.Administration
