using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes
{
/// <summary>
/// Contains heuristics such as how often are unused objects cleaned up, or how long are connections to session kept open.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description(@"Contains heuristics such as how often are unused objects cleaned up, or how long are connections to session kept open.")]
[Guid(@"61307AAA-A0B0-400B-A24B-0BC60694B324")]
[InterfaceKind(ComInterfaceKind.Custom)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UAClientEngineParameters))]
public interface _UASmartClientEngineParameters
{
    #region Interface _Parameters

    #region Mirror of object

    /// <summary>Returns a string that represents the current object.</summary>
    [NotNull, Description(@"Returns a string that represents the current object.")]
    string ToString();

    /// <summary>Determines whether the specified object is equal to the current object.</summary>
    [Description(@"Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    /// <summary>Returns a hash code for the current object.</summary>
    [Description(@"Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>Gets the <see cref="Type"/> of the current instance.</summary>
    [CanBeNull][ThrowsNothing][Description(@"Gets the Type of the current instance.")]
    Type GetType();

    #endregion // Mirror of object

    /// <summary>Calls the <see cref="object.ToString">ToString</see> method of the underlying object.</summary>
    [CanBeNull][DispId(0)]
    [ImplementedThrough(typeof(object), nameof(object.ToString))]
    [Description(@"The display string for the current object.")]
    string DisplayString { get; }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    [NotNull]
    [Description(@"Creates a new object that is a copy of the current instance.")]
    object Clone();

    /// <summary>
    /// Gets or sets the standard name of the current parameter combination.
    /// </summary>
    /// <remarks>
    /// If the current set of parameters is a standard settings combination, then this property can be used to
    /// get the symbolic name of such combination. You can also use this property for setting the value of one
    /// or more parameters, by setting the standard name. Note that it is theoretically possible
    /// two standard names have the same values for the common parameters.
    /// </remarks>
    [NotNull][ThrowsNothing]
    [Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
    string StandardName { get; [param: CanBeNull][Throws(typeof(ArgumentException))] set; }

    #endregion // Interface _Parameters

    #region Interface _UAClientEngineParameters

    #region Properties

    /// <summary>
    /// Gets or sets the value determining whether security policy using ECC will be allowed.
    /// </summary>
    [Description(@"Determines whether security policies based on ECC will be allowed.")]
    bool AllowEccSecurityPolicies { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether security policy None will be allowed.
    /// </summary>
    [Description(@"Determines whether security policy None will be allowed.")]
    bool AllowNoneSecurityPolicy { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether security policies that are obsolete will be allowed.
    /// </summary>
    [Description(@"Determines whether security policies that are obsolete will be allowed.")]
    bool AllowObsoleteSecurityPolicies { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether security policy using RSA will be allowed.
    /// </summary>
    [Description(@"Determines whether security policies based on RSA will be allowed.")]
    bool AllowRsaSecurityPolicies { get; set; }

    /// <summary>
    /// Gets or sets the value specifying certificate acceptance policy.
    /// </summary>
    [Description(@"Determines which server certificates are accepted.")]
    [NotNull][InvalidValue(null, typeof(ArgumentNullException))]
    UACertificateAcceptancePolicy CertificateAcceptancePolicy { get; [param: Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Gets or sets the value determining the additional override values of the specified configuration properties.
    /// </summary>
    [Description(@"Specifies override values for configuration properties.")]
    [NotNull, ElementsCanBeNull]
    StringObjectDictionary ConfigurationPropertyOverrides { get; [param: Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Gets or sets the value determining whether the component is allowed to directly use the .NET
    /// configuration to read the UA configuration, or whether it is up to the client to set up
    /// UA configuration properties explicitly.
    /// </summary>
    [Description(@"Determines the sources of the UA configuration.")]
    UAConfigurationSources ConfigurationSources { get; [param: Throws(typeof(InvalidEnumArgumentException))] set; }

    /// <summary>
    /// Gets or sets the value determining whether the component pretends that the debugger is attached.
    /// </summary>
    /// <remarks>
    /// This is useful for debugging "serious" issues which tend to occur in the
    /// OPC UA components but not in the debugger, when the debugger is attached.
    /// </remarks>
    [Description(@"If 'Positive', the behavior is always as if the debugger was attached. If 'Negative', the behavior is always as if the debugger was not attached.")]
    Sign DebuggerDetectionOverride { get; set; }

    /// <summary>
    /// Gets the value determining the endpoint used to connect to the Global Discovery Server.
    /// </summary>
    [Description(@"The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")]
    [NotNull][InvalidValue(null, typeof(ArgumentNullException))]
    UAEndpointDescriptor GdsEndpointDescriptor { get; [param: Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Gets or sets the retrial delay, in milliseconds.
    /// </summary>
    [Description(@"A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")]
    [ValueLimits(1, int.MaxValue)]
    int RetrialDelay { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the reconnection period, in milliseconds.
    /// </summary>
    [Description(@"How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")]
    [ValueLimits(1, int.MaxValue)]
    int ReconnectionPeriod { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value determining the specific settings controlling user interaction.
    /// </summary>
    [Description(@"Contains parameters that influence the interaction of the component with the user.")]
    [NotNull][InvalidValue(null, typeof(ArgumentNullException))]
    UAUserInteractionParameters UserInteractionParameters { get; [param: Throws(typeof(ArgumentNullException))] set; }
    #endregion // Properties

    #region Methods
    /// <summary>
    /// Sets the object properties back to their defaults.
    /// </summary>
    [Description(@"Sets the object properties back to their defaults.")]
    void Reset();

    #endregion // Methods

    #region Properties

    /// <summary>
    /// Gets or sets the value determining certificates acceptance policy for HTTPS communication.
    /// </summary>
    [Description(@"Determines which HTTPS server certificates are accepted.")]
    [CanBeNull]
    UACertificateAcceptancePolicy HttpsCertificateAcceptancePolicy { get; set; }

    /// <summary>
    /// Gets or sets the value determining whether the certificates used for HTTPS communication
    /// will be validated using the custom validation function or using the system validation rules.
    /// </summary>
    [Description(@"Determines whether the certificates used for HTTPS communication will be validated by the component, or using the system default rules.")]
    bool UseCustomHttpsCertificateValidation { get; set; }

    #endregion Properties

    #endregion // Interface _UAClientEngineParameters

    #region Properties

    /// <summary>
    /// Gets or sets the value specifying how often the component cleans up unused objects such as sessions and subscriptions.
    /// </summary>
    [Description(@"How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")]
    [ValueLimits(1, int.MaxValue)]
    int GarbageCollectionPeriod { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Gets or sets the value specifying maximum number of sessions that can be kept in the dormant state.
    /// </summary>
    [Description(@"Maximum number of sessions that can be kept in the dormant state.")]
    [ValueLimits(0, int.MaxValue)]
    int MaximumDormantSessions { get; [param: Throws(typeof(ArgumentOutOfRangeException))] set; }

    #endregion // Properties
}

} // namespace BriviNex.EasyOpc.UA.Engine.ComTypes
