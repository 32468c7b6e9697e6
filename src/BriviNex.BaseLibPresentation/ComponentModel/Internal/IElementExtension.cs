using System.ComponentModel;
using System.Runtime.ConstrainedExecution;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Represents implementations that expose extended behavior via property extenders.
    /// </summary>
    public interface IElementExtension
    {
        /// <summary>
        /// Sets the owner of the specified object.
        /// </summary>
        /// <param name="component">The object being extended.</param>
        /// <param name="components">The containing hosting context.</param>
        void SetOwner([CanBeNull] IComponent component, [CanBeNull] [ItemNotNull] ComponentCollection components);
    }
}
