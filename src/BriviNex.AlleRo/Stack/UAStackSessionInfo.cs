/*
 * Abstract holder of session limits and a transport data encoding name, which derived classes fill
 * through protected setters.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Stack;

[ComVisible(false)]
public abstract class UAStackSessionInfo
{
    public long EndpointMaximumByteStringLength { get; protected set; }

    public long MaximumRequestMessageSize { get; protected set; }

    public long MaximumResponseMessageSize { get; protected set; }

    [NotNull]
    public string TransportDataEncodingName
    {
        get => _transportDataEncodingName;
        // A null value is rejected here, so together with the initial empty string the name can
        // never be null.
        protected set => _transportDataEncodingName = Always.PassThroughNonNull(value);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _transportDataEncodingName = "";
}
