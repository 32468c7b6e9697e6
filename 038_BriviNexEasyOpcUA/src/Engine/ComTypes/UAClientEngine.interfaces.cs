using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{

	#region Interface: _UAClientEngineException

	/// <summary>
	/// An exception that originates in the OPC-UA client engine and not in the OPC service (or OPC-UA SDK).
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[MembersFrom(typeof(System.Runtime.InteropServices._Exception))]
	[Description("An exception that originates in the OPC-UA client engine and not in the OPC service (or OPC-UA SDK).")]
	[Guid("FB6388F4-EDD4-42E4-9666-ED609791F194")]
	[InterfaceKind(ComInterfaceKind.Base)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UAClientEngineException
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
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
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
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes DisplayString the default member for COM clients. A late-bound
			// caller that uses the object where a value is expected gets this string.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Gets a message that describes the current exception.
		/// </summary>
		[CanBeNull]
		string Message
		{
			[Description("Gets a message that describes the current exception.")]
			get;
		}
	
		/// <summary>
		/// Gets a string representation of the immediate frames on the call stack.
		/// </summary>
		[CanBeNull]
		string StackTrace
		{
			[Description("Gets a string representation of the immediate frames on the call stack.")]
			get;
		}

		/// <summary>
		/// Gets or sets a link to the help file associated with this exception.
		/// </summary>
		[CanBeNull]
		string HelpLink
		{
			// Getter and setter mirror the matching members of System.Exception, so COM clients
			// can change the help link after the exception is created.
			[Description("Gets or sets a link to the help file associated with this exception.")]
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the name of the application or the object that causes the error.
		/// </summary>
		[CanBeNull]
		string Source
		{
			// Settable like Exception.Source, so the reported origin may differ from the component
			// that raised the error.
			[Description("Gets or sets the name of the application or the object that causes the error.")]
			get;
			set;
		}

		/// <summary>
		/// Gets the Exception instance that caused the current exception.
		/// </summary>
		[CanBeNull]
		Exception InnerException
		{
			// Null when this exception was not caused by another exception.
			[Description("Gets the Exception instance that caused the current exception.")]
			get;
		}

		/// <summary>
		/// Gets the method that throws the current exception.
		/// </summary>
		[CanBeNull]
		System.Reflection.MethodBase TargetSite
		{
			// Null when the throwing method cannot be determined.
			[Description("Gets the method that throws the current exception.")]
			get;
		}

		/// <summary>
		/// Returns the Exception that is the root cause of one or more subsequent exceptions.
		/// </summary>
		[CanBeNull]
		[Description("Returns the Exception that is the root cause of one or more subsequent exceptions.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		Exception GetBaseException();

		/// <summary>
		/// Sets the SerializationInfo with information about the exception.
		/// </summary>
		[Description("Sets the SerializationInfo with information about the exception.")]
		[VBScriptCompatible(false)]
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_SerializationInfo")]
		[System.Security.SecurityCritical]
		void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context);
	
		/// <summary>
		/// Gets the error code that is associated with this exception.
		/// </summary>
		int ErrorCode
		{
			// The error code travels with the exception to COM clients, which usually see failures
			// as numeric codes rather than as exception objects.
			[Description("Gets the error code that is associated with this exception.")]
			get;
		}

	}

	#endregion

	#region Interface: _UACertificateAcceptancePolicy

	/// <summary>
	/// Contains parameters that determine which certificates are accepted.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_UACertificateAcceptancePolicyContract))]
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	[Description("Contains parameters that determine which certificates are accepted.")]
	[Guid("52BE490E-DFCD-42A4-BCEA-1B6CC025E604")]
	[InterfaceKind(ComInterfaceKind.Base)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UACertificateAcceptancePolicy
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}
	
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		new object Clone();
	
		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			// An empty result means the current combination of values has no standard name. Any
			// caller that branches on the name has to treat the empty string as that case.
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// The setter accepts null while the getter is annotated never to return null, so
			// whatever is stored must come back as a non-null string. A caller may pass null here,
			// but must not expect null back.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Determines whether the client accepts any server certificate, even if a certificate validation error occurs.
		/// </summary>
		bool AcceptAnyCertificate
		{
			[Description("Determines whether the client accepts any server certificate, even if a certificate validation error occurs.")]
			get;
			// When true, certificate validation errors no longer reject a server. The other
			// acceptance settings in this policy then add nothing.
			set;
		}

		/// <summary>
		/// Determines whether the interactive user can be prompted to and accept a server certificate that has failed other validation checks.
		/// </summary>
		bool AllowUserAcceptCertificate
		{
			[Description("Determines whether the interactive user can be prompted to and accept a server certificate that has failed other validation checks.")]
			get;
			// This only matters when prompting is possible, so it depends on an interactive user
			// being present.
			set;
		}

		/// <summary>
		/// An array of endpoint URLs that are always trusted, without regard for the certificate provided.
		/// </summary>
		[NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		BriviNex.BaseLib.Collections.Specialized.StringCollection TrustedEndpointUrlStrings
		{
			// Endpoints in this collection are trusted whatever certificate they present. Entries
			// are managed either through this setter or through TrustEndpointUrlString and
			// DistrustEndpointUrlString.
			[Description("An array of endpoint URLs that are always trusted, without regard for the certificate provided.")]
			get;
			// Assigning null to this property is declared to raise ArgumentNullException. To stop
			// trusting every endpoint, assign an empty collection instead of null.
			set;
		}

		/// <summary>
		/// Removes a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.
		/// </summary>
		[Description("Removes a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.")]
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		void DistrustEndpointUrlString([CanBeNull] string endpointUrlString);

		/// <summary>
		/// Determines whether a given endpoint URL is always trusted, without regard for the certificate provided.
		/// </summary>
		[Description("Determines whether a given endpoint URL is always trusted, without regard for the certificate provided.")]
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		bool IsEndpointUrlStringTrusted([CanBeNull] string endpointUrlString);

		/// <summary>
		/// Adds a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.
		/// </summary>
		[Description("Adds a given endpoint URL to the collection of endpoint URLs that are always trusted, without regard for the certificate provided.")]
		[SuppressMessage("Microsoft.Design", "CA1054:UriParametersShouldNotBeStrings", MessageId = "0#")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
		void TrustEndpointUrlString([CanBeNull] string endpointUrlString);

	}

	#endregion

	#region Interface: _UAClientEngineParameters

	/// <summary>
	/// Contains parameters that influence the behavior of the component on the application level.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_UAClientEngineParametersContract))]
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	[Description("Contains parameters that influence the behavior of the component on the application level.")]
	[Guid("B3EC5B1E-CC28-4617-A2F5-8FC0047A5189")]
	[InterfaceKind(ComInterfaceKind.Base)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UAClientEngineParameters
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}
	
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		new object Clone();
	
		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// Null is accepted but the getter is annotated non-null. Read back the value rather
			// than assuming null was kept.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Determines whether the component can interact with the user when checking or creating an application instance certificate.
		/// </summary>
		bool AllowCertificatePrompt
		{
			[Description("Determines whether the component can interact with the user when checking or creating an application instance certificate.")]
			get;
			// When false, any certificate check or creation that would need user interaction has
			// to proceed without it. This matters for services and unattended processes.
			set;
		}

		/// <summary>
		/// The store containing application instance certificate (or where the application instance certificate will be created).
		/// </summary>
		[NotNull]
		string ApplicationCertificateStore
		{
			[Description("The store containing application instance certificate (or where the application instance certificate will be created).")]
			get;
			// Accepts null even though the getter is annotated never to return null.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// The subject name of the client application certificate. When empty, the component will make a subject name automatically.
		/// </summary>
		[NotNull]
		[Obsolete("It is strongly recommended to use the AplicationName property instead.")]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		string ApplicationCertificateSubject
		{
			[Description("The subject name of the client application certificate. When empty, the component will make a subject name automatically.")]
			get;
			// Hidden from editors and marked obsolete in favour of ApplicationName. An empty value
			// lets the component generate the subject itself.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// The OPC-UA client application name. When empty, the component will make an application name automatically.
		/// </summary>
		[NotNull]
		string ApplicationName
		{
			[Description("The OPC-UA client application name. When empty, the component will make an application name automatically.")]
			get;
			// An empty or null value lets the component generate a name. Read it back to see the
			// effective value.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// The OPC-UA client application URI string. When empty, the component will make a URI string automatically.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		string ApplicationUriString
		{
			[Description("The OPC-UA client application URI string. When empty, the component will make a URI string automatically.")]
			get;
			// An empty value means the component generates the URI. This setter accepts null too.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Determines the source of the UA configuration.
		/// </summary>
		UAConfigurationSources ConfigurationSources
		{
			[Description("Determines the source of the UA configuration.")]
			get;
			// Changing the source takes effect through the engine's configuration handling. It is
			// an engine-wide setting, not a per-instance one.
			set;
		}

		/// <summary>
		/// The OPC-UA client product URI string. When empty, the component will make a URI string automatically.
		/// </summary>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		string ProductUriString
		{
			[Description("The OPC-UA client product URI string. When empty, the component will make a URI string automatically.")]
			get;
			// An empty value means the component generates the product URI.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).
		/// </summary>
		int RetrialDelay
		{
			// The value is in milliseconds, so 2000 waits two seconds before the component tries
			// to initialize again after a serious startup failure.
			[Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
			get;
			set;
		}
	
		/// <summary>
		/// How often the component checks and processes the list of objects that may need reconnection. In milliseconds.
		/// </summary>
		int ReconnectionPeriod
		{
			// The value is in milliseconds and sets how often the reconnection list is processed.
			// For example, 1000 means a disconnected object waits up to about one second before it
			// is examined.
			[Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
			get;
			set;
		}

		/// <summary>
		/// The store containing any trusted peer certificates.
		/// </summary>
		[NotNull]
		string TrustedPeersCertificateStore
		{
			[Description("The store containing any trusted peer certificates.")]
			get;
			// Null is accepted here, but the getter is annotated never to return null.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Determines whether to show notifications to the user in parallel, in one common dialog.
		/// </summary>
		bool UseParallelNotifier
		{
			[Description("Determines whether to show notifications to the user in parallel, in one common dialog.")]
			get;
			// When true, several notifications share one dialog instead of each opening its own.
			set;
		}
	}

	#endregion

	#region Interface: _EasyUAInstanceParameters

	/// <summary>
	/// Contains parameters that influence the behavior of just this instance of the OPC-UA component.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_EasyUAInstanceParametersContract))]
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	[Description("Contains parameters that influence the behavior of just this instance of the OPC-UA component.")]
	[Guid("0B31304A-2B75-4F8E-B46E-321CE71879EC")]
	[InterfaceKind(ComInterfaceKind.Base)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	public interface _EasyUAInstanceParameters
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}
	
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		new object Clone();
	
		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// Accepts null even though the getter is annotated never to return null.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// The name of the machine that runs the discovery server that will be used for discovery tasks.
		/// </summary>
		[NotNull]
		string DiscoveryHost
		{
			[Description("The name of the machine that runs the discovery server that will be used for discovery tasks.")]
			get;
			// Null is accepted by the setter. The getter is annotated to always return a string.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.
		/// </summary>
		[NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Gds")]
		UAEndpointDescriptor GdsEndpointDescriptor
		{
			[Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
			get;
			// Assigning null is declared to raise ArgumentNullException, so a descriptor object
			// must always be supplied.
			set;
		}

		/// <summary>
		/// Specifies common parameters.
		/// </summary>
		[NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		EasyUAClientMode Mode
		{
			[Description("Specifies common parameters.")]
			get;
			// Assigning null is declared to raise ArgumentNullException. Modify or replace the
			// mode object instead of clearing it.
			set;
		}
	}

	#endregion

	#region Interface: _EasyUASharedParameters

	/// <summary>
	/// Parameters that are always shared by all instances of the OPC-UA component.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_EasyUASharedParametersContract))]
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	[Description("Parameters that are always shared by all instances of the OPC-UA component.")]
	[Guid("E32CDBD7-D9B9-4A5C-BC91-86E45BC68F70")]
	[InterfaceKind(ComInterfaceKind.Base)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_EasyUAClient")]
	public interface _EasyUASharedParameters
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}
	
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		new object Clone();
	
		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// Accepts null even though the getter is annotated never to return null.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Contains parameters that influence the behavior of the component on the engine (global) level.
		/// </summary>
		[NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		EasyUAEngineParameters EngineParameters
		{
			// Unlike the instance parameters, this object is shared. A change made through one
			// instance is visible to the others.
			[Description("Contains parameters that influence the behavior of the component on the engine (global) level.")]
			get;
			// Assigning null is declared to raise ArgumentNullException. These values are shared
			// by every instance, so changing them affects all clients in the process.
			set;
		}

	}

	#endregion

	#region Interface: _UAClientMonitoredItemParameters

	/// <summary>
	/// Contains parameters that influence the behavior of the component on the monitored item level.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_UAClientMonitoredItemParametersContract))]
	[MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	[Description("Contains parameters that influence the behavior of the component on the monitored item level.")]
	[Guid("4C8C8151-7251-4E12-AB3D-FE1FF653AB49")]
	[InterfaceKind(ComInterfaceKind.Base)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UAClientMonitoredItemParameters
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		new Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}
	
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		new object Clone();
	
		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			get;
			// Accepts null even though the getter is annotated never to return null.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Check the monitored item ID.
		/// </summary>
		bool CheckMonitoredItemId
		{
			// When true, the component checks the monitored item ID.
			[Description("Check the monitored item ID.")]
			get;
			set;
		}

		/// <summary>
		/// Enforce that the server provides a valid revised queue size.
		/// </summary>
		bool RequireValidRevisedSamplingInterval
		{
			[Description("Enforce that the server provides a valid revised queue size.")]
			get;
			set;
		}

		/// <summary>
		/// Enforce that the server provides a valid revised queue size.
		/// </summary>
		bool RequireValidRevisedQueueSize
		{
			[Description("Enforce that the server provides a valid revised queue size.")]
			get;
			// When true, the server must return a valid revised queue size.
			set;
		}

		/// <summary>
		/// A delay before the component will try to recreate the monitored item (in milliseconds).
		/// </summary>
		int RetrialDelay
		{
			// The value is in milliseconds. For example, 5000 waits five seconds before the
			// component tries to create the monitored item again.
			[Description("A delay before the component will try to recreate the monitored item (in milliseconds).")]
			get;
			set;
		}

		/// <summary>
		/// Sanitize the data value in notification messages.
		/// </summary>
		bool SanitizeNotificationDataValue
		{
			// When true, data values arriving in notifications are sanitized before they are
			// handed on.
			[Description("Sanitize the data value in notification messages.")]
			get;
			set;
		}

	}

	#endregion

}
