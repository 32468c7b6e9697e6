using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess.Plugins.Optimizer;


namespace BriviNex.EasyOpc.DataAccess.Extensions
{

[ComVisible(false)]
public static class IEasyDAClientSettingsExtension
{
    /// <summary>
    /// Enables auto-subscribing optimization without need to know that
    /// the optimizer plugin is used to implement it.
    /// </summary>
    public static bool TryEnableAutoSubscribingOptimization(
        [NotNull] this IEasyDAClientSettings clientSettings)
    {
        // The settings are changed in place, so the effect applies to the instance these
        // parameters belong to.
        Always.RequiresNotNull(clientSettings, nameof(clientSettings));

        DAOptimizerPluginParameters optimizerParameters =
            clientSettings.InstanceParameters.PluginConfigurations.Find<DAOptimizerPluginParameters>();
        // Without an optimizer configuration nothing is changed and false is returned.
        if (optimizerParameters == null)
            return false;

        optimizerParameters.EnableAutoSubscribing = true;
        return true;
    }
}

}
