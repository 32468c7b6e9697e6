using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Console.Interaction.Internal;

/// <summary>
///   A base class for console interactions.
/// </summary>
[PublicAPI]
[CLSCompliant(true), ComVisible(false)]
public abstract class ConsoleInteractionBase
{
    /// <summary>
    ///   Initializes a new instance of the <see cref="ConsoleInteractionBase" /> class.
    /// </summary>
    /// <param name="consoleInteractionProvider"> The console interaction provider. </param>
    protected
    ConsoleInteractionBase([NotNull] ConsoleInteractionProvider consoleInteractionProvider)
    {
        // A provider is required because derived interactions read it through the property without
        // checking for null.
        Always.RequiresNotNull(consoleInteractionProvider);

        // The provider is stored once and never replaced, and copies made by the copy constructor
        // share the same provider.
        this.ConsoleInteractionProvider = consoleInteractionProvider;
    }

    /// <summary>
    ///   Initializes a new instance of the <see cref="ConsoleInteractionBase" /> class.
    /// </summary>
    /// <param name="consoleInteraction"> The intance to use as a source of data. </param>
    protected
    ConsoleInteractionBase([NotNull] ConsoleInteractionBase consoleInteraction)
        : this(Always.PassThroughNonNull(consoleInteraction).ConsoleInteractionProvider)
    {
    }

    /// <summary>
    ///   Gets the console interaction provider.
    /// </summary>
    /// <value> The console interaction provider. </value>
    [NotNull]
    [UsedImplicitly(ImplicitUseKindFlags.Access, ImplicitUseTargetFlags.Itself | ImplicitUseTargetFlags.WithInheritors | ImplicitUseTargetFlags.WithMembers)]
    protected ConsoleInteractionProvider ConsoleInteractionProvider { get; }
}
