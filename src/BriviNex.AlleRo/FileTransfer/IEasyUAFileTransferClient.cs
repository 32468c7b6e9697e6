namespace BriviNex.EasyOpc.UA.FileTransfer
{
/// <summary>
/// The file transfer client: the file operations of <see cref="IEasyUAFileTransfer" />, served as a specialized client of
/// an OPC UA client object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public interface IEasyUAFileTransferClient : IEasyUAFileTransfer, IEasyUASpecializedClient
{
}
}
