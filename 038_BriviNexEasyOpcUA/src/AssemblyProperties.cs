/*
 * Stamps the assembly with its version, file version, COM visibility and CLS compliance, and
 * repeats the version strings as constants.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyVersion("5.50.405.1")]
[assembly: AssemblyFileVersion("5.50.405.1")]

// COM Interop
[assembly: ComVisible(false)]

// Compiler
[assembly: CLSCompliant(true)]

internal static class AssemblyProperties
{
	public const string AssemblyBranch = "2017.1";
	/// <summary>
	/// This literal is separate from the attribute above, so both must be edited together.
	/// </summary>
	public const string AssemblyVersion = "5.50.405.1";
	public const string AssemblyFileVersion = "5.50.405.1";
}
