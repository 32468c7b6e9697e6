using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.FileTransfer;
using BriviNex.EasyOpc.UA.InformationModel.FileTransfer;

namespace BriviNex.EasyOpc.UA.InformationModel.FileTransfer
{
    /// <summary>
    /// Defines the native interface of a client object implementing access to OPCUA FTTransferType FileServer.
    /// </summary>
    [ComVisible(false)]
    public interface IEasyUAFileTransferClient : IEasyUAFileTransfer, IEasyUASpecializedClient, IServiceProvider
    {
        // The file operations (CloseFile, OpenFile, ReadFile and the others) come from IEasyUAFileTransfer.
    }


}
