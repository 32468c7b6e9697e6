/*
 * SetState stores any caller object, null included, as the device's State and returns the same
 * device so calls can be chained.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;



// ReSharper disable ExplicitCallerInfoArgument

namespace BriviNex.EasySparkplug
{

#region Annotations

[ExceptionContractAnnotation(true)]

#endregion
public static class SparkplugDeviceExtension
{
    #region Instance methods

    [NotNull]
    #region Annotations

    [Throws(typeof(global::System.ArgumentNullException))]

    #endregion
    public static SparkplugDevice SetState([NotNull] this SparkplugDevice device, [CanBeNull] object state)
    {
        #region Contracts

        Always.RequiresNotNull(device, nameof(device));
        Contract.EndContractBlock();

        #endregion
        // The new value replaces any earlier state, and null is accepted, so passing null clears
        // the stored state.
        device.State = state;
        return device;
    }

    #endregion
}

}
