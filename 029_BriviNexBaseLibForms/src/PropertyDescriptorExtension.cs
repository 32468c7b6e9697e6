/*
 * Builds PropertyDescriptorCollections from reflection, so type converters can show a type's
 * properties and fields in a property grid. The public entry points only choose binding flags,
 * member kinds and read-only handling. All of them then call GetMembers, which wraps each
 * PropertyInfo in a PropertyInfoDescriptor and each FieldInfo in a FieldInfoDescriptor. Properties
 * come first in the result, then fields, and a null type yields an empty collection rather than
 * null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms
{
    #region Class PropertyDescriptorExtension

    /// <summary>
    /// Extension methods for <see cref="PropertyDescriptor"/> class.
    /// </summary>
    [ComVisible(false)]
    public static partial class PropertyDescriptorExtension
    {
        #region Static methods

        /// <summary>
        /// Gets property descriptors for the public static properties and fields of the given type.
        /// </summary>
        [NotNull]
        public static PropertyDescriptorCollection GetStaticPropertiesAndFields([CanBeNull] this Type type,
            [CanBeNull] Attribute[] attributes, bool setReadOnly, bool skipConstant)
        {
            ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Static;
            // A null type counts as not marked with ConstantAttribute.
            bool isDefinedConstant = type?.RuntimeIsDefined(typeof(ConstantAttribute)) ?? false;
            // Marked types that keep constants also pull in public static members of base types;
            // all others list only members declared on the type itself. Example: an unmarked type
            // with skipConstant true gives Public|Static|DeclaredOnly.
            bindingFlags |= (isDefinedConstant && !skipConstant) ? BindingFlags.FlattenHierarchy : BindingFlags.DeclaredOnly;
            // GetMembers acts only on the Property and Field bits, so the Constructor and Method
            // bits add nothing here. When GetIsConstant reports the type constant and skipConstant
            // is true, only fields are listed.
            MemberTypes members = !(type?.GetIsConstant() ?? false) ?
                (MemberTypes.Constructor | MemberTypes.Method | MemberTypes.Property | MemberTypes.Field) :
                (!skipConstant ? (MemberTypes.Field | MemberTypes.Method | MemberTypes.Property) : MemberTypes.Field);
            // Descriptors for a type marked with ConstantAttribute are never built read-only, even
            // when the caller asks for it.
            setReadOnly = !isDefinedConstant && setReadOnly;
            return GetMembers(type, attributes, bindingFlags, setReadOnly, members, skipConstant);
        }

        /// <summary>
        /// Gets property descriptors for the public instance properties and fields of the given type.
        /// </summary>
        [NotNull]
        public static PropertyDescriptorCollection GetInstancePropertiesAndFields([CanBeNull] this Type type,
            [CanBeNull] Attribute[] attributes, bool setReadOnly)
        {
            ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance;
            // The ?? binds before ?:, so a null type gives false and DeclaredOnly. An unmarked
            // type omits DeclaredOnly, so inherited public instance members are listed too, while
            // a marked type lists only the members it declares itself.
            bindingFlags |= !type?.RuntimeIsDefined(typeof(ConstantAttribute)) ?? false ? BindingFlags.FlattenHierarchy : BindingFlags.DeclaredOnly;
            // Constant fields are always skipped for instance listings.
            return GetMembers(type, attributes, bindingFlags, setReadOnly,
                MemberTypes.Method | MemberTypes.Property | MemberTypes.Field, true);
        }

        /// <summary>
        /// Gets property descriptors for the public instance members of the given type, limited to the allowed member types.
        /// </summary>
        [NotNull]
        public static PropertyDescriptorCollection GetInstanceMembers([CanBeNull] this Type type,
            [CanBeNull] Attribute[] attributes, bool setReadOnly, MemberTypes allowedMembers)
        {
            ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            // Unlike GetInstancePropertiesAndFields, this never restricts the listing to declared
            // members, whatever attributes the type carries.
            BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
            return GetMembers(type, attributes, bindingFlags, setReadOnly, allowedMembers, true);
        }

        /// <summary>
        /// Gets property descriptors for the properties and fields of the given type, selected by the binding flags.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA1801:ReviewUnusedParameters", MessageId = "attributes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
            "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public static PropertyDescriptorCollection GetPropertiesAndFields([CanBeNull] Type type, [CanBeNull] Attribute[] attributes,
            BindingFlags bindingFlags, bool setReadOnly, bool skipConstant)
        {
            ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            return GetMembers(type, attributes, bindingFlags, setReadOnly,
                MemberTypes.Field | MemberTypes.Method | MemberTypes.Property, skipConstant);
        }

        /// <summary>
        /// Gets property descriptors for the members of the given type, selected by the binding flags and the allowed member types.
        /// </summary>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage",
            "CA1801:ReviewUnusedParameters", MessageId = "attributes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming",
            "CA1726:UsePreferredTerms", MessageId = "Flags")]
        public static PropertyDescriptorCollection GetMembers([CanBeNull] Type type, [CanBeNull] Attribute[] attributes,
            BindingFlags bindingFlags, bool setReadOnly, MemberTypes allowedMemberTypes, bool skipConstant)
        {
            ContractUtils.EnsuresNotNullResult<PropertyDescriptorCollection>();
            List<PropertyDescriptor> result = new List<PropertyDescriptor>();
            if ((allowedMemberTypes & MemberTypes.Property) != 0)
            {
                PropertyInfo[] members = type?.GetProperties(bindingFlags);
                if (members != null)
                {
                    foreach (PropertyInfo propertyInfo in members)
                    {
                        // The caller's attributes are passed on only if at least one entry is
                        // non-null; an array of nulls is treated like no array at all.
                        if ((attributes != null) && System.Array.Exists(attributes, atribute => atribute != null))
                            result.Add(new PropertyInfoDescriptor(propertyInfo, attributes, setReadOnly));
                        else
                            result.Add(new PropertyInfoDescriptor(propertyInfo, null, setReadOnly));
                    }
                }
            }
            if ((allowedMemberTypes & MemberTypes.Field) != 0)
            {
                FieldInfo[] members = type?.GetFields(bindingFlags);
                if (members != null)
                {
                    foreach (FieldInfo fieldInfo in members)
                    {
                        // Fields that GetIsConstant reports constant are left out when
                        // skipConstant is set, before any descriptor is built for them.
                        if (skipConstant && fieldInfo.GetIsConstant())
                            continue;
                        if ((attributes != null) && System.Array.Exists(attributes, atribute => atribute != null))
                            result.Add(new FieldInfoDescriptor(fieldInfo, attributes, setReadOnly));
                        else
                            result.Add(new FieldInfoDescriptor(fieldInfo, null, setReadOnly));
                    }
                }
            }
            // An empty list still gives a non-null empty collection, as the NotNull contracts on
            // every entry point require.
            return new PropertyDescriptorCollection(result.ToArray());
        }

        #endregion
    }

    #endregion
}
