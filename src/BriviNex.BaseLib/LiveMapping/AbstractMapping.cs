using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Linking;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveMapping;

/// <summary>
/// Represents an abstract mapping.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Designable]
[DisplayName("Abstract Mapping")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1" +
    ", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public abstract class AbstractMapping : Object2
{
    private AbstractMappingSource _mappingSource;
    private AbstractLinkingTarget _linkingTarget;
    private readonly AbstractMapping _parent;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull, NotNull]
    private List<string> _mappingTags;

    /// <summary>
    /// Constructs an <c>AbstractMapping</c> with specified parent.
    /// </summary>
    protected AbstractMapping([CanBeNull] AbstractMapping parent)
        : this(parent, null)
    {
    }

    /// <summary>
    /// Constructs an <c>AbstractMapping</c> with specified parent and linking target.
    /// </summary>
    protected AbstractMapping([CanBeNull] AbstractMapping parent, [CanBeNull] AbstractLinkingTarget linkingTarget)
        : base()
    {
        // The parent is fixed at construction; Parent has no setter, so a mapping cannot be moved
        // under another parent later.
        _parent = parent;

        LinkingTarget = linkingTarget;

        // Assigned through the property so the non-null and no-null-item check runs; every new
        // mapping starts with an empty, non-null tag list.
        MappingTags = new List<string>();
    }

    /// <summary>
    /// Gets or sets the mapping source.
    /// </summary>
    [DefaultValue(null)]
    [Description("Contains a mapping source of this mapping.")]
    [DisplayName("Mapping Source")]
    [CanBeNull]
    public AbstractMappingSource MappingSource
    {
        [Pure] get { return _mappingSource; }
        set { _mappingSource = value; }
    }

    /// <summary>
    /// Gets or sets the mapping tags.
    /// </summary>
    /// <value>
    /// Always a valid (non-null) value.
    /// </value>
    [Description("Contains mapping tags attached to this mapping.")]
    [DisplayName("Mapping Tags")]
    [ItemNotNull, NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public List<string> MappingTags
    {
        [Pure] get { return _mappingTags; }
        set
        {
            // Rejects a null list and any null item, so HasMappingTag and
            // ShouldSerializeMappingTags can rely on a valid list.
            Always.RequiresAllNotNull(value, nameof(value));
            _mappingTags = value;
        }
    }

    /// <summary>
    /// Gets or sets the linking target.
    /// </summary>
    [DefaultValue(null)]
    [Description("Contains a linking target of this mapping.")]
    [DisplayName("Linking Target")]
    [CanBeNull]
    public AbstractLinkingTarget LinkingTarget
    {
        [Pure] get { return _linkingTarget; }
        set { _linkingTarget = value; }
    }

    /// <summary>
    /// Gets the parent.
    /// </summary>
    [DefaultValue(null)]
    [Description("A parent mapping.")]
    [DisplayName("Parent")]
    [CanBeNull]
    public AbstractMapping Parent
    {
        [Pure] get { return _parent; }
    }

    /// <summary>
    /// Gets the target value.
    /// </summary>
    /// <param name="dataType">The type of the data.</param>
    /// <returns>
    /// The target value.
    /// </returns>
    [CanBeNull]
    public object GetTargetValue([NotNull] Type dataType)
    {
        Always.RequiresNotNull(dataType, nameof(dataType));
        // Reading requires a linking target; a mapping built without one fails here rather than
        // with a null reference.
        Always.RequiresStateNotNull(LinkingTarget, Resource1.AbstractMapping_GetTargetValue_NullLinkingTarget);
        return LinkingTarget.GetValue(dataType);
    }

    /// <summary>
    /// Determines whether the mapping contains the specified mapping tag.
    /// </summary>
    /// <param name="tag">The tag.</param>
    /// <returns>
    /// True if the mapping contains the specified mapping tag.
    /// </returns>
    public bool HasMappingTag([NotNull] string tag)
    {
        // Null and empty tags are rejected up front, since the list never holds null and an empty
        // tag would never match meaningfully.
        Always.Requires(!string.IsNullOrEmpty(tag), Resource1.AbstractMapping_HasMappingTag_The_mapping_tag_must_not_be_null_or_an_empty_string_);
        
        // Matching is ordinal and case-sensitive, as List.Contains uses the default string
        // equality; "Temp" does not match "temp".
        return MappingTags.Contains(tag);
    }

    /// <summary>
    /// Sets the target value.
    /// </summary>
    /// <param name="dataType">The type of the data.</param>
    /// <param name="value">The value.</param>
    public void SetTargetValue([NotNull] Type dataType, [CanBeNull] object value)
    {
        Always.RequiresNotNull(dataType, nameof(dataType));
        // Writing has the same precondition as reading: a linking target must be set first.
        Always.RequiresStateNotNull(LinkingTarget, Resource1.AbstractMapping_SetTargetValue_NullLinkingTarget);
        LinkingTarget.SetValue(dataType, value);
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    public override string ToString()
    {
        // Invariant culture keeps the text stable across locales; reads as target, then the source
        // it is fed from, e.g. "Motor.Speed <- Source1".
        return string.Format(CultureInfo.InvariantCulture, "{0} <- {1}", LinkingTarget, MappingSource);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Clears the existing list in place rather than replacing it, so any other holder of this list
    /// sees it emptied too.
    /// </summary>
    private void ResetMappingTags()
    {
        MappingTags.Clear();
    }

    private bool ShouldSerializeMappingTags()
    {
        // Tags are persisted only when at least one exists; an empty list is treated as the
        // default.
        return MappingTags.Count > 0;
    }
}
