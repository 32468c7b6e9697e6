using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Interaction;

/// <summary>
/// Base class for all Windows Forms interaction classes.
/// </summary>
/// <seealso cref="BriviNex.BaseLib.DisposableObject" />
[CLSCompliant(true)]
[ComVisible(false)]
[Designable(false)]
public abstract class WindowsFormsInteractionBase : DisposableObject
{
    /// <summary>
    /// Initializes a new instance of the <see cref="WindowsFormsInteractionBase"/> class.
    /// </summary>
    /// <param name="windowsFormsInteractionProvider">The Windows Forms interaction provider.</param>
    /// <exception cref="ArgumentNullException"><paramref name="windowsFormsInteractionProvider"/> is <b>null</b>.</exception>
    protected WindowsFormsInteractionBase([NotNull] WindowsFormsInteractionProvider windowsFormsInteractionProvider)
    {
        // Rejecting a null provider here lets the protected WindowsFormsInteractionProvider
        // property stay non-null for the whole object lifetime. Derived classes can then use it
        // without checks. The copying constructor relies on this too, since it reads the property
        // from another instance.
        Always.RequiresNotNull(windowsFormsInteractionProvider, nameof(windowsFormsInteractionProvider));
        // The provider reference is shared, not copied. A copy made from another interaction
        // therefore talks to the same provider and the same owner window.
        WindowsFormsInteractionProvider = windowsFormsInteractionProvider;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WindowsFormsInteractionBase"/> class.
    /// </summary>
    /// <param name="windowsFormsInteraction">The Windows Forms interaction whose provider is used.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="windowsFormsInteraction"/> is <b>null</b>.
    /// </exception>
    protected WindowsFormsInteractionBase([NotNull] WindowsFormsInteractionBase windowsFormsInteraction)
        : this(Always.PassThroughNonNull(windowsFormsInteraction, nameof(windowsFormsInteraction)).WindowsFormsInteractionProvider)
    {
    }

    /// <summary>
    /// Gets the Windows Forms interaction provider.
    /// </summary>
    /// <value>The Windows Forms interaction provider.</value>
    [NotNull]
    protected WindowsFormsInteractionProvider WindowsFormsInteractionProvider { get; }
}
