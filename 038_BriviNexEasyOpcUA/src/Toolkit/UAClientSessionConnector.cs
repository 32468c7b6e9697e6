/*
 * Sends every operation run by the base session connector through
 * UAEngineBase.PerformGuardedOperation, passing its name and delegate on unchanged.
 */
namespace BriviNex.EasyOpc.UA.Toolkit
{
    internal class UAClientSessionConnector : BriviNex.BaseLib.Threading.SessionConnector
    {
            #region // Overrides - inherited from SessionConnector class

            protected override void PerformOperation(string name, System.Action action)
            {
                UAEngineBase.PerformGuardedOperation(name, action);
            }

            #endregion
        
    }
}
