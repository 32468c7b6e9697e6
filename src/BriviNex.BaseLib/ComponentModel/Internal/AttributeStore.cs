using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Represents an attribute store that can hold attributes for individual instances and types.
/// </summary>
/// <remarks>
/// <para>
/// The attribute store can then be used to dynamically retrieve attribute information for
/// instances and types, based on stored attributes and custom logic.
/// </para><para>
/// Where the store does not contain any entries for a type or an instance, normal attribute retrieval
/// logic should be applied.
/// </para>
/// </remarks>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class AttributeStore
{

    #region Private Type Declarations
          
    private class TargetedAttributes
    {
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Either there are no attributes, or exactly one of the target and the target type is set
            // ReSharper disable once HeuristicUnreachableCode
            System.Diagnostics.Debug.Assert((Attributes.Length == 0) || ((Attributes.Length > 0) && (Target != null) && (TargetType == null)) ||
                                            ((Attributes.Length > 0) && (TargetType != null) && (Target == null)));
        }

        public TargetedAttributes(bool alsoDerived, [NotNull] Type targetType, [CanBeNull] string memberName,
            [NotNull] [ItemNotNull] Attribute[] attributes)
        {
            TargetType = targetType;
            AlsoDerived = alsoDerived;
            MemberName = memberName;
            Attributes = attributes;
        }

        public TargetedAttributes([NotNull] object target, bool alsoEqual, [CanBeNull] string memberName,
            [NotNull] [ItemNotNull] Attribute[] attributes)
        {
            Target = target;
            AlsoEqual = alsoEqual;
            MemberName = memberName;
            Attributes = attributes;
        }

        [CanBeNull]
        public Type TargetType { get; }

        public bool AlsoDerived { get; }

        [CanBeNull]
        public object Target { get; }

        public bool AlsoEqual { get; }

        [CanBeNull]
        public string MemberName { get; }

        [NotNull]
        [ItemNotNull]
        public Attribute[] Attributes { get; }
    }


    #endregion


    [UsedImplicitly]
    private void ObjectInvariant()
    {
        System.Diagnostics.Debug.Assert(_attributeStore is not null);
    }

    /// <summary>
    /// Add attributes for an instance.
    /// </summary>
    /// <param name="instance">Instance for which the attributes should be applied.</param>
    /// <param name="alsoEqual">Whether other, equal objects also apply.</param>
    /// <param name="attributes">Attributes to apply.</param>
    public void AddAttributesForInstance([NotNull] object instance, bool alsoEqual,
        [NotNull] [ItemNotNull] params Attribute[] attributes)
    {
        Always.RequiresNotNull(instance, nameof(instance));
        Always.RequiresAllNotNull(attributes, nameof(attributes));

        AddAttributesForInstance(instance, alsoEqual, null, attributes);
    }

    /// <summary>
    /// Add attributes for an instance and a member (property, field, or event) name.
    /// </summary>
    /// <param name="instance">Instance for which the attributes should be applied.</param>
    /// <param name="alsoEqual">Whether other, equal objects also apply.</param>
    /// <param name="memberName">Member (property, field, or event) name for which the attributes should be applied.</param>
    /// <param name="attributes">Attributes to apply.</param>
    public void AddAttributesForInstance([NotNull] object instance, bool alsoEqual, [CanBeNull] string memberName,
        [NotNull] [ItemNotNull] params Attribute[] attributes)
    {
        Always.RequiresNotNull(instance, nameof(instance));
        Always.RequiresAllNotNull(attributes, nameof(attributes));

        Version = Guid.NewGuid();
        _attributeStore.Add(new TargetedAttributes(instance, alsoEqual, memberName, attributes));
    }

    /// <summary>
    /// Add attributes for a type.
    /// </summary>
    /// <param name="type">Type for which the attributes should be applied.</param>
    /// <param name="alsoDerived">Whether types derived from the specified type also apply.</param>
    /// <param name="attributes">Attributes to apply.</param>
    public void AddAttributesForType([NotNull] Type type, bool alsoDerived,
        [NotNull] [ItemNotNull] params Attribute[] attributes)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresAllNotNull(attributes, nameof(attributes));

        AddAttributesForType(type, alsoDerived, null, attributes);
    }

    /// <summary>
    /// Add attributes for a type and a member (property, field, or event) name.
    /// </summary>
    /// <param name="type">Type for which the attributes should be applied.</param>
    /// <param name="alsoDerived">Whether types derived from the specified type also apply.</param>
    /// <param name="memberName">Member (property, field, or event) name for which the attributes should be applied.</param>
    /// <param name="attributes">Attributes to apply.</param>
    public void AddAttributesForType([NotNull] Type type, bool alsoDerived, [CanBeNull] string memberName,
        [NotNull] [ItemNotNull] params Attribute[] attributes)
    {
        Always.RequiresNotNull(type, nameof(type));
        Always.RequiresAllNotNull(attributes, nameof(attributes));

        Version = Guid.NewGuid();
        _attributeStore.Add(new TargetedAttributes(alsoDerived, type, memberName, attributes));
    }

    [NotNull]
    [ItemNotNull]
    public Attribute[] GetAttributesFor([CanBeNull] object target, [CanBeNull] Type targetType,
        [CanBeNull] object value, [CanBeNull] Type valueType, [CanBeNull] string memberName,
        [NotNull] [ItemNotNull] Attribute[] originalAttributes)
    {
        Always.RequiresAllNotNull(originalAttributes, nameof(originalAttributes));

        // The map is keyed by Attribute.TypeId, so for single-use attribute types the first entry
        // merged wins; later merges of the same TypeId are skipped.
        var map = new Dictionary<object, Attribute>();
        // Scan the list backwards, applying only non-conflicting attributes
        for (var i = _attributeStore.Count - 1; i >= 0; --i)
        {
            var targetedAttributes = _attributeStore[i];
            var matched = false;
            // Entries without a member name apply to the value itself; entries with one apply to a
            // member of the target, matched by exact, case-sensitive name.
            if (targetedAttributes.MemberName == null)
            {
                // A non-null value is matched by instance before its runtime type; valueType is
                // only used when no value is given.
                if (value != null)
                {
                    matched = ForValue(value, targetedAttributes.Target, targetedAttributes.AlsoEqual)
                              || ForType(value.GetType(), targetedAttributes.TargetType, targetedAttributes.AlsoDerived);
                }
                else if (valueType != null)
                {
                    matched = ForType(valueType, targetedAttributes.TargetType, targetedAttributes.AlsoDerived);
                }
            }
            else if (string.Equals(memberName, targetedAttributes.MemberName))
            {
                // As above, the target instance takes precedence over targetType when both are
                // supplied.
                if (target != null)
                {
                    matched = ForValue(target, targetedAttributes.Target, targetedAttributes.AlsoEqual)
                              || ForType(target.GetType(), targetedAttributes.TargetType, targetedAttributes.AlsoDerived);
                }
                else if (targetType != null)
                {
                    matched = ForType(targetType, targetedAttributes.TargetType, targetedAttributes.AlsoDerived);
                }
            }

            if (matched)
            {
                MergeAttributes(map, targetedAttributes.Attributes);
            }
        }

        // Merge attributes that were not replaced by stored attributes.
        MergeAttributes(map, originalAttributes);

        // Dictionary enumeration order is not guaranteed, so callers should not rely on the order
        // of the returned array.
        return map.Values.ToArray();
    }

    /// <summary>
    /// Version of the attribute store.
    /// </summary>
    public Guid Version { get; private set; } = Guid.Empty;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
    [NotNull]
    [ItemNotNull]
    private readonly List<TargetedAttributes> _attributeStore = new List<TargetedAttributes>();

    /// <summary>
    /// Returns the first exact type match; only if none exists does it fall back to the first
    /// attribute assignable to attributeType. Null when neither is found.
    /// </summary>
    [CanBeNull]
    public static Attribute FindAttribute([NotNull] [ItemNotNull] Attribute[] attributes, [NotNull] Type attributeType)
    {
        Always.RequiresAllNotNull(attributes, nameof(attributes));
        Always.RequiresNotNull(attributeType, nameof(attributeType));

        var count = attributes.Length;
        for (var i = 0; i < count; ++i)
        {
            var attribute = attributes[i];
            if (attribute.GetType() == attributeType)
                return attribute;
        }

        for (var i = 0; i < count; ++i)
        {
            var attribute = attributes[i];
            var attributeRealType = attribute.GetType();
            if (attributeType.IsAssignableFrom(attributeRealType))
                return attribute;
        }

        return null;
    }

    /// <summary>
    /// Earlier arrays take precedence: a single-use attribute in attributes1 hides one of the same
    /// TypeId in attributes2 or attributes3. Null arrays are skipped.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    public static Attribute[] MergeAttributes([CanBeNull] [ItemNotNull] Attribute[] attributes1,
        [CanBeNull] [ItemNotNull] Attribute[] attributes2, [CanBeNull] [ItemNotNull] Attribute[] attributes3)
    {
        Always.RequiresNullOrAllNotNull(attributes1, nameof(attributes1));
        Always.RequiresNullOrAllNotNull(attributes2, nameof(attributes2));
        Always.RequiresNullOrAllNotNull(attributes3, nameof(attributes3));

        var map = new Dictionary<object, Attribute>();
        if (attributes1 != null)
            MergeAttributes(map, attributes1);
        if (attributes2 != null)
            MergeAttributes(map, attributes2);
        if (attributes3 != null)
            MergeAttributes(map, attributes3);
        return map.Values.ToArray();
    }

    private static bool ForType([NotNull] Type targetType, [CanBeNull] Type maskType, bool alsoDerived)
    {
        if (maskType is null)
        {
            return false;
        }
        // An exact type match applies regardless of alsoDerived; derived types match only when
        // alsoDerived is set.
        if (targetType == maskType)
        {
            return true;
        }
        return alsoDerived && maskType.IsAssignableFrom(targetType);
    }

    private static bool ForValue([NotNull] object target, [CanBeNull] object mask, bool alsoEqual)
    {
        if (mask is null)
        {
            return false;
        }
        // Reference identity always matches; value equality via mask.Equals is consulted only when
        // alsoEqual is set.
        if (target == mask)
        {
            return true;
        }
        return alsoEqual && mask.Equals(target);
    }

    private static void MergeAttributes(
        [NotNull] [ElementsNotNull] Dictionary<object, Attribute> attributes, [NotNull] [ItemNotNull] Attribute[] attributesToMerge)
    {
        foreach (var attribute in attributesToMerge)
        {
            // Single-use and multi-use attributes are merged alike: an instance whose TypeId is
            // already present is hidden by the earlier one, so multi-use instances with distinct
            // TypeIds are all kept.
            if (!attributes.ContainsKey(attribute.TypeId))
                attributes.Add(attribute.TypeId, attribute);
        }
    }

}

}
