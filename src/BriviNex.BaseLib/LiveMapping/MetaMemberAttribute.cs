using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// Attribute placed on the mapping member that represents a meta-member in BaseLib logic.
/// </summary>
[AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
[CLSCompliant(true)]
[ComVisible(false)]
[MeansImplicitUse]
public sealed class MetaMemberAttribute : Attribute
{
    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    public MetaMemberAttribute([NotNull] string name)
    {
        // Contract
        Always.Requires(!string.IsNullOrEmpty(name),
            Resource1.MetaMemberAttribute_MetaMemberAttribute_The_meta_member_name_must_not_be_null_or_an_empty_string_);

        // Initialize data members
        Name = name;
    }

    /// <summary>
    /// The name of the meta-member.
    /// </summary>
    [NotNull]
    public string Name {get;}
}
