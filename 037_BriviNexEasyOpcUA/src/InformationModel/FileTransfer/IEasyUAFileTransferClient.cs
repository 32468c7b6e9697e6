using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementations.NetSdk.Internal;
using BriviNex.EasyOpc.UA.InformationModel.FileTransfer;

namespace BriviNex.EasyOpc.UA.InformationModel.FileTransfer
{
    /// <summary>
    /// Defines the native interface of a client object implementing access to OPCUA FTTransferType FileServer.
    /// </summary>
    [ComVisible(false)]
    public interface IEasyUAFileTransferClient : IEasyUASpecializedClient, IServiceProvider
    {
        /// <summary>
        /// The handle has to come from OpenFile on the same endpoint and file node; after closing,
        /// it cannot be used again.
        /// </summary>
        void CloseFile(
            [NotNull] UAEndpointDescriptor endpointDescriptor, 
            [NotNull] UANodeDescriptor fileNodeDescriptor,
            [NotNull] UAFileHandle fileHandle);
        
        /// <summary>
        /// The modes are a bit combination of UAOpenFileModes, and the reserved bits are left
        /// clear.
        /// </summary>
        [NotNull]
        UAFileHandle OpenFile(
            [NotNull] UAEndpointDescriptor endpointDescriptor, 
            [NotNull] UANodeDescriptor fileNodeDescriptor,
            UAOpenFileModes openFileModes);
        
        /// <summary>
        /// Reads up to length bytes from the current position in the file; the annotation says the
        /// result is never null.
        /// </summary>
        [NotNull]
        byte[] ReadFile(
            [NotNull] UAEndpointDescriptor endpointDescriptor, 
            [NotNull] UANodeDescriptor fileNodeDescriptor,
            [NotNull] UAFileHandle fileHandle,
            Int32 length);
    }


    /// <summary>
    /// Specify how the client wants to open the file.
    /// </summary>
    /// <remarks>Combination of Read (0x01), Write(0x02), EraseExisting(0x04) and Append(0x08)</remarks>
    /// <remarks>Bits 4,5,6 and 7 are reserved for future use</remarks>
    [ComVisible(false)]
    [Flags]
    public enum UAOpenFileModes
    {
        /// <summary>
        /// Read and Write can be combined, for example Read | Write = 3.
        /// </summary>
        Read = 1,
        Write = 2,

        /// <summary>
        /// Combined with Write, so that the existing content is discarded when the file is opened.
        /// </summary>
        EraseExisting = 4,

        /// <summary>
        /// Combined with Write, so that writing starts at the end of the file.
        /// </summary>
        Append = 8,
      
        /// <summary>
        /// The value 240 (0xF0) covers bits 4 to 7, which no mode may set.
        /// </summary>
        Reserved = 240
    }
}
