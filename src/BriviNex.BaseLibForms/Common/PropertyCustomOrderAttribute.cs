/*
 * Attribute for properties that carries a numeric order and an optional string key.
 */
using System;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{

#region PropertyCustomOrderAttribute

/// <summary>
/// Sets custom order of a component property. This attribute is only for internal use.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
internal sealed class PropertyCustomOrderAttribute : Attribute
{
    public PropertyCustomOrderAttribute(int order)
    {
        this.Order = order;
        this.Key = null;
    }

    public PropertyCustomOrderAttribute([LocalizationRequired(false)][CanBeNull] string key)
    {
        // Without an explicit order, Int32.MaxValue is used, so in an ascending sort key-only
        // properties come after all numbered ones.
        this.Order = Int32.MaxValue;
        this.Key = key;
    }

    public PropertyCustomOrderAttribute(int order, [LocalizationRequired(false)][CanBeNull] string key)
    {
        this.Order = order;
        this.Key = key;
    }

    public int Order
    {
        get;
        private set;
    }

    [LocalizationRequired(false)]
    [CanBeNull]
    public string Key
    {
        get;
        private set;
    }
}

#endregion

}
