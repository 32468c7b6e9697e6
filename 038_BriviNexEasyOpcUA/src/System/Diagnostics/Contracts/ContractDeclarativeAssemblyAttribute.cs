/*
 * Declares an empty marker attribute usable only on assemblies and applies it to this same
 * assembly.
 */
using System;
using System.Diagnostics.Contracts;
using System.Reflection;

[assembly: ContractDeclarativeAssembly()]

namespace System.Diagnostics.Contracts
{
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ContractDeclarativeAssemblyAttribute : Attribute
    {
        public ContractDeclarativeAssemblyAttribute()
        {
        }
    }
}
