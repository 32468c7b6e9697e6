// Global usings the BaseLibPresentation sources assume (as polyfills.BaseLibForms.cs does for BaseLibForms).

global using BriviNex.BaseLib.Contracts;

namespace System.Diagnostics.Contracts
{
    /// <summary>Tells code analysis that the marked parameter is validated as not null by the method.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ValidatedNotNullAttribute : Attribute
    {
    }
}
