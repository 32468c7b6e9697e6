using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Application.ComTypes;

/// <summary>
/// Exposes events of the <see cref="EasyUAClientServerApplication"/> object.
/// </summary>
[ComVisible(true)]
[Guid("EC6416F4-BEEB-4DB9-A698-22626D5ACFF1")]
[InterfaceKind(ComInterfaceKind.OutgoingInterfaceCom)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[VBScriptCompatible(false)]
[Description("Exposes events of the EasyUAClientServerApplication object.")]
public interface DEasyUAClientServerApplicationEvents
{
    /// <summary>
    /// Raised when the application certificate environment has changed.
    /// </summary>
    [Description("Raised when the application certificate environment has changed.")]
    [DispId(1001)]
    void CertificatesChanged([NotNull] object sender0, [NotNull] UACertificatesChangedEventArgs eventArgs);
}
