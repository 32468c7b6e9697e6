using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.Application.ComTypes
{
    /// <summary>
    /// Exposes events of the <see cref="IEasyUAClientServerApplication" /> object.
    /// </summary>
    [ComVisible(true)]
    [Description("Exposes events of the EasyUAClientServerApplication object.")]
    [Guid("EC6416F4-BEEB-4DB9-A698-22626D5ACFF1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [InterfaceKind(ComInterfaceKind.Events)]
    [VBScriptCompatible(false)]
    public interface DEasyUAClientServerApplicationEvents
    {
        /// <summary>
        /// Raised when the application certificate environment has changed.
        /// </summary>
        /// <param name="sender0">
        /// The source of the event.
        /// </param>
        /// <param name="eventArgs">
        /// See <see cref="UACertificatesChangedEventArgs" />.
        /// </param>
        [Description("Raised when the application certificate environment has changed.")]
        [DispId(1001)]
        void CertificatesChanged([NotNull] object sender0, [NotNull] UACertificatesChangedEventArgs eventArgs);
    }
}
