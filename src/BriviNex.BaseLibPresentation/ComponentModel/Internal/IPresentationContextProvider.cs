using System.ComponentModel;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Handles setting of context.
    /// </summary>
    // ReSharper disable once IdentifierTypo
    internal interface IPresentationContextProvider
    {
        /// <summary>
        /// Gets and sets a value that specifies contextual information about
        /// a object, such as its target object, target property, root object and name resolver.
        /// </summary>
        [CanBeNull]
        [Description("Gets and sets a value that specifies contextual information about a object, such as its target object, target property, root object and name resolver.")]
        IPresentationContext PresentationContext { get; set; }
    }
}
