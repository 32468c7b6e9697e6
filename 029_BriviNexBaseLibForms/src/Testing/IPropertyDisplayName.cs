using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Testing
{
    /// <summary>
    /// Declares method for the <see cref="DynamicPropertyDescriptor"/>'s property <see cref="DynamicPropertyDescriptor.DisplayName"/>.
    /// </summary>
    [ContractClass(typeof(IPropertyDisplayNameContract))]
    internal interface IPropertyDisplayName
    {
        /// <summary>
        /// Gets the name that can be displayed in a user interface.
        /// </summary>
        /// <value><para>
        /// A <see cref="string"/> value; the name of the property that can be displayed in a user interface.
        /// </para></value>
        [NotNull]
        string DisplayName { get; }
    }
}
