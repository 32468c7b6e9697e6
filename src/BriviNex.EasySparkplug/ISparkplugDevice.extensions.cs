/*
 * Extensions for ISparkplugDevice. Clear empties only the device's metric collection.
 * PerformRebirth forces a rebirth of a started device by freezing it and then thawing it.
 */
using System;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;



// ReSharper disable ExplicitCallerInfoArgument

namespace BriviNex.EasySparkplug
{

#region Annotations

[ExceptionContractAnnotation(true)]

#endregion
public static class ISparkplugDeviceExtension
{
    #region Instance methods

    #region Annotations

    [Throws(typeof(ArgumentNullException))]

    #endregion
    public static void Clear([NotNull] this ISparkplugDevice device)
    {
        #region Contracts

        Always.RequiresNotNull(device, nameof(device));
        Contract.EndContractBlock();

        #endregion
        device.Metrics.Clear();
    }

    #region Annotations

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(InvalidOperationException))]

    #endregion
    public static void PerformRebirth([NotNull] this ISparkplugDevice device)
    {
        #region Contracts

        Always.RequiresNotNull(device, nameof(device));
        // Rebirth is allowed only on a started device; otherwise the state check fails, which the
        // annotation declares as InvalidOperationException.
        Always.RequiresState(device.IsStarted, "Cannot perform rebirth on a Sparkplug device that is not started.");
        Contract.EndContractBlock();

        #endregion
        // The rebirth is nothing more than Freeze followed at once by Thaw; in the reverse order
        // the device would end up frozen.
        device.Freeze();
        device.Thaw();
    }

    #endregion
}

}
