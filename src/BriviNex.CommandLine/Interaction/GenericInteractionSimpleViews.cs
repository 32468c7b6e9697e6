using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Interaction.Extensions;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.CommandLine.Interaction;

/// <summary>
/// Views a sequence as lines of text, one element a line, through an <see cref="IGenericInteraction"/>.
/// </summary>
public class GenericInteractionSimpleViewSequenceInteraction : IViewSequenceInteraction
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="genericInteraction">Generic interaction to build upon.</param>
    public GenericInteractionSimpleViewSequenceInteraction([NotNull] IGenericInteraction genericInteraction)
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
    public object Clone() => new GenericInteractionSimpleViewSequenceInteraction(GenericInteraction);

    /// <summary>
    /// Shows the title, then each element with its index.
    /// </summary>
    public void ViewSequence(IServiceProvider serviceProvider, Type elementType, IEnumerable sequence, string title)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(sequence, nameof(sequence));
        Always.RequiresNotNull(title, nameof(title));

        GenericInteraction.Information(serviceProvider, title + ":");
        var index = 0;
        foreach (var element in sequence)
        {
            GenericInteraction.Information(serviceProvider, $"[{index}] ",
                ObjectUtilities.FormatValue(element, null, CultureInfo.CurrentCulture));
            index++;
        }
    }
}

/// <summary>
/// Views a forest as lines of text, one node a line, indented by its level, through an
/// <see cref="IGenericInteraction"/>.
/// </summary>
public class GenericInteractionSimpleViewForestInteraction : IViewForestInteraction
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="genericInteraction">Generic interaction to build upon.</param>
    public GenericInteractionSimpleViewForestInteraction([NotNull] IGenericInteraction genericInteraction)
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
    public object Clone() => new GenericInteractionSimpleViewForestInteraction(GenericInteraction);

    /// <summary>
    /// Shows the title, then each node in pre-order, indented by its level.
    /// </summary>
    public void ViewForest(IServiceProvider serviceProvider, Type nodeType, IForestTraversable forestTraversable, string title)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(forestTraversable, nameof(forestTraversable));
        Always.RequiresNotNull(title, nameof(title));

        GenericInteraction.Information(serviceProvider, title + ":");
        foreach (var (node, isLastIndicators) in forestTraversable.Cast<object>().AddIsLastIndicators().ToEnumerable())
        {
            GenericInteraction.Information(serviceProvider, StringUtilities.MakeTreeIndentation(isLastIndicators, 3, 1),
                ObjectUtilities.FormatValue(node, null, CultureInfo.CurrentCulture));
        }
    }
}

/// <summary>
/// Views a value as lines of text: its title and formatted value, then, unless it is atomic, the name and
/// formatted value of each of its public properties, through an <see cref="IGenericInteraction"/>.
/// </summary>
public class GenericInteractionPropertiesViewValueInteraction : IViewValueInteraction
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="genericInteraction">Generic interaction to build upon.</param>
    public GenericInteractionPropertiesViewValueInteraction([NotNull] IGenericInteraction genericInteraction)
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
    public object Clone() => new GenericInteractionPropertiesViewValueInteraction(GenericInteraction);

    /// <summary>
    /// Shows the title and the value, then the properties of a value that is not atomic.
    /// </summary>
    public bool ViewValue(IServiceProvider serviceProvider, object value, Type showType, string title, bool allowCancel)
    {
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        Always.RequiresNotNull(title, nameof(title));

        GenericInteraction.Information(serviceProvider, title + ": ",
            ObjectUtilities.FormatValue(value, null, CultureInfo.CurrentCulture));
        if (value is null || value.IsAtomic())
            return true;

        // A show type of object (what the generic callers pass for an object variable) has no properties to show.
        var type = (showType is null) || (showType == typeof(object)) ? value.GetType() : showType;
        foreach (var propertyInfo in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                     .Where(info => info.CanRead && info.GetIndexParameters().Length == 0))
        {
            string text;
            try
            {
                text = ObjectUtilities.FormatValue(propertyInfo.GetValue(value), null, CultureInfo.CurrentCulture);
            }
            catch (TargetInvocationException exception)
            {
                // A getter that throws shows its error in place of the value.
                text = "*** " + exception.InnerException?.Message;
            }
            GenericInteraction.Information(serviceProvider, "  ", propertyInfo.Name, ": ", text);
        }
        return true;
    }
}
