using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Testing;

#pragma warning disable 618
namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
	// ------------------------------------------------------------------------
	// _UAClientServerEngineParameters
	// ------------------------------------------------------------------------

	/// <summary>COM visible interface for the
	/// <see cref="T:BriviNex.EasyOpc.UA.Engine.ClientServerEngineParameters" /> class.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[Description("Contains parameters that influence the behavior of the client/server component on the application level.")]
	[Guid("4C1C75BD-D564-402C-B399-9F000B297367")]
	[InterfaceKind(ComInterfaceKind.FriendlyName)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[MembersFrom(typeof(_Parameters))]
	public interface _UAClientServerEngineParameters
	{

		// Base members

		/// <summary>
		/// <seealso cref="M:System.Object.ToString" />
		/// </summary>
		[Description("Returns a string that represents the current object.")]
		[NotNull]
		string ToString();

		/// <summary>
		/// <seealso cref="M:System.Object.Equals(System.Object)" />
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([CanBeNull] object obj);

		/// <summary>
		/// <seealso cref="M:System.Object.GetHashCode" />
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// <seealso cref="M:System.Object.GetType" />
		/// </summary>
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
		[CanBeNull]
		Type GetType();

		/// <summary>
		/// Display string
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		[ImplementedThrough(typeof(Object), nameof(ToString))]
		string DisplayString
		{
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Clones the current object.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		// Class properties

		/// <summary>
		/// Standard name assigned to the current parameter combination.
		/// Writing may throw ArgumentException.
		/// </summary>
		[NotNull]
		string StandardName
		{
			[Description(
				"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise."
				)]
			[ThrowsNothing]
			get;

			[CanBeNull]
			[Throws(typeof(ArgumentException))]
			set;
		}

		// Object properties

		/// <summary>
		/// Determines whether security policies based on ECC will be allowed.
		/// </summary>
		bool AllowEccSecurityPolicies
		{
			[Description("Determines whether security policies based on ECC will be allowed.")]
			get;

			set;
		}

		/// <summary>
		/// Determines whether security policy None will be allowed.
		/// </summary>
		bool AllowNoneSecurityPolicy
		{
			[Description("Determines whether security policy None will be allowed.")]
			get;

			set;
		}

		/// <summary>
		/// Determines whether security policies that are obsolete will be allowed.
		/// </summary>
		bool AllowObsoleteSecurityPolicies
		{
			[Description("Determines whether security policies that are obsolete will be allowed.")]
			get;

			set;
		}

		/// <summary>
		/// Determines whether security policies based on RSA will be allowed.
		/// </summary>
		bool AllowRsaSecurityPolicies
		{
			[Description("Determines whether security policies based on RSA will be allowed.")]
			get;

			set;
		}

		/// <summary>
		/// Determines which server certificates are accepted.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UACertificateAcceptancePolicy CertificateAcceptancePolicy
		{
			[Description("Determines which server certificates are accepted.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Specifies override values for configuration properties.
		/// The key is the property name and the value is of the type defined for the given property.
		/// Writing a <c>null</c> value throws an <see cref="T:System.ArgumentNullException" />.
		/// </summary>
		[NotNull]
		[ElementsCanBeNull]
		StringObjectDictionary ConfigurationPropertyOverrides
		{
			[Description("Specifies override values for configuration properties.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Determines the sources of the UA configuration.
		/// </summary>
		UAConfigurationSources ConfigurationSources
		{
			[Description("Determines the sources of the UA configuration.")]
			get;

			[Throws(typeof(InvalidEnumArgumentException))]
			set;
		}

		/// <summary>
		/// If 'Positive', the behavior is always as if the debugger was attached.
		/// If 'Negative', the behavior is always as if the debugger was not attached.
		/// </summary>
		Sign DebuggerDetectionOverride
		{
			[Description("If 'Positive', the behavior is always as if the debugger was attached. If 'Negative', the behavior is always as if the debugger was not attached.")]
			get;

			set;
		}

		/// <summary>
		/// The endpoint descriptor of the Global Discover Server (GDS)
		/// that will be used for performing the discovery.
		/// Writing a <c>null</c> value throws an <see cref="T:System.ArgumentNullException" />.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UAEndpointDescriptor GdsEndpointDescriptor
		{
			[Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		/// <summary>
		/// A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).
		/// Writing a <paramref name="value" /> less than one throws ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int RetrialDelay
		{
			[Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// How often the component checks and processes the list of objects that may need reconnection. In milliseconds.
		/// Writing a <paramref name="value" /> less than one throws ArgumentOutOfRangeException.
		/// </summary>
		[ValueLimits(1, int.MaxValue)]
		int ReconnectionPeriod
		{
			[Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
			get;

			[Throws(typeof(ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// Contains parameters that influence the interaction of the component with the user.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		UAUserInteractionParameters UserInteractionParameters
		{
			[Description("Contains parameters that influence the interaction of the component with the user.")]
			get;

			[Throws(typeof(ArgumentNullException))]
			set;
		}

		// Methods

		/// <summary>
		/// Sets the object properties back to their defaults.
		/// </summary>
		[Description("Sets the object properties back to their defaults.")]
		void Reset();

	} // _UAClientServerEngineParameters
}
