using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


namespace BriviNex.BaseLib.Text.Extensions;

/// <summary>
/// <see cref="IMacroExpander"/> extension property methods.
/// </summary>
[ComVisible(false)]
public static class IMacroExpanderExtension
{
    /// <summary>
    /// Expands each macro element in a template into text content.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is a convenience overload that ignores case.
    /// </para></remarks>
    /// <param name="macroExpander">The macro expander object.</param>
    /// <param name="template">Template string. Must not be <c>null</c>.</param>
    /// <returns>Text (after processing all macro elements).</returns>
    [NotNull]
    public static string ExpandString([NotNull] this IMacroExpander macroExpander, [NotNull] string template)
    {
        Always.RequiresNotNull(macroExpander);
        Always.RequiresNotNull(template);

        // The two-argument form always ignores case and drops any errors.
        return ExpandString(macroExpander, template, true);
    }

    //--- "Fail out" variants

    /// <summary>
    /// Expands each macro element in a template into text content.
    /// Returns the errors encountered.
    /// </summary>
    /// <param name="macroExpander">The macro expander object.</param>
    /// <param name="template">Template string. Must not be <c>null</c>.</param>
    /// <param name="errors"><para>
    /// <c>null</c> if there was no error, or a list of error messages.
    /// </para></param>
    /// <returns>Text (after processing all macro elements).</returns>
    [NotNull]
    public static string ExpandString([NotNull] this IMacroExpander macroExpander, [NotNull] string template, [NotNull] out IEnumerable<string> errors)
    {
        Always.RequiresNotNull(macroExpander);
        Always.RequiresNotNull(template);

        // Errors are passed to the caller and case is always ignored here.
        return macroExpander.ExpandString(template, true, out errors);
    }

    //--- Additional overloads

    /// <summary>
    /// Expands each macro element in a template into text content.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is a convenience overload.
    /// </para></remarks>
    /// <param name="macroExpander">The macro expander object.</param>
    /// <param name="template">Template string. Must not be <c>null</c>.</param>
    /// <param name="ignoreCase"><c>false</c> to respect case sensitivity, <c>true</c> to ignore case.</param>
    /// <returns>Text (after processing all macro elements).</returns>
    [NotNull]
    public static string ExpandString([NotNull] this IMacroExpander macroExpander, [NotNull] string template, bool ignoreCase)
    {
        Always.RequiresNotNull(macroExpander);
        Always.RequiresNotNull(template);

        // Errors that occur are thrown away; use an overload with an errors or errorCount output
        // to see them.
        return macroExpander.ExpandString(template, ignoreCase, out IEnumerable<string> _);
    }

    /// <summary>
    /// Expands each macro element in a template into text content.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is a convenience overload.
    /// </para></remarks>
    /// <param name="macroExpander">The macro expander object.</param>
    /// <param name="template">Template string. Must not be <c>null</c>.</param>
    /// <param name="ignoreCase"><c>false</c> to respect case sensitivity, <c>true</c> to ignore case.</param>
    /// <param name="errorCount">Error count parameter where the number of errors that occurred is returned.</param>
    /// <returns>Text (after processing all macro elements).</returns>
    [NotNull]
    public static string ExpandString([NotNull] this IMacroExpander macroExpander, [NotNull] string template, bool ignoreCase, out int errorCount)
    {
        Always.RequiresNotNull(macroExpander);
        Always.RequiresNotNull(template);

        IEnumerable<string> errors;
        string expandedText = macroExpander.ExpandString(template, ignoreCase, out errors);
        // Count enumerates the sequence of errors once to get the number.
        errorCount = errors.Count();
        return expandedText;
    }
}
