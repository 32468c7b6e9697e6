using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// Represents the method that will handle the <see cref="IEasyUAClientServerApplication.CertificatesChanged" />
    /// event.
    /// </summary>
    [CLSCompliant(true)]
    [ComVisible(false)]
    public delegate void UACertificatesChangedEventHandler([NotNull] object sender, [NotNull] UACertificatesChangedEventArgs e);
}
