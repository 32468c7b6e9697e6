using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.LiveMapping;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.LiveMapping
{
    /// <summary>
    /// A mapping of an OPC Data Access property: which part of the property value result (the value, the result or
    /// the error) goes to the linked target member.
    /// </summary>
    [ComVisible(false)]
    public abstract class DAPropertyMapping : AbstractMapping
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DAPropertyMapping"/> class.
        /// </summary>
        /// <param name="parent">The parent mapping, if any.</param>
        /// <param name="propertyType">The type of the property value.</param>
        /// <param name="kind">Which part of the property value result is mapped.</param>
        protected DAPropertyMapping([CanBeNull] AbstractMapping parent, [NotNull] Type propertyType, DAPropertyMappingKind kind)
            : base(parent)
        {
            Always.RequiresNotNull(propertyType, nameof(propertyType));
            PropertyType = propertyType;
            Kind = kind;
        }

        /// <summary>
        /// The type of the property value.
        /// </summary>
        [NotNull]
        public Type PropertyType { get; }

        /// <summary>
        /// Specifies which part of the property value result is mapped.
        /// </summary>
        public DAPropertyMappingKind Kind { get; }

        /// <summary>
        /// Sets the target member from the result of getting the property value.
        /// </summary>
        internal void SetResult([NotNull] ValueResult valueResult)
        {
            Always.RequiresNotNull(valueResult, nameof(valueResult));
            Always.RequiresStateNotNull(LinkingTarget, Resource1.DAPropertyMapping_SetResult_ValueResult_LinkingTarget_Null);

            switch (Kind)
            {
                case DAPropertyMappingKind.Value:
                    if (valueResult.Succeeded)
                        SetTargetValue(PropertyType, valueResult.Value);
                    break;
                case DAPropertyMappingKind.Result:
                    SetTargetValue(typeof(ValueResult), valueResult);
                    break;
                case DAPropertyMappingKind.Exception:
                    SetTargetValue(typeof(Exception), valueResult.Exception);
                    break;
                case DAPropertyMappingKind.ErrorCode:
                    SetTargetValue(typeof(int), valueResult.Exception?.HResult ?? 0);
                    break;
                case DAPropertyMappingKind.ErrorMessage:
                    SetTargetValue(typeof(string), valueResult.ErrorMessage);
                    break;
                case DAPropertyMappingKind.StatusInfo:
                    SetTargetValue(typeof(StatusInfo), valueResult.Succeeded ? StatusInfo.Success : StatusInfo.Failure);
                    break;
            }
        }
    }
}
