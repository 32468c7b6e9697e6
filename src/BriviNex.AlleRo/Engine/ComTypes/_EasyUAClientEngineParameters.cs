/*
 * Declares the COM-visible, IUnknown-based interface to the client component's engine-wide
 * parameters. These cover which security policy families are allowed, certificate acceptance for
 * UA and for HTTPS, configuration sources and overrides, debugger detection, the GDS endpoint,
 * timing periods, session and publishing limits, and data type restrictions. MembersFrom links its
 * members to _UASmartClientEngineParameters. Clients call by vtable slot in declaration order, so
 * existing members must not move, and the Guid pins the interface identity.
 */
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Collections.Specialized;

namespace BriviNex.EasyOpc.UA.Engine.ComTypes;

#region Private Interface _EasyUAClientEngineParameters
/// <summary>
/// The set of parameters that control various aspects of behavior of the AlleRoClient component (main
/// process). Private interface.
/// </summary>
/// <seealso cref="EasyUAClientEngineParameters"/>
/// <seealso cref="_IEasyUAClientComponent32.EngineParameters"/>
/// <seealso cref="_UASmartClientEngineParameters"/>
[CLSCompliant(false)]
[ComVisible(true)]
[System.ComponentModel.Description("Contains values for determining certain OPC-UA parameters heuristically.")]
[Guid("CAD749B4-8F4B-49B9-9C25-CD45CA885C43")]
[InterfaceKind(ComInterfaceKind.Private)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_UASmartClientEngineParameters))]
public interface _EasyUAClientEngineParameters
{
    #region Predictable Object Methods
    /// <summary>
    /// The new modifier hides the Object member so the method becomes part of the COM vtable.
    /// </summary>
    [NotNull]
    [System.ComponentModel.Description("Returns a string that represents the current object.")]
    new string ToString();

    [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
    new bool Equals([CanBeNull] object obj);

    [System.ComponentModel.Description("Returns a hash code for the current object.")]
    new int GetHashCode();

    [CanBeNull]
    [System.ComponentModel.Description("Gets the Type of the current instance.")]
    [ThrowsNothing]
    new Type GetType();
    #endregion

    #region Predictable Object Properties
    /// <summary>
    /// DispId(0) marks the default member for COM, and its text comes through Object.ToString.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(Object), nameof(Object.ToString))]
    string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }
    #endregion

    #region Predictable Extra Methods

    [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();
    #endregion

    #region Properties - Public Methods - Actual

    #region Predictable Properties and Methods from UASmartClientEngineParameters

    /// <summary>
    /// The getter is declared never to throw or return null, and gives an empty string when no
    /// standard name fits. The setter accepts null but is declared to throw ArgumentException.
    /// </summary>
    [NotNull]
    string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull] [Throws(typeof(ArgumentException))] set; }

    /// <summary>
    /// The four Allow flags are independent booleans, each switching one family of security
    /// policies. Clearing ECC, None, Obsolete and RSA together leaves none of these families
    /// enabled through them.
    /// </summary>
    bool AllowEccSecurityPolicies { [System.ComponentModel.Description("Determines whether security policies based on ECC will be allowed.")] get; set; }

    bool AllowNoneSecurityPolicy { [System.ComponentModel.Description("Determines whether security policy None will be allowed.")] get; set; }

    bool AllowObsoleteSecurityPolicies { [System.ComponentModel.Description("Determines whether security policies that are obsolete will be allowed.")] get; set; }

    bool AllowRsaSecurityPolicies { [System.ComponentModel.Description("Determines whether security policies based on RSA will be allowed.")] get; set; }

    /// <summary>
    /// Declared non-null: both InvalidValue and the setter's Throws attribute record
    /// ArgumentNullException for a null assignment.
    /// </summary>
    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    UACertificateAcceptancePolicy CertificateAcceptancePolicy { [System.ComponentModel.Description("Determines which server certificates are accepted.")] get; [Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// The dictionary itself must not be null, and the setter is declared to throw for null, but
    /// ElementsCanBeNull allows its values to be null.
    /// </summary>
    [NotNull]
    [ElementsCanBeNull]
    StringObjectDictionary ConfigurationPropertyOverrides { [System.ComponentModel.Description("Specifies override values for configuration properties.")] get; [Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// Flags enum, so sources combine; for example, Internal | AppConfig is 0x02 | 0x04 = 6. The
    /// setter is declared to throw InvalidEnumArgumentException for values it rejects.
    /// </summary>
    UAConfigurationSources ConfigurationSources { [System.ComponentModel.Description("Determines the sources of the UA configuration.")] get; [Throws(typeof(System.ComponentModel.InvalidEnumArgumentException))] set; }

    BriviNex.BaseLib.Sign DebuggerDetectionOverride { [System.ComponentModel.Description("If 'Positive', the behavior is always as if the debugger was attached. If 'Negative', the behavior is always as if the debugger was not attached.")] get; set; }

    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    UAEndpointDescriptor GdsEndpointDescriptor { [System.ComponentModel.Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the discovery.")] get; [Throws(typeof(ArgumentNullException))] set; }

    /// <summary>
    /// ValueLimits declares 1 to Int32.MaxValue milliseconds, so zero or a negative delay is out of
    /// range and the setter is declared to throw ArgumentOutOfRangeException. ReconnectionPeriod,
    /// GarbageCollectionPeriod and FastestAutomaticPublishingInterval carry the same limits.
    /// </summary>
    [ValueLimits(1, Int32.MaxValue)]
    int RetrialDelay { [System.ComponentModel.Description("A delay before the component will try to re-initialize itself if a serious failure occurs during startup (in milliseconds).")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    [ValueLimits(1, Int32.MaxValue)]
    int ReconnectionPeriod { [System.ComponentModel.Description("How often the component checks and processes the list of objects that may need reconnection. In milliseconds.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
    UAUserInteractionParameters UserInteractionParameters { [System.ComponentModel.Description("Contains parameters that influence the interaction of the component with the user.")] get; [Throws(typeof(ArgumentNullException))] set; }

    [System.ComponentModel.Description("Sets the object properties back to their defaults.")]
    void Reset();

    /// <summary>
    /// Unlike CertificateAcceptancePolicy, this one is declared nullable and its setter declares no
    /// exception.
    /// </summary>
    [CanBeNull]
    UACertificateAcceptancePolicy HttpsCertificateAcceptancePolicy { [System.ComponentModel.Description("Determines which HTTPS server certificates are accepted.")] get; set; }

    bool UseCustomHttpsCertificateValidation { [System.ComponentModel.Description("Determines whether the certificates used for HTTPS communication will be validated by the component, or using the system default rules.")] get; set; }

    [ValueLimits(1, Int32.MaxValue)]
    int GarbageCollectionPeriod { [System.ComponentModel.Description("How often the component cleans up unused objects such as sessions and subscriptions. In milliseconds.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// The lower bound is 0 rather than 1, so keeping no dormant sessions at all is a declared
    /// valid value.
    /// </summary>
    [ValueLimits(0, Int32.MaxValue)]
    int MaximumDormantSessions { [System.ComponentModel.Description("Maximum number of sessions that can be kept in the dormant state.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// The limits run from 1e-45f, the smallest positive float, to 3.4028235E+38f, which is
    /// float.MaxValue. The factor must therefore be strictly positive, and zero or a negative
    /// factor falls outside the range.
    /// </summary>
    [ValueLimits(1e-45f, 3.4028235E+38f)]
    float AutomaticPublishingFactor { [System.ComponentModel.Description("Automatic publishing factor that the component uses to determine the publishing interval.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    /// <summary>
    /// Given in milliseconds with a floor of 1; per its description, it bounds how short a computed
    /// publishing interval may be.
    /// </summary>
    [ValueLimits(1, Int32.MaxValue)]
    int FastestAutomaticPublishingInterval { [System.ComponentModel.Description("Fastest publishing interval that the component will use when calculating it. In milliseconds.")] get; [Throws(typeof(ArgumentOutOfRangeException))] set; }

    bool RestrictToSupportedTypes { [System.ComponentModel.Description("Return error for operations with data types that are not fully supported.")] get; set; }
    #endregion
    #endregion
}
#endregion
