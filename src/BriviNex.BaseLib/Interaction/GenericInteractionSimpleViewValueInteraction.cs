using System;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Interaction;

/// <summary>
/// Views a value as a single line of text (its title and the formatted value), through an
/// <see cref="IGenericInteraction"/>.
/// </summary>
[ComVisible(false)]
public class GenericInteractionSimpleViewValueInteraction : IViewValueInteraction
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="genericInteraction">Generic interaction to build upon.</param>
    public GenericInteractionSimpleViewValueInteraction([NotNull] IGenericInteraction genericInteraction)
    {
        Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));

        GenericInteraction = genericInteraction;
    }

    /// <summary>
    /// Gets the generic interaction this interaction is built upon.
    /// </summary>
    [NotNull]
    public IGenericInteraction GenericInteraction { get; }

    /// <summary>
    /// Creates a copy of this instance.
    /// </summary>
    public virtual object Clone() => new GenericInteractionSimpleViewValueInteraction(GenericInteraction);

    /// <summary>
    /// Shows the title and the formatted value.
    /// </summary>
    public bool ViewValue(IServiceProvider serviceProvider, object? value, Type? showType, string title, bool allowCancel)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        GenericInteraction.Information(serviceProvider, title + ": ",
            ObjectUtilities.FormatValue(value, null, CultureInfo.CurrentCulture));
        return true;
    }
}
