/*
 * Declares the COM-visible member set of managed security group parameters, which tune how
 * security keys are requested from a key source. The parameters cover request counts, reserve
 * times for past and future keys, delays between requests and retry timing. Every time value is a
 * double in milliseconds, and each key count is exposed three times, as long, decimal and double.
 * MembersFrom names _Parameters as a further member source. The object can also be copied with
 * Clone or merged with another through UnionWith.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib.Security.KeyManagement.Configuration.ComTypes;

/// <summary>
/// Defines parameters of a managed security group.
/// </summary>
/// <remarks>
/// Security instances may share the same managed security group to effectively share the retrieval
/// of security keys, although each remains completely independent otherwise.
/// </remarks>
[ComVisible(true)]
[Guid("AEEB83E3-6DBC-492C-BAEC-63F24F3B423C")]
[CLSCompliant(false)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[InterfaceKind(ComInterfaceKind.Object)]
[MembersFrom(typeof(_Parameters))]
[Description("Defines parameters of a managed security group.")]
public interface _ManagedSecurityGroupParameters
{
#pragma warning disable 1591

    /// <summary>
    /// The Object members are re-declared so that they appear in this IUnknown-based COM interface.
    /// </summary>
    [Description("Returns a string that represents the current object.")]
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "ToString")]
    string ToString();

    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object obj);

    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    [ThrowsNothing]
    [Description("Gets the Type of the current instance.")]
    [CanBeNull]
    Type GetType();

    /// <summary>
    /// DispId 0 marks the default value member. ImplementedThrough names object.ToString as its
    /// source, and the result may be null.
    /// </summary>
    [CanBeNull]
    [DispId(0)]
    [ImplementedThrough(typeof(object), nameof(ToString))]
    string DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Returns object rather than a typed interface, so callers cast the copy themselves.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance.")]
    [NotNull]
    object Clone();

    /// <summary>
    /// The getter never returns null and yields an empty string when no standard name applies. The
    /// setter accepts null and is marked to throw ArgumentException for a name it rejects.
    /// </summary>
    [NotNull]
    string StandardName { [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")] [ThrowsNothing] get; [CanBeNull] [Throws(typeof(ArgumentException))] set; }

    /// <summary>
    /// In milliseconds as a double, so fractions are allowed. For example, 1500 stands for 1.5
    /// seconds.
    /// </summary>
    double EstimatedGetSecurityKeysTime { [Description("Estimated time needed to perform the GetSecurityKeys method. In milliseconds.")] get; set; }

    double FailureRetrialDelay { [Description("Delay before an attempt to access a failed security key source again. In milliseconds.")] get; set; }



    /// <summary>
    /// These three properties are one count in three types, and the same holds for
    /// MaximumRequestedKeyCount below. For example, 100 reads as 100 through the long property,
    /// 100m through the decimal one and 100.0 through the double one.
    /// </summary>
    long InitialRequestedKeyCount { [Description("Number of security keys initially requested from the security key source.")] get; set; }

    decimal InitialRequestedKeyCountDecimal { [Description("Number of security keys initially requested from the security key source, expressed in Decimal type.")] get; set; }

    double InitialRequestedKeyCountDouble { [Description("Number of security keys initially requested from the security key source, expressed in Double type.")] get; set; }



    /// <summary>
    /// Read-only. It is derived from the parameter values and cannot be assigned.
    /// </summary>
    bool IsEmpty { [Description("Determines whether these managed security group parameters are empty.")] get; }



    long MaximumRequestedKeyCount { [Description("Maximum number of security keys requested from the security source.")] get; set; }

    decimal MaximumRequestedKeyCountDecimal { [Description("Maximum number of security keys requested from the security source, expressed in Decimal type.")] get; set; }

    double MaximumRequestedKeyCountDouble { [Description("Maximum number of security keys requested from the security source, expressed in Double type.")] get; set; }

    /// <summary>
    /// This delay, the reserve times and FailureRetrialDelay are all double milliseconds.
    /// </summary>
    double MinimumDelayBetweenGetSecurityKeys { [Description("Minimum delay between subsequent calls to the GetSecurityKeys method. In milliseconds.")] get; set; }

    double MinimumFutureKeyReserveTime { [Description("Minimum amount of time contained in a reserve of future security keys. In milliseconds.")] get; set; }

    double MinimumPastKeyReserveTime { [Description("Minimum amount of time contained in a reserve of past security keys. In milliseconds.")] get; set; }



    /// <summary>
    /// Unlike the time values, this is a float factor taken relative to the key lifetime, not a
    /// millisecond count.
    /// </summary>
    float RefetchCurrentKeysFactorOfKeyLifetime { [Description("A factor relative to key lifetime, determining a delay before a secure sender requests new current keys.")] get; set; }



    /// <summary>
    /// The Requested reserve times pair with the Minimum reserve times above. All four are in
    /// milliseconds.
    /// </summary>
    double RequestedFutureKeyReserveTime { [Description("Amount of reserve time for which future security keys will be requested. In milliseconds.")] get; set; }

    double RequestedPastKeyReserveTime { [Description("Amount of reserve time for which past security keys will be requested. In milliseconds.")] get; set; }



    /// <summary>
    /// Takes a non-null object rather than a typed interface. It returns nothing, so the union is
    /// held by the current instance.
    /// </summary>
    [Description("Creates a union of current managed security parameters with other parameters.")]
    void UnionWith([NotNull] object other);

#pragma warning restore 1591
}
