/*
 * Lists internal server states; the members after Running count up from one, so Failed is 1.
 */
namespace BriviNex.EasyOpc.UA
{
    internal enum UAServerState
    {
        None = 0,
        Running = 0,
        Failed,
        NoConfiguration,
        Suspended,
        Shutdown,
        Test,
        CommunicationFault,
        Unknown,
    }
}
