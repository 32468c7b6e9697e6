namespace BriviNex.BaseLib.Components;

/// <summary>
///    Indicates what behaviour should an entity use when a value is provided that is out of the range specified by
///    corresponding limits. For example, an incoming value is greater than a high limit or less than a low limit.
/// </summary>
[BriviNex.BaseLib.Annotations.Designable]
[System.Runtime.InteropServices.ComVisible(false)]
public enum OffLimitBehavior
{
    /// <summary>
    ///    Normal behaviour as applicable to a given situation.
    /// </summary>
    Normal = 0,

    /// <summary>
    ///    Accept only values within the specified limits.
    /// </summary>
    Error = 1,

    /// <summary>
    ///    Accept any value, clamping a value outside limits.
    /// </summary>
    Clamp = 2,
}
