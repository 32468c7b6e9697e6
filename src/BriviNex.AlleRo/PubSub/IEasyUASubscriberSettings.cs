#region Using Directives

using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Engine;

#endregion

namespace BriviNex.EasyOpc.UA.PubSub
{
    /// <summary>
    /// Provides access to settings for <see cref="IEasyUASubscriber"/> objects.
    /// </summary>
    [ComVisible(false)]
    [Description("Provides access to settings for IEasyUASubscriber objects.")]
    public interface IEasyUASubscriberSettings
    {
        //// Instance Parameters -------------------------------------------------

        #region Property InstanceParameters

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [NotNull]
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        EasyUASubscriberInstanceParameters InstanceParameters { get; set; }

        #endregion

        //// Isolated Instances --------------------------------------------------

        #region Property Isolated

        /// <summary>
        /// Specifies that the EasyUASubscriber object instance works with "isolated" connections,
        /// those that are not shared with other instances.
        /// </summary>
        [Description("Specifies that the EasyUASubscriber object instance works with \"isolated\" connections, those that are not shared with " +
            "other instances.")]
        bool Isolated { get; set; }

        #endregion

        #region Property IsolatedParameters (Read/Write/Modify)

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [NotNull]
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        EasyUASubscriberAdaptableParameters IsolatedParameters { get; set; }

        #endregion
    }
}
