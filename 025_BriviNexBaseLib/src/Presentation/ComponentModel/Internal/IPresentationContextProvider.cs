using System.ComponentModel;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Represents user interface element that uses extension describing its implicit behavior.
    /// </summary>
    /// <remarks>
    /// This interface and its implementation is required due to XAML language limitation.
    /// The XAML element extension does not provide access to the owning interface element.
    /// Therefore, the extension provides it itself - but a way must be provided for it to
    /// learn about the owning user interface element. This interface provides this ability.
    /// </remarks>
    internal interface IPresentationContextProvider
    {
        /// <summary>
        /// Gets and sets the presentation context that this interface occupies.
        /// </summary>
        [Description("Gets and sets a value that specifies contextual information about a object, such as its target object, target property, root object and name resolver.")]
        [CanBeNull]
        IPresentationContext PresentationContext { get; set; }
    }
}
