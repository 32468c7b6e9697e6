using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Interaction.Extensions;

/// <summary>
/// Contains extension methods for <see cref="IGenericInteraction"/>: the shorter forms of Warning, Fault, AskYesNo and ChooseSingle.
/// </summary>
[ComVisible(false)]
public static class IGenericInteractionExtension2
{
    /// <summary>
    /// Shows a warning with no fault object.
    /// </summary>
    public static void Warning([NotNull] this IGenericInteraction genericInteraction,
        [NotNull] IServiceProvider serviceProvider, [NotNull] string title)
    {
        Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));

        genericInteraction.Warning(serviceProvider, title, null);
    }

    /// <summary>
    /// Shows a fault with no fault object.
    /// </summary>
    public static void Fault([NotNull] this IGenericInteraction genericInteraction,
        [NotNull] IServiceProvider serviceProvider, [NotNull] string title)
    {
        Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));

        genericInteraction.Fault(serviceProvider, title, null);
    }

    /// <summary>
    /// Asks a yes/no question with "no" as the default answer, waiting indefinitely.
    /// </summary>
    [NotNull]
    public static Task<bool> AskYesNo([NotNull] this IGenericInteraction genericInteraction,
        [NotNull] IServiceProvider serviceProvider, [NotNull] string title, [NotNull] string question,
        [NotNull] string promptId)
    {
        Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));

        return genericInteraction.AskYesNo(serviceProvider, title, question, promptId, false, Timeout.Infinite);
    }

    /// <summary>
    /// Asks a single choice question, waiting indefinitely, and gives the zero-based index of the choice made, or
    /// <paramref name="cancelIndex"/> when no choice was made.
    /// </summary>
    /// <param name="defaultIndex">The zero-based index of the default choice.</param>
    [NotNull]
    public static Task<int> ChooseSingle([NotNull] this IGenericInteraction genericInteraction,
        [NotNull] IServiceProvider serviceProvider, [NotNull] string title, [NotNull] string question,
        [NotNull, ItemNotNull] string[] choiceArray, [NotNull] string promptId, int defaultIndex, int cancelIndex)
    {
        Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));
        Always.RequiresNotNull(choiceArray, nameof(choiceArray));

        // The interaction counts the choices from one.
        return genericInteraction.ChooseSingle(serviceProvider, title, question, choiceArray, promptId, false,
                defaultIndex + 1, Timeout.Infinite)
            .ContinueWith(task => (task.Result >= 1) && (task.Result <= choiceArray.Length) ? task.Result - 1 : cancelIndex,
                TaskContinuationOptions.ExecuteSynchronously);
    }
}
