// Stand-in for the OPC Classic .NET API (not the real library): the A&E constants of the OPC COM interface (event
// types, condition states and the change-mask bits of condition events), which the in-process A&E server uses.
namespace OpcRcw.Ae;

internal static class Constants
{
    public const int OPC_SIMPLE_EVENT = 0x01;
    public const int OPC_TRACKING_EVENT = 0x02;
    public const int OPC_CONDITION_EVENT = 0x04;
    public const int OPC_ALL_EVENTS = 0x07;

    public const int OPC_CONDITION_ENABLED = 0x0001;
    public const int OPC_CONDITION_ACTIVE = 0x0002;
    public const int OPC_CONDITION_ACKED = 0x0004;

    public const int OPC_CHANGE_ACTIVE_STATE = 0x0001;
    public const int OPC_CHANGE_ACK_STATE = 0x0002;
    public const int OPC_CHANGE_ENABLE_STATE = 0x0004;
    public const int OPC_CHANGE_QUALITY = 0x0008;
    public const int OPC_CHANGE_SEVERITY = 0x0010;
    public const int OPC_CHANGE_SUBCONDITION = 0x0020;
    public const int OPC_CHANGE_MESSAGE = 0x0040;
    public const int OPC_CHANGE_ATTRIBUTE = 0x0080;
}
