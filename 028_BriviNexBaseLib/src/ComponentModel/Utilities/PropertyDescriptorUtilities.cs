using System;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Reflection;
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.ComponentModel.Utilities
{
    /// <summary>
    /// Contains utility methods for property descriptors.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class PropertyDescriptorUtilities
    {
        /// <summary>
        /// Returns properties of a specified type and fields, using specified custom attributes.
        /// Includes only static properties and fields.
        /// </summary>
        /// <param name="type">Type which contains properties and fields</param>
        /// <param name="attributes">Custom attributes of properties and fields</param>
        /// <param name="setReadOnly">Whether properties should inherit ReadOnly attribute.</param>
        /// <param name="skipConstant">If true, constant fields will be skipped.</param>
        [NotNull]
        public static PropertyDescriptorCollection GetStaticPropertiesAndFields(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, bool setReadOnly, bool skipConstant)
        {
            // A null type or null attributes are allowed by the annotations, yet the result is
            // declared never null.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            // This returns the default of the collection type whatever the arguments, which the
            // postcondition above does not allow.
            return default(PropertyDescriptorCollection);
        }


        /// <summary>
        /// Returns properties of a specified type and fields, using specified custom attributes.
        /// Includes only instance properties and fields.
        /// </summary>
        /// <param name="type">Type which contains properties and fields</param>
        /// <param name="attributes">Custom attributes of properties and fields</param>
        /// <param name="setReadOnly">Whether properties should inherit ReadOnly attribute.</param>
        [NotNull]
        public static PropertyDescriptorCollection GetInstancePropertiesAndFields(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, bool setReadOnly)
        {
            // The result is declared non-null even when the type given is null.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            // This returns the default of the collection type whatever the type, attributes or
            // read-only flag.
            return default(PropertyDescriptorCollection);
        }

        /// <summary>
        /// Gets instance members and prepares them as properties.
        /// </summary>
        /// <param name="type">Type which contains the members.</param>
        /// <param name="attributes">Specified attributes for the properties.</param>
        /// <param name="setReadOnly">Whether properties should inherit ReadOnly attribute.</param>
        /// <param name="allowedMembers">Member types allowed.</param>
        [NotNull]
        public static PropertyDescriptorCollection GetInstanceMembers(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, bool setReadOnly, MemberTypes allowedMembers)
        {
            // The allowed member types are a flags value, so callers may combine several kinds,
            // such as properties and fields.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            // This returns the default of the collection type whatever member types are allowed.
            return default(PropertyDescriptorCollection);
        }

        /// <summary>
        /// Returns properties of a specified type and fields, using specified custom attributes.
        /// </summary>
        /// <param name="type">Type which contains properties and fields.</param>
        /// <param name="attributes">Custom attributes of properties and fields.</param>
        /// <param name="bindingFlags">Member binding flags.</param>
        /// <param name="setReadOnly">Whether properties should inherit ReadOnly attribute.</param>
        /// <param name="skipConstant">If true, constant fields will be skipped.</param>
        [NotNull, SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId="attributes"),
        SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId="Flags")]
        public static PropertyDescriptorCollection GetPropertiesAndFields(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, BindingFlags bindingFlags,
            bool setReadOnly, bool skipConstant)
        {
            // The binding flags decide between static and instance members, and that choice is
            // what sets the general method apart from the static and instance variants.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            // This returns the default of the collection type whatever the flags.
            return default(PropertyDescriptorCollection);
        }

        /// <summary>
        /// Gets members of a class.
        /// </summary>
        /// <param name="type">Type which contains the members.</param>
        /// <param name="attributes">Specified attributes for the properties.</param>
        /// <param name="bindingFlags">A combination of binding flags.</param>
        /// <param name="setReadOnly">Whether properties should inherit ReadOnly attribute.</param>
        /// <param name="allowedMemberTypes">Member types allowed.</param>
        /// <param name="skipConstant">If <see langword="true" />, constant fields are skipped.</param>
        [NotNull, SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId="attributes"),
        SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId="Flags")]
        public static PropertyDescriptorCollection GetMembers(
            [CanBeNull] Type type, [CanBeNull] Attribute[] attributes, BindingFlags bindingFlags,
            bool setReadOnly, MemberTypes allowedMemberTypes, bool skipConstant)
        {
            // This is the most general overload, taking both binding flags and allowed member
            // types along with the constant-skipping flag.
            Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            // This returns the default of the collection type whatever the arguments.
            return default(PropertyDescriptorCollection);
        }
    }
}
