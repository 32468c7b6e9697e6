/*
 * Keeps process-wide command-line arguments in one static field that callers may set or clear; the
 * setter accepts null or an array whose items are all non-null.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
// ReSharper disable UnusedMember.Global
namespace BriviNex.BaseLib.Runtime;

/// <content>
/// Contains the <see cref="CommandLineArgs"/> property.
/// </content>
[ComVisible(false)]
public static partial class StaticEnvironment
{
    [CanBeNull]
    [ItemNotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static string[]? _commandLineArgs;

    /// <summary>
    /// Command-line arguments.
    /// </summary>
    [CanBeNull]
    [ItemNotNull]
    public static string[]? CommandLineArgs
    {
        get => _commandLineArgs;
        set
        {
            // Contract
            Always.RequiresNullOrAllNotNull(value);

            // The caller's array reference is stored, not copied, so later edits to that array
            // show through the getter.
            _commandLineArgs = value;
        }
    }
}
