using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Interaction;

/// <summary>
/// Object for interacting with resources on the Internet.
/// </summary>
/// <remarks>
/// <para>
/// Note that you normally do not need to instantiate this class directly, it is typically provided as a service to you
/// using dependency injection.
/// </para>
/// </remarks>
/// <seealso cref="WindowsFormsInteractionBase"/>
/// <seealso cref="IInternetInteraction"/>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class WindowsFormsInternetInteraction : WindowsFormsInteractionBase, IInternetInteraction
{
    /// <summary>
    /// Initializes a new instance of the <see cref="WindowsFormsInternetInteraction"/> class.
    /// </summary>
    /// <param name="windowsFormsInteractionProvider">The Windows Forms interaction provider.</param>
    /// <exception cref="ArgumentNullException"><paramref name="windowsFormsInteractionProvider"/> is <b>null</b>.</exception>
    public WindowsFormsInternetInteraction(
        [NotNull] WindowsFormsInteractionProvider windowsFormsInteractionProvider)
        : base(Always.PassThroughNonNull(windowsFormsInteractionProvider, nameof(windowsFormsInteractionProvider)))
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="WindowsFormsInternetInteraction"/> class.
    /// </summary>
    /// <param name="windowsFormsInternetInteraction">The Windows Forms Internet interaction to copy from.</param>
    /// <exception cref="ArgumentNullException"><paramref name="windowsFormsInternetInteraction"/> is <b>null</b>.</exception>
    public WindowsFormsInternetInteraction([NotNull] WindowsFormsInternetInteraction windowsFormsInternetInteraction)
        : base(Always.PassThroughNonNull(windowsFormsInternetInteraction, nameof(windowsFormsInternetInteraction)))
    {
    }

    /// <summary>
    /// Views a specified Internet resource.
    /// </summary>
    /// <param name="serviceProvider">The service provider.</param>
    /// <param name="urlString">A URL identifying the resource to view.</param>
    /// <param name="mustNotBlock">If <b>true</b>, the method must not block waiting for the user interface to be closed.
    /// This is normally the case; <b>false</b> value is only honored where blocking might be required by the implementation.</param>
    public void ViewResource(IServiceProvider serviceProvider, string urlString, bool mustNotBlock)
    {
        // The service provider is required non-null, although this method never reads it. A null
        // argument still fails here, so a caller cannot pass null even when it has no services to
        // offer.
        Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));
        // Only null is rejected; an empty or malformed URL string is passed on unchanged to the
        // browser or process start.
        Always.RequiresNotNull(urlString, nameof(urlString));
        // The request is tied to the provider's Owner, so whatever the user sees belongs to that
        // window. The mustNotBlock flag is passed straight through, and whether false ever blocks
        // depends on the called utility.
        Forms.Internal.InternetUtilities.UserStartProcessOrOpenBrowser(
            WindowsFormsInteractionProvider.Owner, urlString,
            mustNotBlock);
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public virtual object Clone() => DeepClone();

    /// <summary>
    /// The deep copying clone method that the <see cref="Clone"/> method uses to create a new instance.
    /// </summary>
    /// <returns>A copy of this object.</returns>
    [NotNull]
    private WindowsFormsInternetInteraction DeepClone() => new(this);
}
