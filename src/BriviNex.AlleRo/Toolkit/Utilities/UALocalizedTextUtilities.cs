/*
 * Converts SDK localized text into UALocalizedText, copying only its Text and using an empty
 * string when that is null.
 */
using Opc.Ua;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.UA.Toolkit.Utilities
{

internal static class UALocalizedTextUtilities
{
    [NotNull]
    public static UALocalizedText FromSdkLocalizedText([NotNull] LocalizedText sdkLocalizedText)
    {
        return new UALocalizedText(sdkLocalizedText.Text ?? "");
    }
}

}
