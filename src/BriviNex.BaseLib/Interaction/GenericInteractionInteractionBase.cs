using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Formatting;

namespace BriviNex.BaseLib.Interaction;

/// <summary>
/// Base class for interactions built upon an <see cref="IGenericInteraction"/>, whose parameters can also be given
/// as a format string.
/// </summary>
/// <typeparam name="TParameters">The type of the parameters of the interaction.</typeparam>
[ComVisible(false)]
public abstract class GenericInteractionInteractionBase<TParameters> : IInteraction, IStringFormat
    where TParameters : class, new()
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    /// <param name="genericInteraction">Generic interaction to build upon.</param>
    /// <param name="parameters">Parameters to use.</param>
    protected GenericInteractionInteractionBase([NotNull] IGenericInteraction genericInteraction,
        [NotNull] TParameters parameters)
    {
        Always.RequiresNotNull(genericInteraction, nameof(genericInteraction));
        Always.RequiresNotNull(parameters, nameof(parameters));

        GenericInteraction = genericInteraction;
        Parameters = parameters;
    }

    /// <summary>
    /// Gets the generic interaction this interaction is built upon.
    /// </summary>
    [NotNull]
    public IGenericInteraction GenericInteraction { get; }

    /// <summary>
    /// Gets the parameters of the interaction.
    /// </summary>
    [NotNull]
    public TParameters Parameters { get; private set; }

    /// <summary>
    /// Gets or sets the parameters in the form of a format string. An empty string stands for the default
    /// parameters.
    /// </summary>
    public string Format
    {
        get => FormatFormat(Parameters);
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            Parameters = (value.Length == 0) ? new TParameters() : ParseFormat(value);
        }
    }

    /// <summary>
    /// Tests whether the specified format string can be parsed, and returns the error if it cannot.
    /// </summary>
    public Exception? TestFormat(string format)
    {
        Always.RequiresNotNull(format, nameof(format));

        if (format.Length == 0)
            return null;
        try
        {
            ParseFormat(format);
            return null;
        }
        catch (FormatException exception)
        {
            return exception;
        }
    }

    /// <summary>
    /// Gets the parser of format strings. Derived classes add the specifiers they recognize.
    /// </summary>
    [NotNull]
    protected FormatParser FormatParser { get; } = new FormatParser();

    /// <summary>
    /// Returns the format string that represents the specified parameters.
    /// </summary>
    [NotNull]
    protected abstract string FormatFormat([NotNull] TParameters parameters);

    /// <summary>
    /// Parses the specified non-empty format string into parameters.
    /// </summary>
    /// <exception cref="FormatException">The format string could not be parsed.</exception>
    [NotNull]
    protected abstract TParameters ParseFormat([NotNull] string format);
}
