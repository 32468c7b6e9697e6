using JetBrains.Annotations;

using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Utilities
{
    /// <summary>
    /// Utilities for <see cref="BriviNex.EasyOpc.DataAccess.OperationModel.EasyDAItemChangedEventArgs"/>.
    /// </summary>
    internal static class EasyDAItemChangedEventArgsUtilities
    {
        /// <summary>
        /// Determines, whether the specified event argument object is valid (it has a null
        /// <see cref="EasyDAItemChangedEventArgs"/>.<see cref="EasyDAItemChangedEventArgs.Vtq">.Vtq</see>
        /// or the <see cref="EasyDAItemChangedEventArgs"/>.<see cref="EasyDAItemChangedEventArgs.Vtq">.Vtq</see>
        /// is valid) for the specified generic type parameter.
        /// </summary>
        [MustUseReturnValue]
        [PureAttribute]
        public static bool IsValid<TValue>([NotNull] EasyDAItemChangedEventArgs eventArgs)
        {
            // A null Vtq is accepted as valid here instead of being passed on, since
            // DAVtqUtilities.IsValid throws on null. Otherwise the check defers to the value test,
            // so a null value also passes for any TValue.
            return (object)eventArgs.Vtq == null || DAVtqUtilities.IsValid<TValue>(eventArgs.Vtq);
        }
    }
}
