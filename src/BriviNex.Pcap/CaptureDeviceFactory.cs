using System;
using System.Linq;
using SharpPcap;
using SharpPcap.LibPcap;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO.Utilities;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;

namespace BriviNex.Pcap
{

/// <summary>
/// A helper class for creating capture devices.
/// </summary>
internal class CaptureDeviceFactory
{
    #region Construction

    /// <summary>
    /// Prevents a default instance of the <see cref="CaptureDeviceFactory"/> class from being created.
    /// </summary>
    private CaptureDeviceFactory()
    {
    }

    #endregion
    #region Public property

    /// <summary>
    /// Gets the instance of the object.
    /// </summary>
    /// <value>
    /// The property instance.
    /// </value>
    public static readonly CaptureDeviceFactory Instance = new CaptureDeviceFactory();

    #endregion
    #region Private methods

    /// <summary>
    /// Retrieves the interface name associated with a capture device.
    /// </summary>
    /// <param name="captureDevice">The capture device to retrieve the interface name for.</param>
    /// <returns>The interface name, or <c>null</c> if the interface name could not be determined.</returns>
    private static string GetCaptureDeviceInterfaceName(ICaptureDevice captureDevice)
    {
        // Only PcapDevice exposes an interface; other device kinds yield null and so never match a
        // requested interface name.
        var pcapDevice = captureDevice as PcapDevice;
        if (pcapDevice != null)
            return pcapDevice.Interface?.FriendlyName;

        return null;
    }

    #endregion
    #region Private static methods

    /// <summary>
    /// Shared by all factory users, so only one thread reads the capture device list at a time.
    /// </summary>
    private static readonly object SerializeCaptureDeviceList = new object();

    /// <summary>
    /// Obtains the list of capture devices.
    /// </summary>
    /// <returns></returns>
    private static ValueResult<CaptureDeviceList> GetCaptureDeviceList()
    {
        CaptureDeviceList captureDeviceList;
        try
        {
            // Serialize the access to the capture device list, this is allegedly not thread-safe
            lock (SerializeCaptureDeviceList)
            {
                // A new list, built under the lock because building the list is said not to be thread-safe: the
                // shared Instance list hands every channel on an interface the same device object, which one
                // channel's Close closed under the others (whose capture then stopped, or failed to start).
                captureDeviceList = CaptureDeviceList.New();
            }
        }
        catch (Exception exception)
        {
            // Any failure is turned into a failed result instead of thrown, so callers can report
            // it as a channel failure.
            var customException = new CustomException("Error obtaining a list of " +
                    $"Pcap live capture devices ({exception.GetErrorId()}).", exception);
            customException.SetErrorId("BriviNex.{EAF8A77C}");
            return ValueResult.Failure<CaptureDeviceList>(customException);
        }

        return ValueResult.Success(captureDeviceList);
    }

    #endregion
    #region Public methods

    /// <summary>
    /// Create a capture device, either a live one, or a capture file reader.
    /// </summary>
    /// <param name="interfaceName">Name of the interface to use, capture device to create.</param>
    /// <param name="captureFileName">Name of the capture file.</param>
    /// <returns></returns>
    public ValueResult<ICaptureDevice> CreateCaptureDevice(string interfaceName, string captureFileName)
    {
        // Capture file
        if (!string.IsNullOrEmpty(captureFileName))
        {
            // A file name without an extension gets ".pcap"; one that already has an extension is
            // presumably left as is, judging by the "Weak" prefix.
            captureFileName = PathUtilities.WeakChangeExtension(captureFileName, ".pcap");
            try
            {
                var captureFileReaderDevice = new CaptureFileReaderDevice(captureFileName);
                return ValueResult.Success((ICaptureDevice) captureFileReaderDevice);
            }
            catch (PcapException exception)
            {
                return ValueResult.Failure<ICaptureDevice>(
                    new CustomException($"Could not create Pcap capture file reader device for file \"{captureFileName}\".", exception).SetErrorId(
                        "BriviNex.{3A4BE4FC}"));
            }
        }

        // Live interface
        var captureDeviceListResult = GetCaptureDeviceList();
        // A failed list lookup is passed on with its original exception.
        if (!captureDeviceListResult.Succeeded)
            return ValueResult.FromFailed<ICaptureDevice>(captureDeviceListResult);
        var captureDeviceList = captureDeviceListResult.Value;

        // No interface name selects the first listed device, whatever its order in the list.
        if (string.IsNullOrEmpty(interfaceName))
        {
            // Default capture device
            if (captureDeviceList.Count == 0)
            {
                return ValueResult.Failure<ICaptureDevice>(
                        new CustomException("Cannot determine default capture device; " +
                                "there are no Pcap live capture devices available.").SetErrorId("BriviNex.{F178F8CC}"));
            }
            else
            {
                return ValueResult.Success<ICaptureDevice>(captureDeviceList[0]);
            }
        }

        // Specific device
        var captureDevice = captureDeviceList.FirstOrDefault((ICaptureDevice device) => (GetCaptureDeviceInterfaceName(device) ?? string.Empty)
                .Equals(interfaceName, StringComparison.OrdinalIgnoreCase));
        if (captureDevice == null)
        {
            // The device count is included to help tell "no devices at all" apart from "wrong
            // name".
            return ValueResult.Failure<ICaptureDevice>(
                    new CustomException($"No Pcap live capture device found for network interface \"{interfaceName}\". " +
                            $"There are {captureDeviceList.Count} Pcap live capture devices available.").SetErrorId("BriviNex.{788FE543}"));
        }
        else
        {
            return ValueResult.Success(captureDevice);
        }
    }

    #endregion
}

}
