using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Utilities;

/// <summary>
/// Provides utility methods for PropertyDescriptor.
/// </summary>
[ComVisible(false)]
public static class PropertyDescriptorUtilities
{
    /// <summary>
    /// Returns a <see cref="PropertyDescriptorCollection"/> containing static properties of a type,
    /// filtered by specified attributes.
    /// Attributes can be specified for each one of the properties in the returning collection.
    /// </summary>
    /// <param name="type">
    /// <see cref="Type"/> of properties; may be null.
    /// </param>
    /// <param name="attributes">
    /// Attributes to filter the properties; may be null.
    /// This parameter is used only to filter properties, but it is not automatically assigned to the properties.
    /// </param>
    /// <param name="setReadOnly">
    /// Indicates whether to create write-enabled properties; if false, then the resulting properties are read-only.
    /// </param>
    /// <param name="skipConstant">
    /// Indicates whether to skip `static const` members.
    /// While from a language standpoint they could be returned, from .NET Framework perspective, they are seen as `static readonly`.
    /// They are probably not interesting in most cases then.
    /// </param>
    /// <returns>
    /// <see cref="PropertyDescriptorCollection"/>; never null.
    /// (When <paramref name="type"/> is null, an empty collection is returned.)
    /// </returns>
    /// <remarks>
    /// <para>
    /// This  method inspects public static properties and fields of the type.
    /// </para>
    /// </remarks>
    /// <seealso cref="GetMembers"/>
    [ItemNotNull]
    [NotNull]
    public static PropertyDescriptorCollection GetStaticPropertiesAndFields
        ([CanBeNull] Type? type, [CanBeNull, ItemNotNull] Attribute[]? attributes, bool setReadOnly, bool skipConstant)
    {
        // A null array is allowed and means no filtering, but a non-null array must not contain
        // null entries.
        Always.RequiresNullOrAllNotNull(attributes);

        // done
        return GetPropertiesAndFields(type, attributes, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy, setReadOnly, skipConstant);
    }

    /// <summary>
    /// Returns a <see cref="PropertyDescriptorCollection"/> containing instance properties of a type,
    /// filtered by specified attributes.
    /// Attributes can be specified for each one of the properties in the returning collection.
    /// </summary>
    /// <param name="type">
    /// <see cref="Type"/> of properties; may be null.
    /// </param>
    /// <param name="attributes">
    /// Attributes to filter the properties; may be null.
    /// This parameter is used only to filter properties, but it is not automatically assigned to the properties.
    /// </param>
    /// <param name="setReadOnly">
    /// Indicates whether to create write-enabled properties; if false, then the resulting properties are read-only.
    /// </param>
    /// <returns>
    /// <see cref="PropertyDescriptorCollection"/>; never null.
    /// (When <paramref name="type"/> is null, an empty collection is returned.)
    /// </returns>
    /// <remarks>
    /// <para>
    /// This  method inspects public instance properties and fields of the type.
    /// </para>
    /// </remarks>
    /// <seealso cref="GetMembers"/>
    [ItemNotNull]
    [NotNull]
    public static PropertyDescriptorCollection GetInstancePropertiesAndFields
        ([CanBeNull] Type? type, [CanBeNull, ItemNotNull] Attribute[]? attributes, bool setReadOnly)
    {
        // Same rule as above: null is accepted, null items are not. Constants are never skipped
        // here because instance members cannot be const.
        Always.RequiresNullOrAllNotNull(attributes);

        // done
        return GetPropertiesAndFields(type, attributes, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy, setReadOnly, false);
    }

    /// <summary>
    /// Returns a <see cref="PropertyDescriptorCollection"/> containing instance members of a type,
    /// filtered by specified attributes.
    /// Attributes can be specified for each one of the members in the returning collection.
    /// So far, only properties and fields are supported.
    /// </summary>
    /// <param name="type">
    /// <see cref="Type"/> of properties; may be null.
    /// </param>
    /// <param name="attributes">
    /// Attributes to filter the properties; may be null.
    /// This parameter is used only to filter properties, but it is not automatically assigned to the properties.
    /// </param>
    /// <param name="setReadOnly">
    /// Indicates whether to create write-enabled properties; if false, then the resulting properties are read-only.
    /// </param>
    /// <param name="allowedMembers">
    /// Determines which members are to be returned, as one flag or a combination of several flags.
    /// </param>
    /// <returns>
    /// <see cref="PropertyDescriptorCollection"/>; never null.
    /// (When <paramref name="type"/> is null, an empty collection is returned.)
    /// </returns>
    /// <remarks>
    /// <para>
    /// This  method inspects public instance properties and fields of the type.
    /// </para>
    /// </remarks>
    [ItemNotNull]
    [NotNull]
    public static PropertyDescriptorCollection GetInstanceMembers
        ([CanBeNull] Type? type, [CanBeNull, ItemNotNull] Attribute[]? attributes, bool setReadOnly,
        MemberTypes allowedMembers)
    {
        // Passes the caller's member types as given, so a combination other than Property or Field
        // yields no descriptors for those members.
        Always.RequiresNullOrAllNotNull(attributes);

        // done
        return GetMembers(type, attributes, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy, setReadOnly, allowedMembers, false);
    }

    /// <summary>
    /// Returns a <see cref="PropertyDescriptorCollection"/> containing properties and fields of a type
    /// obtained using specified binding flags, filtered by specified attributes.
    /// Attributes can be specified for each one of the properties in the returning collection.
    /// </summary>
    /// <param name="type">
    /// <see cref="Type"/> of properties; may be null.
    /// </param>
    /// <param name="attributes">
    /// Attributes to filter the properties; may be null.
    /// This parameter is used only to filter properties, but it is not automatically assigned to the properties.
    /// </param>
    /// <param name="bindingFlags">
    /// Binding flags indicating which members are to be queried.
    /// </param>
    /// <param name="setReadOnly">
    /// Indicates whether to create write-enabled properties; if false, then the resulting properties are read-only.
    /// </param>
    /// <param name="skipConstant">
    /// Indicates whether to skip `static const` members.
    /// While from a language standpoint they could be returned, from .NET Framework perspective, they are seen as `static readonly`.
    /// They are probably not interesting in most cases then.
    /// </param>
    /// <returns>
    /// <see cref="PropertyDescriptorCollection"/>; never null.
    /// (When <paramref name="type"/> is null, an empty collection is returned.)
    /// </returns>
    /// <remarks>
    /// <para>
    /// This  method inspects properties and fields specified by the binding flags,
    /// by calling <see cref="GetMembers"/> with these parameters.
    /// </para>
    /// </remarks>
    [ItemNotNull]
    [NotNull]
    public static PropertyDescriptorCollection GetPropertiesAndFields
        ([CanBeNull] Type? type, [CanBeNull, ItemNotNull] Attribute[]? attributes, BindingFlags bindingFlags,
        bool setReadOnly, bool skipConstant)
    {
        // This fixes the member types to properties and fields, the only kinds GetMembers turns
        // into descriptors.
        Always.RequiresNullOrAllNotNull(attributes);

        return GetMembers(type, attributes, bindingFlags, setReadOnly, MemberTypes.Property | MemberTypes.Field, skipConstant);
    }

    /// <summary>
    /// Returns a <see cref="PropertyDescriptorCollection"/> containing members of a type
    /// obtained using specified binding flags, filtered by specified attributes.
    /// Attributes can be specified for each one of the members in the returning collection.
    /// So far, only properties and fields are supported.
    /// </summary>
    /// <param name="type">
    /// <see cref="Type"/> of properties; may be null.
    /// </param>
    /// <param name="attributes">
    /// Attributes to filter the properties; may be null.
    /// This parameter is used only to filter properties, but it is not automatically assigned to the properties.
    /// </param>
    /// <param name="bindingFlags">
    /// Binding flags indicating which members are to be queried.
    /// </param>
    /// <param name="setReadOnly">
    /// Indicates whether to create write-enabled properties; if false, then the resulting properties are read-only.
    /// </param>
    /// <param name="allowedMemberTypes">
    /// Determines which member types are to be returned, as one flag or a combination of several flags.
    /// </param>
    /// <param name="skipConstant">
    /// Indicates whether to skip `static const` members.
    /// While from a language standpoint they could be returned, from .NET Framework perspective, they are seen as `static readonly`.
    /// They are probably not interesting in most cases then.
    /// </param>
    /// <returns>
    /// <see cref="PropertyDescriptorCollection"/>; never null.
    /// (When <paramref name="type"/> is null, an empty collection is returned.)
    /// </returns>
    [ItemNotNull]
    [NotNull]
    public static PropertyDescriptorCollection GetMembers
        ([CanBeNull] Type? type, [CanBeNull, ItemNotNull] Attribute[]? attributes, BindingFlags bindingFlags,
        bool setReadOnly, MemberTypes allowedMemberTypes, bool skipConstant)
    {
        // Verify parameter
        Always.RequiresNullOrAllNotNull(attributes);

        // Create result collection variable
        var result = new PropertyDescriptorCollection(Array.Empty<PropertyDescriptor>());

        // Check if we have type
        if (type is not null)
        {
            // Get published properties from the type
            var members = type.GetMembers(bindingFlags);
            // Collected first, then converted, so the member-type filter and the descriptor
            // creation stay separate steps.
            var memberList = new List<MemberInfo>();
            foreach (var memberInfo in members)
            {
                // A bitwise test, so allowedMemberTypes may combine flags; a value of zero lets
                // nothing through and the result stays empty.
                if ((memberInfo.MemberType & allowedMemberTypes) != 0)
                {
                    // Members keep the order returned by reflection, which the runtime does not
                    // guarantee to be stable.
                    memberList.Add(memberInfo);
                }
            }

            // Iterate over the properties
            foreach (var memberInfo in memberList)
            {
                // Constants are dropped only when skipConstant is true; otherwise they come
                // through as ordinary fields.
                if ((!skipConstant || !memberInfo.GetIsConstant())
                    && (attributes is null || attributes.Length == 0
                        || new AttributeCollection(Attribute.GetCustomAttributes(memberInfo, true)).Contains(attributes)))
                {
                    // Every descriptor gets NotifyParentPropertyAttribute(true), so a change to a
                    // member is reported to the owning property in a property grid. The attributes
                    // parameter is not applied to the descriptors.
                    if (memberInfo is PropertyInfo propertyInfo)
                    {
                        // Create property descriptor and add it to the result collection
                        result.Add(new PropertyInfoDescriptor(propertyInfo,
                            new Attribute[] { new NotifyParentPropertyAttribute(true) }, setReadOnly));
                        // Prevents the same member being looked at by the field test below, even
                        // though a member cannot be both.
                        continue;
                    }

                    // Other member kinds that pass the type filter, such as methods or events, are
                    // silently ignored.
                    if (memberInfo is FieldInfo fieldInfo)
                    {
                        // Create property descriptor and add it to the result collection
                        result.Add(new FieldInfoDescriptor(fieldInfo,
                            new Attribute[] { new NotifyParentPropertyAttribute(true) }, setReadOnly));
                    }
                }
            }
        }

        // done
        return result;
    }

    /// <summary>
    /// Returns all attributes of a specified member descriptor in an array.
    /// </summary>
    /// <param name="memberDescriptor">
    /// The member descriptor to retrieve attributes from; may not be null.
    /// </param>
    /// <returns>
    /// Array of attributes; never <b>null</b>.
    /// </returns>
    [ItemNotNull]
    [NotNull]
    public static Attribute[] GetAttributes([NotNull] MemberDescriptor memberDescriptor)
    {
        // The result is a fresh copy, so the caller may change the array without touching the
        // descriptor's attributes.
        Always.RequiresNotNull(memberDescriptor);

        var attributeCollection = memberDescriptor.Attributes;
        // Sized from Count, so an empty attribute collection gives an empty array, never null.
        var attributeArray = new Attribute[attributeCollection.Count];
        attributeCollection.CopyTo(attributeArray, 0);

        // Done
        return (attributeArray);
    }
}
