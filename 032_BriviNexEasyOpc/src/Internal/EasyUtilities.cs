using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Internal
{
	/// <summary>
	/// General utility methods.
	/// </summary>
	internal static class EasyUtilities
	{
		#region Miscellaneous

		public static void CheckSuccess([NotNull] OperationResult operationResult)
		{
			ContractUtils.RequiresNotNull(operationResult, "operationResult");
			// Together with the next line, this requires an exception exactly when the error code
			// is negative. A negative code without an exception breaks the precondition, and so
			// does an exception with a code of zero or above.
			Contract.Requires(operationResult.Exception == null || operationResult.ErrorCode < 0);
			Contract.Requires(operationResult.Exception != null || operationResult.ErrorCode >= 0);
		}
		#endregion
	}
}
