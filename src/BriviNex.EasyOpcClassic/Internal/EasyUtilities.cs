using System;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using System.Diagnostics.Contracts;
using BriviNex.EasyOpc.OperationModel;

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
			// 5.84: OperationResult has no error code; a failed result carries its exception, which is thrown
			// (wrapped in an OpcException unless it already is one), as the UA sibling UAException.CheckSuccess does.
			Exception exception = operationResult.Exception;
			if (exception != null)
				throw exception as OpcException ?? OpcException.Create(exception);
		}
		#endregion
	}
}
