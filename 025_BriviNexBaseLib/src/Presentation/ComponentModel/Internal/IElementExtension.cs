using System.ComponentModel;
using System.ComponentModel.Design;

using JetBrains.Annotations;


namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Defines methods to implement extension to visual elements.
    /// </summary>
    public interface IElementExtension
    {
        /// <summary>
        ///    Sets the owning component and component collection.
        /// </summary>
        /// <param name="component">
        ///    Owning component, or <b>null</b>.
        /// </param>
        /// <param name="components">
        ///    Component collection, or <b>null</b>.
        /// </param>
        void SetOwner([CanBeNull] IComponent component, [CanBeNull] ComponentCollection components);
    }
}
