using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// Attribute used by the Mapping subsystem to tag mapped properties, fields, methods etc. with mapping tags.
/// </summary>
[AttributeUsage(
    AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event,
    AllowMultiple = true)]
[CLSCompliant(true)]
[ComVisible(false)]
[MeansImplicitUse]
public sealed class MappingTagAttribute : Attribute
{
    /// <summary>
    /// Constructor that initializes all values.
    /// </summary>
    public MappingTagAttribute([NotNull] string tag)
    {
        // Contract
        Always.Requires(!string.IsNullOrEmpty(tag), Resource1.MappingTagAttribute_MappingTagAttribute_The_mapping_tag_must_not_be_null_or_an_empty_string_);

        // Initialize data members
        Tag = tag;
    }

    /// <summary>
    /// The mapping tag.
    /// </summary>
    [NotNull]
    public string Tag {get;}

    /// <summary>
    /// A unique value for this attribute that can be used as a key in lookups ("nominal constant").
    /// </summary>
    public override object TypeId
    {
        get
        {
            // AllowMultiple is true, so each tag needs its own TypeId or attribute collections
            // keyed by TypeId would keep only one tag per member. The NUL keeps the type name and
            // the tag apart. Tag "Speed" gives
            // "BriviNex.BaseLib.LiveMapping.MappingTagAttribute\0Speed", and equal tags share a
            // key.
            return GetType().FullName + "\0" + Tag;
        }
    }
}
