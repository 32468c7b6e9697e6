using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Implementation.NetApi.DataAccess
{
    // ReSharper disable InconsistentNaming
    // ReSharper enable InconsistentNaming

    // ReSharper disable RedundantNameQualifier
    // ReSharper disable RedundantCast
    internal class NetApiPropertyArguments : NetApiItemArguments
    {
        public NetApiPropertyArguments([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology,
            Opc.Da.PropertyID propertyID, [CanBeNull] object state)
            : base(Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), technology, state)
        {
            this.PropertyID = propertyID;
        }

        public NetApiPropertyArguments([NotNull] DANodeDescriptor nodeDescriptor, OpcTechnologies technology, Opc.Da.PropertyID propertyID,
            [CanBeNull] object state, [NotNull] DAVtq value)
            : base(Check.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor)), technology, state,
                Check.PassThroughNonNull(value, nameof(value)))
        {
            this.PropertyID = propertyID;
        }

        public Opc.Da.PropertyID PropertyID { get; }

        public void SetValueResult([NotNull] Opc.Da.ItemProperty itemProperty, [CanBeNull] Exception e, int operationErrorCode)
        {
            // When the value cannot be converted to a CLS type, the conversion error is stored
            // as the result of this argument. The DATATYPE property gets its
            // value handled as a data type by ToDAValue.
            Exception conversionException = Cls.TryConvertToClsType(NetApiEasyToOpcNetApiDa.ToDAValue(itemProperty.Value, itemProperty.ID == Opc.Da.Property.DATATYPE), out object clsValue);
            if (conversionException != null)
            {
                this.SetValueResult((object) null, (Opc.IResult) itemProperty, e ?? conversionException, operationErrorCode);
                return;
            }
            this.SetValueResult(clsValue, (Opc.IResult) itemProperty, e, operationErrorCode);
        }
    }
    // ReSharper restore RedundantCast
    // ReSharper restore RedundantNameQualifier
}
