using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
// ReSharper disable EventExceptionNotDocumented
// ReSharper disable InconsistentNaming
// ReSharper disable RedundantArgumentName
// ReSharper disable XmlIncludeTagError
// ReSharper disable XmlReferenceResolveWarning
// ReSharper disable XmlUnknownXmlTag
// ReSharper disable XmlWarningComment
#pragma warning disable 1571
#pragma warning disable 1574
#pragma warning disable 1587
#pragma warning disable 1658

namespace BriviNex.BaseLib.Console.Interaction.Internal;

/// <summary>
/// A console system interaction.
/// </summary>
internal class ConsoleSystemInteraction
: DisposableObject, ISystemInteraction
{
    /// <summary>
    /// Tooltip timeout, in milliseconds.
    /// </summary>
    public const int TipTimeout = 20000;

    /// <summary>
    /// The console generic interaction.
    /// </summary>
    [NotNull]
    private readonly ConsoleGenericInteraction _consoleGenericInteraction;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConsoleSystemInteraction"/> class.
    /// </summary>
    /// <param name="consoleGenericInteraction">The console interaction to be used as a base for the interaction.</param>
    public ConsoleSystemInteraction([NotNull] ConsoleGenericInteraction consoleGenericInteraction)
    {
        // This constructor does not check for null, unlike the copy constructor, so the caller
        // must pass a valid interaction.
        _consoleGenericInteraction = consoleGenericInteraction;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ConsoleSystemInteraction"/> class.
    /// </summary>
    /// <param name="consoleSystemInteraction">The instance to use as a source of data.</param>
    public ConsoleSystemInteraction([NotNull] ConsoleSystemInteraction consoleSystemInteraction)
        : this(Check.PassThroughNonNull(consoleSystemInteraction, "consoleSystemInteraction")._consoleGenericInteraction)
    {
    }

    #region ISystemInteraction Members

    public void
    Fault(IServiceProvider serviceProvider, string title, object faultObject)
    {
        // Faults are passed straight to the generic console interaction, so they are reported in
        // the same way as generic interactions.
        _consoleGenericInteraction.Fault(serviceProvider, title, faultObject);
    }

    public void
    Warning(IServiceProvider serviceProvider, string title, object faultObject)
    {
        // A warning needs a title, but nothing is shown on the console for it.
        Always.RequiresNotNull(title);
        // Nothing done here
    }

    /// <summary>
    /// Clone is virtual, but DeepClone always builds this exact type, so a derived class must
    /// override Clone to copy itself.
    /// </summary>
    public virtual object
    Clone()
    {
        return DeepClone();
    }

    #endregion // ISystemInteraction Members

    #region Private Methods

    [NotNull]
    private ConsoleSystemInteraction DeepClone()
    {
        // The copy shares the same generic interaction and does not duplicate it.
        return new ConsoleSystemInteraction(this);
    }

    #endregion // Private Methods

}
