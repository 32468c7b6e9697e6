// The conversions that the implicit conversions and the event-arguments constructor of DAVtqPayload and
// DAItemChangedPayload call.
namespace BriviNex.EasyOpc.DataAccess.ComplexEventProcessing
{
    using BriviNex.EasyOpc.DataAccess.Generic;

    public partial class DAVtqPayload<TValue>
    {
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        private static DAVtqPayload<TValue> FromDAVtq([CanBeNull] DAVtq<TValue> vtq)
        {
            return (vtq == null) ? null : new DAVtqPayload<TValue>(vtq);
        }
    }

    public partial class DAItemChangedPayload<TValue>
    {
        [CanBeNull]
        [ContractAnnotation("null => null; notnull => notnull")]
        private static DAItemChangedPayload<TValue> FromEasyDAItemChangedEventArgs([CanBeNull] EasyDAItemChangedEventArgs<TValue> eventArgs)
        {
            return (eventArgs == null) ? null : new DAItemChangedPayload<TValue>(eventArgs);
        }

        /// <summary>
        /// The payload of the VTQ the event carries, or the default payload when it carries none (a failed operation).
        /// </summary>
        [NotNull]
        private static DAVtqPayload<TValue> GetVtqPayload([CanBeNull] DAVtq<TValue> vtq, [NotNull] DAVtqPayload<TValue> defaultVtqPayload)
        {
            Always.RequiresNotNull(defaultVtqPayload, nameof(defaultVtqPayload));
            return (vtq == null) ? defaultVtqPayload : new DAVtqPayload<TValue>(vtq);
        }
    }
}
