using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Macro expander.
/// </summary>
[ComVisible(false)]
public interface IMacroExpander
{
    #region Methods

    /// <summary>
    /// Expands a template string containing macros into an expanded string.
    /// </summary>
    [NotNull]
    string ExpandString([NotNull] string templateString, bool ignoreCase, [NotNull] out IEnumerable<string> errors);

    #endregion
}
