using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// A mapping of an OPC Data Access item: which part of the item's operation result (value, timestamp, quality,
    /// the whole VTQ or result, or the error) goes to the linked target member.
    /// </summary>
    [ComVisible(false)]
    public abstract class DAItemMapping : AbstractMapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAItemMapping"/> class.
        /// </summary>
        /// <param name="parent">The parent mapping, if any.</param>
        /// <param name="itemType">The type of the item value.</param>
        /// <param name="kind">Which part of the item operation result is mapped.</param>
        protected DAItemMapping([CanBeNull] AbstractMapping parent, [NotNull] Type itemType, DAItemMappingKind kind)
            : base(parent)
        {
            Always.RequiresNotNull(itemType, nameof(itemType));
            ItemType = itemType;
            Kind = kind;
        }

        /// <summary>
        /// The type of the item value.
        /// </summary>
        [NotNull]
        public Type ItemType { get; }

        /// <summary>
        /// Specifies which part of the item operation result is mapped.
        /// </summary>
        public DAItemMappingKind Kind { get; }

        /// <summary>
        /// Sets the target member from the result of a read, or from a change notification.
        /// </summary>
        internal void SetResult([NotNull] DAVtqResult vtqResult)
        {
            Always.RequiresNotNull(vtqResult, nameof(vtqResult));
            Always.RequiresStateNotNull(LinkingTarget, Resource1.DAItemMapping_SetResult_DAVtqResult_LinkingTarget_Null);

            // The parts of the VTQ are only set when the operation succeeded; the error parts always.
            DAVtq vtq = vtqResult.Succeeded ? vtqResult.Vtq : null;
            switch (Kind)
            {
                case DAItemMappingKind.Value:
                    if (vtq != null)
                        SetTargetValue(ItemType, vtq.Value);
                    break;
                case DAItemMappingKind.Vtq:
                    if (vtq != null)
                        SetTargetValue(typeof(DAVtq), vtq);
                    break;
                case DAItemMappingKind.Timestamp:
                    if (vtq != null)
                        SetTargetValue(typeof(DateTime), vtq.Timestamp);
                    break;
                case DAItemMappingKind.TimestampLocal:
                    if (vtq != null)
                        SetTargetValue(typeof(DateTime), vtq.TimestampLocal);
                    break;
                case DAItemMappingKind.Quality:
                    if (vtq != null)
                        SetTargetValue(typeof(DAQuality), vtq.Quality);
                    break;
                case DAItemMappingKind.Result:
                    SetTargetValue(typeof(DAVtqResult), vtqResult);
                    break;
                case DAItemMappingKind.StatusInfo:
                    SetTargetValue(typeof(StatusInfo), vtqResult.StatusInfo);
                    break;
                default:
                    SetResult((OperationResult)vtqResult);
                    break;
            }
        }

        /// <summary>
        /// Sets the target member from the result of a write (only the result and the error parts are mapped).
        /// </summary>
        internal void SetResult([NotNull] OperationResult operationResult)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
            Always.RequiresStateNotNull(LinkingTarget, Resource1.DAItemMapping_SetResult_OperationResult_LinkingTarget_Null);

            switch (Kind)
            {
                case DAItemMappingKind.Result:
                    SetTargetValue(typeof(OperationResult), operationResult);
                    break;
                case DAItemMappingKind.Exception:
                    SetTargetValue(typeof(Exception), operationResult.Exception);
                    break;
                case DAItemMappingKind.ErrorCode:
                    SetTargetValue(typeof(int), operationResult.Exception?.HResult ?? 0);
                    break;
                case DAItemMappingKind.ErrorMessage:
                    SetTargetValue(typeof(string), operationResult.ErrorMessage);
                    break;
                case DAItemMappingKind.StatusInfo:
                    SetTargetValue(typeof(StatusInfo), operationResult.Succeeded ? StatusInfo.Success : StatusInfo.Failure);
                    break;
            }
        }
    }
}
