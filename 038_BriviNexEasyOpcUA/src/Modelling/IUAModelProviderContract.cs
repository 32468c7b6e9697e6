using System;
using System.Diagnostics.Contracts;
using Opc.Ua;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Modelling
{
    /// <summary>
    /// Declares the preconditions and postconditions that every IUAModelProvider implementation
    /// must honor.
    /// </summary>
    [ContractClassFor(typeof(IUAModelProvider))]
    internal abstract class IUAModelProviderContract : IUAModelProvider
    {
        protected IUAModelProviderContract()
        {
        }

        bool IUAModelProvider.GetDataTypeId(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, out UANodeId dataTypeId, out Exception exception)
        {
            // Out parameters are assigned before the checks so that the method compiles on every
            // path.
            dataTypeId = default(UANodeId);
            exception = default(Exception);

            // Preconditions
            UAArguments.RequiresNotNull(endpointDescriptor, nodeDescriptor);
            // Any failure from the mapping-context assertion is ignored; it only affects how the
            // descriptor prints.
            Utils.IgnoreError(endpointDescriptor.AssertMappingContext());  // so that the string form is nicer
            Utils.IgnoreError(nodeDescriptor.AssertMappingContext());  // so that the string form is nicer

            // On success, dataTypeId must be non-null. The exception may be set on failure.
            var result = default(bool);

            // Postconditions
            if (result)
            {
                // Run-time contract
                UAArguments.EnsuresNotNullIfSucceeded(dataTypeId);
            }

            // Return
            return result;
        }

        bool IUAModelProvider.GetTypeDefinitionId(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, out UANodeId typeDefinitionId, out Exception exception)
        {
            typeDefinitionId = default(UANodeId);
            exception = default(Exception);

            // Preconditions
            UAArguments.RequiresNotNull(endpointDescriptor, nodeDescriptor);
            Utils.IgnoreError(endpointDescriptor.AssertMappingContext());  // so that the string form is nicer
            Utils.IgnoreError(nodeDescriptor.AssertMappingContext());  // so that the string form is nicer

            // On success, typeDefinitionId must be non-null.
            var result = default(bool);

            // Postconditions
            if (result)
            {
                // Run-time contract
                UAArguments.EnsuresNotNullIfSucceeded(typeDefinitionId);
            }

            // Return
            return result;
        }

        bool IUAModelProvider.GetValueRank(UAEndpointDescriptor endpointDescriptor, UANodeDescriptor nodeDescriptor, out Int32 valueRank, out Exception exception)
        {
            valueRank = default(Int32);
            exception = default(Exception);

            // Preconditions
            UAArguments.RequiresNotNull(endpointDescriptor, nodeDescriptor);
            Utils.IgnoreError(endpointDescriptor.AssertMappingContext());  // so that the string form is nicer
            Utils.IgnoreError(nodeDescriptor.AssertMappingContext());  // so that the string form is nicer

            // Only preconditions apply here; valueRank has no postcondition.
            var result = default(bool);

            // Return
            return result;
        }
    }
}
