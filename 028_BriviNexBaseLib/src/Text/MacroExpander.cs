using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Text
{

/// <summary>
/// Expands strings with macros: constant strings replacing $(macro) patterns.
/// </summary>
[ComVisible(false)]
[Instances("BriviNex.BaseLibFactory.Text.MacroExpanderInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class MacroExpander
{
    /// <summary>
    /// Dictionary of macros.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
    [NotNull]
    public ReadOnlyDictionary<string, string> MacroDictionary
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ReadOnlyDictionary<string, string>>();

            // Builds a fresh read-only copy on every read, so callers never see or change the live
            // dictionary. Entries with a null key or value are dropped, although DefineMacro
            // already refuses nulls.
            return new ReadOnlyDictionary<string, string>(_macroDictionary.Where(pair => pair.Key != null && pair.Value != null).ToDictionary(p => p.Key, p => p.Value));
        }
    }

    /// <summary>
    /// Defines the specified macro.
    /// </summary>
    /// <param name="name">Name of the macro.</param>
    /// <param name="value">Value of the macro.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void DefineMacro
    (
        [NotNull] string name,
        [NotNull] string value
    )
    {
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.RequiresNotNull(value, "value");

        // Redefining an existing name overwrites its value instead of throwing, so the last
        // definition wins.
        _macroDictionary[name] = value;
    }

    /// <summary>
    /// Expands the string <paramref name="template"/> replacing its macros with their defined values.
    /// </summary>
    /// <param name="template">Input string.</param>
    /// <returns>Result of the replacement process.</returns>
    [NotNull]
    public string ExpandString
    (
        [NotNull]
        string template
    )
    {
        ContractUtils.RequiresNotNull(template, "template");
        ContractUtils.EnsuresNotNullResult<string>();

        // Each macro found in the template is replaced through ExpandMacro(string), so an
        // undefined name yields error text and does not throw.
        return Utilities.FilterString(template, ExpandMacro);
    }

    /// <summary>
    /// Returns a <see cref="string"/> that represents the current <see cref="MacroExpander"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="string"/> that represents the current <see cref="MacroExpander"/>.
    /// </returns>
    public override string ToString()
    {
        ContractUtils.EnsuresNotNullResult<string>();

        // Reports only the count of stored macros, which takes in every name passed to
        // DefineMacro.
        return StringUtilities.FormatInvariant(
            "{0} ({1} macros defined)",
            base.ToString(),
            _macroDictionary.Count
        );
    }

    /// <summary>
    /// Expands the specified macro.
    /// </summary>
    /// <param name="name">Name of the macro.</param>
    /// <returns>Value of the macro.</returns>
    /// <remarks>
    /// In the base class, this method eventually calls <see cref="ExpandMacro(string,out bool)"/>,
    /// the single most low-level method to expand one macro.
    /// </remarks>
    [NotNull]
    protected string ExpandMacro
    (
        [NotNull] string name
    )
    {
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.EnsuresNotNullResult<string>();

        bool isError;
        // The error flag is dropped here; callers that must tell a missing macro from a real value
        // need the overload with the out parameter.
        return ExpandMacro(name, out isError);
    }

    /// <summary>
    /// Expands the specified macro.
    /// </summary>
    /// <param name="name">Name of the macro.</param>
    /// <param name="isError">If true,  macro not found.</param>
    /// <returns>Value of the macro.</returns>
    /// <remarks>
    /// In the base implementation, this method attempts to find the macro using <see cref="LookupMacro"/>,
    /// and returns an error text when it is not found.
    /// </remarks>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    protected string ExpandMacro
    (
        [NotNull] string name,
        out bool isError
    )
    {
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.EnsuresNotNullResult<string>();

        // A hit returns the stored value as it is, with no recursive expansion of any macros
        // inside it.
        if (LookupMacro(name, out var result))
        {
            isError = false;
            return result;
        }

        // Default error
        result = "??? " + name + " ???";
        // A missing macro yields visible marker text rather than an exception, so one bad name
        // does not stop the whole expansion. For name "X" the result is "??? X ???".
        isError = true;
        return result;
    }

    /// <summary>
    /// Looks up the value of the macro.
    /// </summary>
    /// <param name="name">Name of the macro.</param>
    /// <param name="value">Value of the macro.</param>
    /// <returns>True if macro found, false otherwise.</returns>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters")]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    protected bool LookupMacro
    (
        [NotNull] string name,
        [CanBeNull] out string value
    )
    {
        ContractUtils.RequiresNotNull(name, "name");

        // Lookup uses the default string comparer, so macro names are case-sensitive.
        return _macroDictionary.TryGetValue(name, out value);
    }


    /// <summary>
    /// Dictionary of macros
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Dictionary<string, string> _macroDictionary = new Dictionary<string, string>();

}

}
