/*
 * Holds one SDK custom data instance to be converted. The constructor sets it once, and it is then
 * read-only.
 */
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Sdk;

namespace BriviNex.EasyOpc.UA.ComplexData.Implementation;

internal class UAConvertSdkCustomDataInfo
{
    public UAConvertSdkCustomDataInfo([NotNull] CustomData sdkCustomData)
    {
        SdkCustomData = sdkCustomData;
    }

    /// <summary>
    /// SDK custom data to convert.
    /// </summary>
    [NotNull]
    public CustomData SdkCustomData { get; }
}
