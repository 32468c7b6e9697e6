using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Interaction;

/// <summary>
///     A collection of useful methods related to the feature domain <see cref="BriviNex.BaseLib.Interaction" />.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public static class InteractionUtilities
{
    /// <summary>
    ///     Creates an array of style-text pairs, alternate between the Platform style and
    ///     the Interaction style, starting from the zero index.
    /// </summary>
    /// <param name="textArray">
    ///     The text array.
    /// </param>
    /// <returns>
    ///     The array of style-text pairs.
    /// </returns>

    [NotNull]
    public static (InteractionTextStyles Style, string Text)[] MakeAlternatingStylesAndTextArray(
        [NotNull] [ItemNotNull] params string[] textArray)
    {
        // Checks the array and each element, so a null entry fails here before any pairs are
        // built.
        Always.RequiresAllNotNull(textArray);
        // Even indexes get PlatformDefault and odd ones Instructional, so three texts give
        // PlatformDefault, Instructional, PlatformDefault.
        return textArray.Select((text, i) =>
            ((i % 2 == 0) ? InteractionTextStyles.PlatformDefault : InteractionTextStyles.Instructional, text)).AsArray();
    }
}
