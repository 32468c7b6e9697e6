using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Security.User;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Security.Subject;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;

namespace BriviNex.EasyOpc.UA;

/// <summary>
/// A generic OPC UA server (interface).
/// </summary>
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[BaseLib.Annotations.ExceptionContractAnnotation(true)]
public interface IEasyUAServer :
	IServiceProvider,
	IEasyUAServerEndpointMonitoring,
	BaseLib.ComponentModel.IReadOnlyStartable,
	NodeSpace.IUAGenericServerEvents
{
	/// <summary>
	/// The alternate URL strings of server endpoints.
	/// </summary>
	[Description("The alternate URL strings of server endpoints.")]
	[System.ComponentModel.Category("Communication")]
	[DisplayName("Alternate Endpoint URL Strings")]
	[JetBrains.Annotations.ItemNotNull]
	[BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	[BaseLib.Annotations.ThrowsNothing]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1721:Property names should not match get methods", Justification = "Refers to an endpoint, not the component")]
	StringCollection AlternateEndpointUrlStrings { get; }

	/// <summary>
	/// The URL strings of server endpoints.
	/// </summary>
	[Description("The URL strings of server endpoints.")]
	[System.ComponentModel.Category("Communication")]
	[DisplayName("Endpoint URL Strings")]
	[JetBrains.Annotations.ItemNotNull]
	[BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[JetBrains.Annotations.NotNull]
	[BaseLib.Annotations.ThrowsNothing]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1721:Property names should not match get methods", Justification = "Refers to an endpoint, not the component")]
	StringCollection EndpointUrlStrings { get; }

	/// <summary>
	/// A collection of host names for the application instance.
	/// </summary>
	[System.ComponentModel.Description("A collection of host names for the application instance.")]
	[System.ComponentModel.Category("Application")]
	[System.ComponentModel.DisplayName("Host Names")]
	[JetBrains.Annotations.ItemNotNull]
	[BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[BaseLib.Testing.PropertyBehavior(true)]
	[JetBrains.Annotations.NotNull]
	[BaseLib.Annotations.ThrowsNothing]
	StringCollection HostNames { get; }

	/// <summary>
	/// Specifies which message security modes to use.
	/// </summary>
	[Description("Specifies which message security modes to use.")]
	[System.ComponentModel.Category("Communication")]
	[DisplayName("Message Security Modes")]
	[BaseLib.Testing.PropertyBehavior(true)]
	UAMessageSecurityModes MessageSecurityModes
	{
		// Reading the modes never throws, so it is safe to call while the server is running.
		[BaseLib.Annotations.ThrowsNothing]
		get;
		// The setter checks the value against the flags enumeration and throws
		// InvalidEnumArgumentException for combinations that are not defined.
		[BaseLib.Annotations.Throws(typeof(InvalidEnumArgumentException))]
		set;
	}

	/// <summary>
	/// The OPC UA Objects folder of the server, and the nodes it contains (folders and data variables).
	/// </summary>
	[Description("The OPC UA Objects folder of the server, and the nodes it contains (folders and data variables).")]
	[System.ComponentModel.Category("Contents")]
	[DisplayName("Objects")]
	[JetBrains.Annotations.ItemNotNull]
	[JetBrains.Annotations.NotNull]
	[BaseLib.Annotations.ThrowsNothing]
	UAFolder Objects { get; }

	/// <summary>
	/// The default permission assignment for custom nodes in the Objects namespace.
	/// </summary>
	[Description("The default permission assignment for custom nodes in the Objects namespace.")]
	[System.ComponentModel.Category("Access Control")]
	[DisplayName("Objects Namespace Default Permission Assignment")]
	[BaseLib.Annotations.ElementsNotNull]
	[JetBrains.Annotations.NotNull]
	UAPermissionAssignment ObjectsNamespaceDefaultPermissionAssignment
	{
		// The getter never throws and never returns null.
		[BaseLib.Annotations.ThrowsNothing]
		get;
		// Null is rejected with ArgumentNullException. Custom nodes in the Objects namespace
		// depend on this assignment as their default, so it must never be missing.
		[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// The namespace (URI string) of the nodes under the Objects folder.
	/// </summary>
	[Description("The namespace (URI string) of the nodes under the Objects folder.")]
	[System.ComponentModel.Category("Contents")]
	[DisplayName("Objects Namespace URI String")]
	[JetBrains.Annotations.NotNull]
	[BaseLib.Testing.PropertyBehavior(true)]
	string ObjectsNamespaceUriString
	{
		// Reading the namespace URI never throws and always gives a non-null string.
		[BaseLib.Annotations.ThrowsNothing]
		get;
		// Null is rejected with ArgumentNullException. The value is not checked here for being a
		// well-formed URI.
		[BaseLib.Annotations.Throws(typeof(ArgumentNullException))]
		set;
	}

	/// <summary>
	/// Specifies whether this server should register itself with
	/// OPC UA Local Discovery Server (LDS).
	/// </summary>
	[Description("Specifies whether this server should register itself with OPC UA Local Discovery Server (LDS).")]
	[System.ComponentModel.Category("Application")]
	[DisplayName("Register With LDS")]
	[BaseLib.Testing.PropertyBehavior(true)]
	[BaseLib.Annotations.ThrowsNothing]
	bool RegisterWithLds
	{
		// This is a plain flag and neither accessor throws. Its effect on Local Discovery Server
		// registration appears through the LdsRegistration event IDs.
		get;
		set;
	}

	/// <summary>
	/// The user identity token types the server exposes and the clients can use.
	/// </summary>
	[System.ComponentModel.Category("Access Control")]
	[DisplayName("User Identity Token Types")]
	[Description("The user identity token types the server exposes and the clients can use.")]
	[BaseLib.Testing.PropertyBehavior(true)]
	UserIdentityTokenTypes UserIdentityTokenTypes
	{
		// Reading the token types never throws.
		[BaseLib.Annotations.ThrowsNothing]
		get;
		// The setter throws InvalidEnumArgumentException for token type values that are not
		// defined.
		[BaseLib.Annotations.Throws(typeof(InvalidEnumArgumentException))]
		set;
	}

	/// <summary>
	/// Starts the server.
	/// </summary>
	/// <exception cref="InvalidOperationException">The server is running.</exception>
	/// <exception cref="ObjectDisposedException">The server was disposed.</exception>
	[BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
	[BaseLib.Annotations.Throws(typeof(ObjectDisposedException))]
	void Start();

	/// <summary>
	/// Stops the server.
	/// </summary>
	/// <exception cref="InvalidOperationException">The server is not running.</exception>
	/// <exception cref="ObjectDisposedException">The server was disposed.</exception>
	[BaseLib.Annotations.Throws(typeof(InvalidOperationException))]
	[BaseLib.Annotations.Throws(typeof(ObjectDisposedException))]
	void Stop();
}
