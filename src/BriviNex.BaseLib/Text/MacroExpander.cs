using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Text;

/// <summary>
/// Performs text expansion on input text using a parameter resolver.
/// </summary>
[ComVisible(false)]
public class MacroExpander : IMacroExpander
{
    /// <summary>
    /// A default value for <see cref="InvalidMacroFormat"/>.
    /// </summary>
    public const string DefaultInvalidMacroFormat = "??<{0}>";

    /// <summary>
    /// The parameter resolver.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly IParameterResolver<object> _parameterResolver;

    /// <summary>
    /// Initializes an instance of the <see cref="MacroExpander"/> class.
    /// </summary>
    public MacroExpander([NotNull] IParameterResolver<object> parameterResolver)
    {
        Always.RequiresNotNull(parameterResolver, nameof(parameterResolver));

        _parameterResolver = parameterResolver;
    }

    //
    // Initialized to their default values in constructor (and still can be changed).
    //

    /// <summary>
    /// Character that closes a macro.
    /// </summary>
    public char CloseCharacter { get; set; } = ')';

    /// <summary>
    /// Character that opens a macro, following the prefix character.
    /// </summary>
    public char OpenCharacter { get; set; } = '(';

    /// <summary>
    /// Backing field of <see cref="InvalidMacroFormat"/>.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _invalidMacroFormat = DefaultInvalidMacroFormat;

    /// <summary>
    /// Character to prefix an expanded macro from the left.
    /// </summary>
    public char PrefixCharacter { get; set; } = '$';

    /// <summary>
    /// Format of a macro that cannot be expanded.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string InvalidMacroFormat
    {
        get { return _invalidMacroFormat; }
        set { _invalidMacroFormat = Always.PassThroughNonNull(value, nameof(value)); }
    }

    /// <summary>
    /// Implements <see cref="IMacroExpander.ExpandString"/>.
    /// </summary>
    public string ExpandString(string templateString, bool ignoreCase, out IEnumerable<string> errors)
    {
        Always.RequiresNotNull(templateString, nameof(templateString));

        var resultStringBuilder = new StringBuilder();
        var errorsList = new List<string>();

        //
        // Parse the string
        //
        int index;
        // An empty template gives an empty result and no errors.
        for (index = 0; index <= templateString.Length - 1; ++index)
        {
            // Is there a: "$(" ?
            if (index <= templateString.Length - 2)
            {
                // The open character is known to follow here, so the bracket count below is at
                // least 1.
                if (templateString.Mid(index, 2) == new string([PrefixCharacter, OpenCharacter]))
                {
                    // If we are not looking at an escaped one
                    if ((index == 0) || (templateString[index - 1] != PrefixCharacter))
                    {
                        // External loop counting the open and closing brackets
                        int openBracketCount;
                        // Repeated open characters set how many close characters end the macro.
                        // For example, "$((a)b))" gives the name "a)b".
                        for (openBracketCount = 0; index + 1 + openBracketCount < templateString.Length;
                            ++openBracketCount)
                        {
                            if (templateString[index + 1 + openBracketCount] != OpenCharacter)
                            {
                                break;
                            }
                        }

                        // Search for closing punctuation
                        var closingPunctuation = new string(CloseCharacter, openBracketCount);
                        // The search is ordinal and starts after the run of open characters. If no
                        // closing run is found, the macro text is copied unchanged, as in "$(A".
                        var closingPunctuationIndex = templateString.IndexOf(closingPunctuation, index + 1 + openBracketCount,
                            StringComparison.Ordinal);

                        // Found; substitute
                        if (closingPunctuationIndex != -1)
                        {
                            var name = templateString.Substring(index + 1 + openBracketCount,
                                closingPunctuationIndex - index - 1 - openBracketCount);
                            var expandedMacroString = ExpandMacro(name, ignoreCase, out var isError);
                            if (isError)
                            {
                                errorsList.Add(name);
                            }
                            resultStringBuilder.Append(expandedMacroString);

                            // The loop increment moves past the closing punctuation
                            index = closingPunctuationIndex + openBracketCount - 1;
                            // For "$(A)", the closing index is 3 and the count is 1, so index
                            // becomes 3. The loop increment then moves to 4, just past the ')'.
                            continue;
                        }
                    }
                }
            }

            // Ordinary character
            resultStringBuilder.Append(templateString[index]);
        }

        // Return
        errors = errorsList;
        return resultStringBuilder.ToString();
    }

    /// <summary>
    /// Forms a string that is to be inserted in place of expanded a macro.
    /// </summary>
    [NotNull]
    protected virtual string Format([CanBeNull] object obj)
    {
        // A parameter that resolves to null is inserted as an empty string, not counted as an
        // error.
        return obj?.FormatToString(CultureInfo.InvariantCulture) ?? "";
    }

    /// <summary>
    /// Expands a macro, delegating the resolving to the parameter resolver.
    /// </summary>
    /// <remarks>
    /// If the macro cannot be expanded, the string <see cref="InvalidMacroFormat"/> is returned instead.
    /// </remarks>
    [NotNull]
    private string ExpandMacro([NotNull] string name, bool ignoreCase, out bool isError)
    {
        isError = false;

        // Resolve the object
        if (!_parameterResolver.ResolveParameter(name, ignoreCase, out var obj))
        {
            isError = true;
            // InvalidMacroFormat must be a valid composite format string, with {0} receiving the
            // name. With the default format, A gives "??<A>".
            return string.Format(CultureInfo.InvariantCulture, InvalidMacroFormat, name);
        }

        // Format the object to form the inserted string
        return Format(obj);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
