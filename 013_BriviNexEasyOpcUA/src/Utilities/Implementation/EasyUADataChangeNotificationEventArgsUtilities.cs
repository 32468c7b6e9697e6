using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Utilities.Implementation;

internal static class EasyUADataChangeNotificationEventArgsUtilities
{
    /// <summary>
    /// A null AttributeData counts as valid; otherwise the value type decides.
    /// </summary>
    [MustUseReturnValue, Pure]
    public static bool IsValid<TValue>([NotNull] EasyUADataChangeNotificationEventArgs eventArgs)
    {
        // Only a present AttributeData is checked against TValue.
        return eventArgs.AttributeData == null || UAAttributeDataUtilities.IsValid<TValue>(eventArgs.AttributeData);
    }
}
