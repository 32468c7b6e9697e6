/*
 * Provides single-item forms of the converter's batch conversions. Each method puts its one info
 * into a one-element array and passes it, with the given parameters, to the matching batch method.
 * It then returns the first result from that batch call.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.ComplexData.Internal;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

internal static class UAComplexDataConverterExtension
{
    [NotNull]
    public static ValueResult<UAGenericObject> ConvertExtensionObjectToGenericObject([NotNull] this UAComplexDataConverter complexDataConverter,
        [NotNull] UAConvertExtensionObjectInfo convertExtensionObjectInfo, [NotNull] UAComplexDataParameters complexDataParameters)
    {
        // Index 0 picks the result for the single input, so a failure comes back as a failed
        // ValueResult and is not thrown.
        return complexDataConverter.ConvertExtensionObjectInfosToGenericObjects(new[] {convertExtensionObjectInfo}, complexDataParameters)[0];
    }

    [NotNull]
    public static ValueResult<UAExtensionObject> ConvertGenericObjectToExtensionObject([NotNull] this UAComplexDataConverter complexDataConverter,
        [NotNull] UAConvertGenericObjectInfo convertGenericObjectInfo, [NotNull] UAComplexDataParameters complexDataParameters)
    {
        // Works the same way as the method above, in the opposite direction.
        return complexDataConverter.ConvertGenericObjectInfosToExtensionObjects(new[] {convertGenericObjectInfo}, complexDataParameters)[0];
    }
}
