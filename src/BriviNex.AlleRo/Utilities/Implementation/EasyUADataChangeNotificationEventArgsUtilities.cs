using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Utilities.Implementation;

/// <summary>
/// Contains utilities related to <see cref="EasyUADataChangeNotificationEventArgs"/>.
/// </summary>
internal static class EasyUADataChangeNotificationEventArgsUtilities
{
    /// <summary>
    /// Determines whether the event arguments can be represented with values of type <typeparamref name="TValue"/>,
    /// i.e. whether they carry no attribute data (as in a failure), or attribute data valid for <typeparamref name="TValue"/>.
    /// </summary>
    [MustUseReturnValue, Pure]
    public static bool IsValid<TValue>([NotNull] this EasyUADataChangeNotificationEventArgs eventArgs)
    {
        return eventArgs.AttributeData == null || eventArgs.AttributeData.IsValid<TValue>();
    }
}
