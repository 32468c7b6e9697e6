using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Extensions for <see cref="PropertyDescriptor"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class PropertyDescriptorExtension
    {
        /// <summary>
        /// Gets the properties and fields of a type, using only static (<see cref="Shared"/> in VB) members.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> object that contains the properties and fields.</param>
        /// <param name="attributes">Not used.</param>
        /// <param name="setReadOnly">if set to <c>true</c> the properties are marked as read only.</param>
        /// <param name="skipConstant">if set to <c>true</c> constant members are skipped.</param>
        /// <returns>A collection of the property and field descriptors found.</returns>
        [NotNull]
        public static PropertyDescriptorCollection GetStaticPropertiesAndFields(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, bool setReadOnly, bool skipConstant)
        {
            // FlattenHierarchy also brings in public static members of base types. Constants can
            // be left out because the grid can never set them.
            return GetPropertiesAndFields(
                type, attributes, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy, setReadOnly, skipConstant);
        }

        /// <summary>
        /// Gets the properties and fields of a type, using only instance members.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> object that contains the properties and fields.</param>
        /// <param name="attributes">Not used.</param>
        /// <param name="setReadOnly">if set to <c>true</c> the properties are marked as read only.</param>
        /// <returns>A collection of the property and field descriptors found.</returns>
        [NotNull]
        public static PropertyDescriptorCollection GetInstancePropertiesAndFields(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, bool setReadOnly)
        {
            // Constant fields are static, so instance binding never returns them and skipConstant
            // can stay false here.
            return GetPropertiesAndFields(
                type, attributes, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy, setReadOnly, false);
        }

        /// <summary>
        /// Gets the members of a type, using only instance members.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> object that contains the members.</param>
        /// <param name="attributes">Not used.</param>
        /// <param name="setReadOnly">if set to <c>true</c> the properties are marked as read only.</param>
        /// <param name="allowedMembers">The member types to include.</param>
        /// <returns>A collection of the property and field descriptors found.</returns>
        [NotNull]
        public static PropertyDescriptorCollection GetInstanceMembers(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, bool setReadOnly, MemberTypes allowedMembers)
        {
            // Only properties and fields produce descriptors. Other member types in allowedMembers
            // pass the filter but add nothing.
            return GetMembers(type, attributes, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy,
                setReadOnly, allowedMembers, false);
        }

        /// <summary>
        /// Gets the properties and fields of a type.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> object that contains the properties and fields.</param>
        /// <param name="attributes">Not used.</param>
        /// <param name="bindingFlags">The binding flags to use.</param>
        /// <param name="setReadOnly">if set to <c>true</c> the properties are marked as read only.</param>
        /// <param name="skipConstant">if set to <c>true</c> constant members are skipped.</param>
        /// <returns>A collection of the property and field descriptors found.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "attributes")]
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public static PropertyDescriptorCollection GetPropertiesAndFields(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, BindingFlags bindingFlags, bool setReadOnly,
            bool skipConstant)
        {
            // This is the shared entry point for property-and-field listings: the mask is fixed to
            // Property | Field and only the binding flags vary.
            return GetMembers(type, attributes, bindingFlags, setReadOnly,
                MemberTypes.Property | MemberTypes.Field, skipConstant);
        }

        /// <summary>
        /// Gets the members of a type, as property descriptors.
        /// </summary>
        /// <param name="type">The <see cref="Type"/> object that contains the members.</param>
        /// <param name="attributes">Not used.</param>
        /// <param name="bindingFlags">The binding flags to use.</param>
        /// <param name="setReadOnly">if set to <c>true</c> the properties are marked as read only.</param>
        /// <param name="allowedMemberTypes">The member types to include.</param>
        /// <param name="skipConstant">if set to <c>true</c> constant members are skipped.</param>
        /// <returns>A collection of the property and field descriptors found.</returns>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "attributes")]
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
        [NotNull]
        public static PropertyDescriptorCollection GetMembers(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, BindingFlags bindingFlags, bool setReadOnly,
            MemberTypes allowedMemberTypes, bool skipConstant)
        {
            // A collection built from an array is writable; a read-only one would throw on Add. A
            // null type yields this empty collection.
            PropertyDescriptorCollection propertyDescriptors = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

            if (type != null)
            {
                MemberInfo[] memberInfos = type.GetMembers(bindingFlags);
                List<MemberInfo> filteredMemberInfos = new List<MemberInfo>();
                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (MemberInfo memberInfo in memberInfos)
                {
                    // This is a bitwise test, so allowedMemberTypes may combine several
                    // MemberTypes flags. A zero mask selects nothing.
                    if ((memberInfo.MemberType & allowedMemberTypes) != 0)
                        filteredMemberInfos.Add(memberInfo);
                }

                foreach (MemberInfo memberInfo in filteredMemberInfos)
                {
                    // GetIsConstant is only consulted when skipConstant is set; otherwise every
                    // filtered member is kept.
                    if (!(skipConstant && memberInfo.GetIsConstant()))
                    {
                        // Every descriptor carries NotifyParentPropertyAttribute(true), so when it
                        // is shown as a child entry, a change also refreshes the parent entry in
                        // the grid. Methods, events and nested types that passed the mask match
                        // neither branch and are dropped.
                        if (memberInfo is PropertyInfo propertyInfo)
                        {
                            // It is a property
                            propertyDescriptors.Add(new PropertyInfoDescriptor(propertyInfo,
                                new Attribute[] { new NotifyParentPropertyAttribute(true) }, setReadOnly));
                        }
                        else if (memberInfo is FieldInfo fieldInfo)
                        {
                            // It is a field
                            propertyDescriptors.Add(new FieldInfoDescriptor(fieldInfo,
                                new Attribute[] { new NotifyParentPropertyAttribute(true) }, setReadOnly));
                        }
                    }
                }
            }

            return propertyDescriptors;
        }

        /// <summary>
        /// Gets the attributes of a <see cref="MemberDescriptor"/> in an array format.
        /// </summary>
        /// <param name="memberDescriptor">The member descriptor.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [NotNull]
        public static Attribute[] GetAttributes([NotNull] MemberDescriptor memberDescriptor)
        {
            Contract.Requires<ArgumentNullException>(memberDescriptor != null, "memberDescriptor");

            // The attributes are copied into a fresh array, so callers may change it without
            // touching the descriptor's own attribute collection. A descriptor with no attributes
            // gives a zero-length array.
            Attribute[] attributes = new Attribute[memberDescriptor.Attributes.Count];
            memberDescriptor.Attributes.CopyTo(attributes, 0);
            return attributes;
        }
    }
}
