namespace BriviNex.EasyOpc.UA.OperationModel
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    using BriviNex.BaseLib.Annotations;

    /// <summary>
    /// Provides data for <see cref="BriviNex.EasyOpc.UA.Toolkit.UASmartEngine.EngineConditionChanged"/> event.
    /// </summary>
    [SuppressMessage("BriviNex.Interoperability", "CX1402:ComVisibleOnPublicTypesOnly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [ComVisible(false)]
    internal class EngineConditionChangedEventArgs :
    BaseLib.OperationModel.OperationEventArgs
    {
        #region Construction

        /// <summary>
        /// Constructor - creates an instance of the object.
        /// </summary>
        public EngineConditionChangedEventArgs()
        {
        }

        #endregion
    }
}
