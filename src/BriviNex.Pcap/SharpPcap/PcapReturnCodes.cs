namespace BriviNex.Pcap.SharpPcap;

/// <summary>
/// Negative values are errors and positive values warnings, matching libpcap's codes.
/// </summary>
internal static class PcapReturnCodes
{
    #region Pcap error codes

    // ReSharper disable InconsistentNaming - these are Pcap constants
    public const int Error = -1; // Generic error code.
    public const int ErrorBreak = -2; // Loop terminated by pcap_breakloop.
    public const int ErrorNotActivated = -3; // The capture needs to be activated.
    public const int ErrorActivated = -4; // The operation can't be performed on already activated captures.
    public const int ErrorNoSuchDevice = -5; // No such device exists.
    public const int ErrorRfmonNotsup = -6; // This device doesn't support rfmon (monitor) mode.
    public const int ErrorNotRfmon = -7; // Operation supported only in monitor mode.
    public const int ErrorPermDenied = -8; // No permission to open the device.
    public const int ErrorIfaceNotUp = -9; // Interface isn't up.
    public const int ErrorCantsetTstampType = -10; // This device doesn't support setting the time stamp type.
    public const int ErrorPromiscPermDenied = -11; // You don't have permission to capture in promiscuous mode.
    public const int ErrorTstampPrecisionNotSup = -12; // The requested time stamp precision is not supported.
    // ReSharper restore InconsistentNaming

    #endregion

    #region Pcap warning codes

    // ReSharper disable InconsistentNaming - these are Pcap constants
    public const int Warning = 1; // Generic warning code.
    public const int WarningPromiscNotsup = 2; // This device doesn't support promiscuous mode.
    public const int WarningTstampTypeNotsup = 3; // The requested time stamp type is not supported.
    // ReSharper restore InconsistentNaming

    #endregion

    #region Static methods

    public static string? GetMessage(int returnCode)
    {
        // Unknown codes, including 0, give null, so callers must supply their own fallback text.
        return returnCode switch
        {
            Error => "Generic error code.",
            ErrorBreak => "Loop terminated by pcap_breakloop.",
            ErrorNotActivated => "The capture needs to be activated.",
            ErrorActivated => "The operation can't be performed on already activated captures.",
            ErrorNoSuchDevice => "No such device exists.",
            ErrorRfmonNotsup => "This device doesn't support rfmon (monitor) mode.",
            ErrorNotRfmon => "Operation supported only in monitor mode.",
            ErrorPermDenied => "No permission to open the device.",
            ErrorIfaceNotUp => "Interface isn't up.",
            ErrorCantsetTstampType => "This device doesn't support setting the time stamp type.",
            ErrorPromiscPermDenied => "You don't have permission to capture in promiscuous mode.",
            ErrorTstampPrecisionNotSup => "The requested time stamp precision is not supported.",
            Warning => "Generic warning code.",
            WarningPromiscNotsup => "This device doesn't support promiscuous mode.",
            WarningTstampTypeNotsup => "The requested time stamp type is not supported.",
            _ => null
        };
    }

    #endregion
}
