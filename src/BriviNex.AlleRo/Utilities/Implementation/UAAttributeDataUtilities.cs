/*
 * Treats attribute data as valid for TValue when its value is null or of that type.
 */
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Utilities.Implementation;

internal static class UAAttributeDataUtilities
{
    [MustUseReturnValue, Pure]
    public static bool IsValid<TValue>([NotNull] this UAAttributeData attributeData)
    {
        return attributeData.Value == null || attributeData.Value is TValue;
    }
}
