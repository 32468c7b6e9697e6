namespace BriviNex.EasyOpc.UA.OperationModel
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.EasyOpc.UA.Toolkit;

    /// <summary>
    /// Provides data for <see cref="BriviNex.EasyOpc.UA.Toolkit.UASmartEngineBase.EndpointConditionChanged"/> event.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.Interoperability", "CX1402:ComVisibleOnPublicTypesOnly")]
    [ComVisible(false)]
    internal class EndpointConditionChangedEventArgs :
    BaseLib.OperationModel.OperationEventArgs
    {
        #region Construction

        /// <summary>
        /// Constructor - creates an instance of the object.
        /// </summary>
        public EndpointConditionChangedEventArgs()
        {
        }

        #endregion
    }
}
