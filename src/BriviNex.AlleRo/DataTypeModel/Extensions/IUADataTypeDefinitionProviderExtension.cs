/*
 * Offers a single-ID form of the provider's batch data type info lookup. The one descriptor is
 * wrapped in a one-element array and passed to the batch method with both search flags unchanged,
 * and the first result is returned.
 */
using System.Runtime.InteropServices;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using JetBrains.Annotations;
using System.ComponentModel;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using Always = BriviNex.BaseLib.Diagnostics.Always;

namespace BriviNex.EasyOpc.UA.DataTypeModel.Extensions;

/// <summary>
/// Extends the operation of <see cref="IUADataTypeDefinitionProvider"/>.
/// </summary>
[ComVisible(false)]
public static class IUADataTypeDefinitionProviderExtension
{
    /// <summary>
    /// In DataTypeDictionary model, gets a data type info from given data type ID.
    /// </summary>
    [Description("In DataTypeDictionary model, gets a data type info from given data type ID.")]
    [CanBeNull]
    public static ValueResult<UADataTypeInfo> GetDataTypeInfoFromDataTypeId([NotNull] this
        IUADataTypeDefinitionProvider dataTypeDefinitionProvider, [NotNull] UAModelNodeDescriptor dataTypeId,
        bool searchSupertypes, bool requireBaseDataType)
    {
        // Both arguments are checked before the provider is called, so a null never reaches the
        // one-element array built below.
        Always.RequiresNotNull(dataTypeDefinitionProvider, nameof(dataTypeDefinitionProvider));
        Always.RequiresNotNull(dataTypeId, nameof(dataTypeId));

        // Index 0 is the result for dataTypeId, which depends on the batch method returning one
        // result per input, in input order; searchSupertypes and requireBaseDataType pass through
        // untouched.
        return dataTypeDefinitionProvider.GetDataTypeInfosFromDataTypeIds(new[] { dataTypeId }, searchSupertypes, requireBaseDataType)[0];
    }
}
