/*
 * Declares an empty sealed internal attribute that can target only assemblies.
 */
using System;

namespace System.Diagnostics.Contracts
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ContractDeclarativeAssemblyAttribute : Attribute
    {
    }
}
