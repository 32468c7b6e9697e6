using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing.KnownTesters;

namespace BriviNex.BaseLib.Testing
{
/// <summary>
/// Specifies that the type is tested by the default constructor tester; a shorthand for the <see cref="TesterAttribute"/> naming it.
/// </summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
[ComVisible(false)]
public sealed class
    TesterDefaultCtorAttribute : Attribute
{
    /// <summary>
    /// The type name of the tester.
    /// </summary>
    [NotNull]
    public string TesterTypeName => KnownTesterNames.DefaultCtorTester;
}
}
