#region Using Directives

using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Engine;

using System.Runtime.InteropServices;
#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Provides access to settings for <see cref="IEasyUAClient" /> objects.
    /// </summary>
    [ComVisible(false)]
    [Description("Provides access to settings for IEasyUAClient objects.")]
    public interface IEasyUAClientSettings
    {
        #region Properties

        /// <summary>
        /// Gets or sets the component instance parameters.
        /// </summary>
        /// <seealso cref="IsolatedParameters" />
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        EasyUAClientInstanceParameters InstanceParameters { [ThrowsNothing] get; [Throws(typeof(System.ArgumentNullException))] set; }

        /// <summary>
        /// Specifies that the <see cref="EasyUAClient" /> object instance works with an "isolated" connection to the
        /// OPC-UA server.
        /// </summary>
        [Description("Specifies that the EasyUAClient object instance works with an \"isolated\" connection to the OPC-UA server.")]
        [ThrowsNothing]
        bool Isolated { get; set; }

        /// <summary>
        /// Gets or sets the isolated connection parameters.
        /// </summary>
        /// <seealso cref="InstanceParameters" />
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [NotNull]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        EasyUAClientAdaptableParameters IsolatedParameters { [ThrowsNothing] get; [Throws(typeof(System.ArgumentNullException))] set; }

        #endregion
    }
}
