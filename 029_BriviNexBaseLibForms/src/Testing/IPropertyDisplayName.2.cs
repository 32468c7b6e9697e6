using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
    // Interface IPropertyDisplayName
    /// <summary>
    /// Provides an additional information about how to display the property in property grid.
    /// </summary>
    [ContractClass(typeof(IPropertyDisplayNameContract))]
    internal interface IPropertyDisplayName
    {
        // Name of the property that is displayed in brackets.
        [NotNull, LocalizationRequired(false)]
        string DisplayName { get; }

    }
}
