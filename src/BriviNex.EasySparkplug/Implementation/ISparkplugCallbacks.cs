using JetBrains.Annotations;
using BriviNex.BaseLib.Communication;

namespace BriviNex.EasySparkplug.Implementation
{
    /// <summary>
    /// Core callbacks that are available for derived callbacks interfaces.
    /// </summary>
    internal interface ISparkplugCallbacks
    {
        /// <summary>
        /// Inherited by every callbacks interface, so every subscriber receives connection changes
        /// in the same way.
        /// </summary>
        void OnConnectedConditionChanged([NotNull] ConnectedCondition connectedCondition);
    }
}
