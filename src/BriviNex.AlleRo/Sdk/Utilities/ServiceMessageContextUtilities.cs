/*
 * Creates `ServiceMessageContext` instances with a raised minimum string length and an extended
 * type factory.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.EasyOpc.UA.Sdk.Extensions;

namespace BriviNex.EasyOpc.UA.Sdk.Utilities;

/// <summary>
/// Utilities for working with instances of <b>ServiceMessageContext</b>.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public static class ServiceMessageContextUtilities
{
    /// <summary>
    /// Built once with a null argument, only to read the SDK's default `MaxStringLength`.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly ServiceMessageContext Default = new (null);

    [NotNull]
    public static ServiceMessageContext CreateDefaultBetter()
    {
        // The limit becomes at least 1048576; a larger SDK default is kept as it is.
        var context = new ServiceMessageContext(null)
        {
            MaxStringLength = Math.Max(1048576, Default.MaxStringLength),
        };
        // Each new context gets its own factory extension, so `Default` is left untouched.
        context.Factory.ExtendWithNewTypes();
        return context;
    }
}
