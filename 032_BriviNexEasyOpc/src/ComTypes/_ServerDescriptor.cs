using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UniversalAddressing;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.ComponentModel;
using System.Runtime.InteropServices;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.ComTypes
{
	/// <summary>
	/// Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <see cref="BriviNex.EasyOpc.ComTypes._ServerDescriptor.ObjectId">ObjectId</see> item accepts a value of
	/// ProgID, of {CLSID}, or a string of form <i>ProgID/{CLSID}</i>.
	/// </para>
	/// </remarks>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Contains information necessary to identify and connect to an OPC server, such as the server's ProgID.")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
	[ContractClass(typeof(ServerDescriptorContract))]
	[Guid("8F84A55F-9C3F-47B6-9949-22AE6AA66288")]
	[InterfaceKind(ComInterfaceKind.ClassInterface)]
	[MembersFrom(typeof(_ObjectDescriptor))]
	public interface _ServerDescriptor
	{
		#region 'Class-wide' members

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes this the default member for late-bound COM clients.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();
		#endregion

		#region 'ResourceDescriptor' part

		#region Public properties

		/// <summary>
		/// An authority part of the resource URI.
		/// </summary>
		[CanBeNull]
		string Authority
		{
			// This is the authority portion of the descriptor viewed as a URI. It may be null when
			// no network location is given.
			[Description("An authority part of the resource URI.")]
			get;
			// The authority overlaps Host, Port and UserInfo, so setting it affects those parts
			// too.
			set;
		}

		/// <summary>
		/// Gets the concatenated <b>Path</b> and <b>Query</b> properties.
		/// </summary>
		[CanBeNull]
		string PathAndQuery
		{
			// This is Path followed by Query. For example, the path "/x" and the query "?a=1" give
			// "/x?a=1".
			[Description("Gets the concatenated Path and Query properties.")]
			get;
			// Assigning here sets both Path and Query.
			set;
		}

		/// <summary>
		/// Gets the <b>Scheme</b> and <b>Authority</b> properties separated by a colon (<b>:</b>) and double forward slash (<b>//</b>) as needed.
		/// </summary>
		[CanBeNull]
		string SchemeAndAuthority
		{
			[Description("Gets the Scheme and Authority properties separated by a colon (:) and double forward slash (//) as needed.")]
			get;
			// Assigning here sets both Scheme and Authority.
			set;
		}

		/// <summary>
		/// Gets the <b>UserName</b> and <b>Password</b> properties separated by a colon (<b>:</b>).
		/// </summary>
		[CanBeNull]
		string UserInfo
		{
			// This is UserName and Password joined by a colon. For example, "u" and "p" give
			// "u:p".
			[Description("Gets the UserName and Password properties separated by a colon (:).")]
			get;
			// Assigning here sets both UserName and Password.
			set;
		}

		/// <summary>
		/// A URL string of the resource.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		string UrlString
		{
			// The getter is declared never to return null, even though the setter accepts null.
			[Description("A URL string of the resource.")]
			get;
			// Setting the URL replaces the URI parts that are exposed by the other properties.
			[param: CanBeNull]
			set;
		}

		/// <summary>
		/// The fragment portion of the URI.
		/// </summary>
		[CanBeNull]
		string Fragment
		{
			// This is the fragment of the descriptor viewed as a URI. It may be null.
			[Description("The fragment portion of the URI.")]
			get;
			// The fragment is part of the URL string, so changing it changes UrlString.
			set;
		}

		/// <summary>
		/// The Domain Name System (DNS) host name or IP address of a server.
		/// </summary>
		[CanBeNull]
		string Host
		{
			// The host is given either as a DNS name or as an IP address. It may be null.
			[Description("The Domain Name System (DNS) host name or IP address of a server.")]
			get;
			// The host is part of the URL string, so changing it changes UrlString.
			set;
		}

		/// <summary>
		/// Determines whether the resource descriptor is null.
		/// </summary>
		bool IsNull
		{
			// This is true when the descriptor identifies no resource at all.
			[Description("Determines whether the resource descriptor is null.")]
			get;
		}

		/// <summary>
		/// The password associated with the user that accesses the URI.
		/// </summary>
		[CanBeNull]
		string Password
		{
			// The password is also part of UserInfo.
			[Description("The password associated with the user that accesses the URI.")]
			get;
			// Changing the password changes UserInfo.
			set;
		}

		/// <summary>
		/// The path to the resource referenced by the URI.
		/// </summary>
		[CanBeNull]
		string Path
		{
			// The path is also part of PathAndQuery.
			[Description("The path to the resource referenced by the URI.")]
			get;
			// Changing the path changes PathAndQuery.
			set;
		}

		/// <summary>
		/// The port number of the URI.
		/// </summary>
		int Port { [Description("The port number of the URI.")] get; set; }

		/// <summary>
		/// A scheme name followed by a colon.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		string Prefix
		{
			// The getter is declared never to return null, and null is declared invalid with
			// ArgumentNullException. The value is the scheme followed by a colon; for example, the
			// scheme "opc" gives "opc:".
			[Description("A scheme name followed by a colon.")]
			get;
		}

		/// <summary>
		/// The query information included in the URI.
		/// </summary>
		[CanBeNull]
		string Query
		{
			// The query is also part of PathAndQuery.
			[Description("The query information included in the URI.")]
			get;
			// Changing the query changes PathAndQuery.
			set;
		}

		/// <summary>
		/// The scheme name of the URI.
		/// </summary>
		[CanBeNull]
		string Scheme
		{
			// The scheme also determines Prefix and SchemeAndAuthority.
			[Description("The scheme name of the URI.")]
			get;
			// Changing the scheme changes Prefix and SchemeAndAuthority.
			set;
		}

		/// <summary>
		/// The user name associated with the user that accesses the URI.
		/// </summary>
		[CanBeNull]
		string UserName
		{
			// The user name is also part of UserInfo.
			[Description("The user name associated with the user that accesses the URI.")]
			get;
			// Changing the user name changes UserInfo.
			set;
		}
		#endregion
		#endregion

		#region 'ObjectDescriptor' part

		#region Public properties

		/// <summary>
		/// Security settings used when connecting to the endpoint.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		NetworkSecurity NetworkSecurity { [Description("Security settings used when connecting to the endpoint.")] get; set; }
		#endregion

		#endregion

		#region Public properties

		/// <summary>
		/// Contains the <b>CLSID</b> of the object.
		/// </summary>
		[SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility")]
		Guid Clsid { [Description("Contains the CLSID of the object.")] get; set; }

		/// <summary>
		/// Contains the <b>CLSID</b> string of the object.
		/// </summary>
		[NotNull]
		string ClsidString { [Description("Contains the CLSID string of the object.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// The object's location.
		/// </summary>
		[NotNull]
		string Location { [Description("The object's location.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Name of the machine. Determines the computer on which the object is located.
		/// </summary>
		[NotNull]
		string MachineName { [Description("Name of the machine. Determines the computer on which the object is located.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Contains the object ID, i.e. <b>ProgID</b>, <b>{CLSID}</b>, or <b>ProgID/{CLSID}</b>.
		/// </summary>
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
		string ObjectId { [Description("Contains the object ID, i.e. ProgID, {CLSID}, or ProgID/{CLSID}.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Contains <b>ProgID</b> of the object.
		/// </summary>
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
		string ProgId { [Description("Contains ProgID of the object.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Contains <b>ProgID</b> or <b>{CLSID}</b> of the object.
		/// </summary>
		[NotNull]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
		string ServerClass { [Description("Contains ProgID or {CLSID} of the object.")] get; [param: CanBeNull] set; }

		/// <summary>
		/// Determines the OPC technology used.
		/// </summary>
		OpcTechnologies Technology { [Description("Determines the OPC technology used.")] get; }
		#endregion
	}
}
