/*
 * Finishes a variable read by applying the requested index range and data encoding to the value
 * and returning any bad result at once. Otherwise it replaces the value with a clone when the
 * variable's copy policy is Always or CopyOnRead, and returns null to signal success.
 */
using JetBrains.Annotations;
using Opc.Ua;
using Opc.Ua.Server;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    internal static class BaseVariableStateExtension
    {
        [CanBeNull]
        public static ServiceResult PostprocessRead([NotNull] this BaseVariableState baseVariableState,
            [NotNull] ISystemContext context, NumericRange indexRange, [CanBeNull] QualifiedName dataEncoding,
            [CanBeNull] ref object value)
        {
            ServiceResult serviceResult = BaseVariableState.ApplyIndexRangeAndDataEncoding(context, indexRange,
                dataEncoding, ref value);

            if (ServiceResult.IsBad(serviceResult))
            {
                return serviceResult;
            }

            switch (baseVariableState.CopyPolicy)
            {
                case VariableCopyPolicy.Always:
                case VariableCopyPolicy.CopyOnRead:
                    value = Utils.Clone(value);
                    break;
            }

            return null;
        }
    }
}
