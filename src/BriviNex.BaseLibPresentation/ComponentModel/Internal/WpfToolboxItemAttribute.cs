using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal
{
    /// <summary>
    /// Names the toolbox item type (by assembly-qualified name) that the WPF designer toolbox uses for the component.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class WpfToolboxItemAttribute : Attribute
    {
        /// <summary>
        /// Initializes the attribute with the assembly-qualified name of the toolbox item type.
        /// </summary>
        public WpfToolboxItemAttribute([NotNull] string toolboxItemTypeName)
        {
            ToolboxItemTypeName = toolboxItemTypeName;
        }

        /// <summary>
        /// Gets the assembly-qualified name of the toolbox item type.
        /// </summary>
        [NotNull]
        public string ToolboxItemTypeName { get; }
    }
}
