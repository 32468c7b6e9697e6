/*
 * Declares the COM-visible interface for a subscription parameter object. Its members come from
 * _Parameters: the object members, Clone and StandardName, plus Priority and PublishingInterval.
 * StandardName reads as non-null, accepts null on write and is declared to throw
 * ArgumentException. The PublishingInterval setter is declared to throw
 * ArgumentOutOfRangeException.
 */
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.ComTypes;

/// <summary>
/// Contains subscription parameters (such as the publishing interval).
/// </summary>
[System.Runtime.InteropServices.GuidAttribute("5D75AE7B-22D0-4777-894A-B355351B8417")]
[System.CLSCompliant(false)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Source)]
[System.ComponentModel.Description(@"Contains subscription parameters (such as the publishing interval).")]
[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
public interface _UASubscriptionParameters
{
    [JetBrains.Annotations.NotNull]
    [System.ComponentModel.Description(@"Returns a string that represents the current object.")]
    string ToString();

    [System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
    bool Equals([JetBrains.Annotations.CanBeNull] object obj);

    [System.ComponentModel.Description(@"Returns a hash code for the current object.")]
    int GetHashCode();

    [JetBrains.Annotations.CanBeNull]
    [System.ComponentModel.Description(@"Gets the Type of the current instance.")]
    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    System.Type GetType();

    /// <summary>
    /// DispId 0 makes this the default member for late-bound callers.
    /// </summary>
    [JetBrains.Annotations.CanBeNull]
    [System.Runtime.InteropServices.DispId(0)]
    [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
    string DisplayString
    {
        [System.ComponentModel.Description(@"The display string for the current object.")]
        get;
    }

    /// <summary>
    /// Returns object, so the copy must be cast back to the parameter type.
    /// </summary>
    [System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
    [JetBrains.Annotations.NotNull]
    object Clone();

    /// <summary>
    /// Empty when the current combination has no standard name. Reading it never throws.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    string StandardName
    {
        [System.ComponentModel.Description(@"A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        get;
        // Accepts null and is declared to throw ArgumentException for a name it rejects.
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
        set;
    }

    /// <summary>
    /// A byte, so its range is 0 through 255 by type alone. No Throws annotation is declared.
    /// </summary>
    byte Priority
    {
        [System.ComponentModel.Description(@"Indicates the relative priority of the Subscription (0 = no special priority required).")]
        get;
        set;
    }

    /// <summary>
    /// Limited to 0 through Int32.MaxValue, so only negative values make the setter throw. Zero is
    /// valid and carries the special meaning given in its description.
    /// </summary>
    [BriviNex.BaseLib.Annotations.ValueLimits(0, 2147483647)]
    int PublishingInterval
    {
        [System.ComponentModel.Description(@"The publishing interval (in milliseconds). Defines the cyclic rate that the Subscription is requested to return Notifications to the Client. Zero value has a special meaning.")]
        get;
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
        set;
    }
}
