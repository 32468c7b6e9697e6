using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	/// Contains <see cref="PropertyDescriptor"/> extension methods which are used internally.
	/// </summary>
	/// <remarks>
	/// Subject to change without notice.
	/// </remarks>
	[ComVisible(false)]
	public static class PropertyDescriptorExtension
	{
		// ------------------------------

		/// <summary>
		/// Returns a <see cref="PropertyDescriptorCollection"/> with static properties and fields of a type.
		/// </summary>
		/// <param name="type">The type to get properties from.</param>
		/// <param name="attributes">An <see cref="Attribute"/> array to use as a filter, or null. This parameter is not used.</param>
		/// <param name="setReadOnly">If true, the resulting property descriptors are read-only.</param>
		/// <param name="skipConstant">If true, skips constant members. If false, they are included.</param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/> with static properties and fields of the type.
		/// NEVER RETURNS NULL.
		/// </returns>
		[NotNull]
		public static PropertyDescriptorCollection GetStaticPropertiesAndFields([CanBeNull] Type type,
			[CanBeNull] Attribute[] attributes, bool setReadOnly, bool skipConstant)
		{
			Contract.Ensures(Contract.Result<PropertyDescriptorCollection>() != null);
			// FlattenHierarchy adds public static members of base types, so inherited constants
			// and static fields appear too.
			var result = GetPropertiesAndFields(type, attributes, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy,
				setReadOnly, skipConstant);
			return result;
		}

		/// <summary>
		/// Returns a <see cref="PropertyDescriptorCollection"/> with instance properties and fields of a type.
		/// </summary>
		/// <param name="type">The type to get properties from.</param>
		/// <param name="attributes">An <see cref="Attribute"/> array to use as a filter, or null. This parameter is not used.</param>
		/// <param name="setReadOnly">If true, the resulting property descriptors are read-only.</param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/> with instance properties and fields of the type.
		/// NEVER RETURNS NULL.
		/// </returns>
		[NotNull]
		public static PropertyDescriptorCollection GetInstancePropertiesAndFields([CanBeNull] Type type,
			[CanBeNull] Attribute[] attributes, bool setReadOnly)
		{
			Contract.Ensures(Contract.Result<PropertyDescriptorCollection>() != null);
			// Constants are static, so with only instance members asked for, nothing constant can
			// match and skipConstant is passed as false.
			var result = GetPropertiesAndFields(type, attributes, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy,
				setReadOnly, false);
			return result;
		}

		/// <summary>
		/// Returns a <see cref="PropertyDescriptorCollection"/> with instance members of a type.
		/// </summary>
		/// <param name="type">The type to get properties from.</param>
		/// <param name="attributes">An <see cref="Attribute"/> array to use as a filter, or null. This parameter is not used.</param>
		/// <param name="setReadOnly">If true, the resulting property descriptors are read-only.</param>
		/// <param name="allowedMembers">Enumeration of <see cref="MemberTypes"/> of allowed members.</param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/> with instance properties and fields of the type.
		/// NEVER RETURNS NULL.
		/// </returns>
		[NotNull]
		public static PropertyDescriptorCollection GetInstanceMembers([CanBeNull] Type type,
			[CanBeNull] Attribute[] attributes, bool setReadOnly, MemberTypes allowedMembers)
		{
			Contract.Ensures(Contract.Result<PropertyDescriptorCollection>() != null);
			// Unlike the other helpers, allowedMembers comes from the caller; only properties and
			// fields ever yield descriptors, and other member kinds are dropped quietly.
			var result = GetMembers(type, attributes, BindingFlags.Instance | BindingFlags.Public | BindingFlags.FlattenHierarchy,
				setReadOnly, allowedMembers, false);
			return result;
		}

		/// <summary>
		/// Returns a <see cref="PropertyDescriptorCollection"/> with properties and fields of a type.
		/// </summary>
		/// <param name="type">The type to get properties from.</param>
		/// <param name="attributes">An <see cref="Attribute"/> array to use as a filter, or null. This parameter is not used.</param>
		/// <param name="bindingFlags">A bitmask comprised of one or more <see cref="BindingFlags"/> that specify
		/// how the search is conducted.</param>
		/// <param name="setReadOnly">If true, the resulting property descriptors are read-only.</param>
		/// <param name="skipConstant">If true, skips constant members. If false, they are included.</param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/> with properties and fields of the type.
		/// NEVER RETURNS NULL.
		/// </returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "attributes")]
		[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
		[NotNull]
		public static PropertyDescriptorCollection GetPropertiesAndFields([CanBeNull] Type type,
			[CanBeNull] Attribute[] attributes, BindingFlags bindingFlags, bool setReadOnly, bool skipConstant)
		{
			Contract.Ensures(Contract.Result<PropertyDescriptorCollection>() != null);
			// Fields and properties only; methods, events and nested types never reach the result.
			return GetMembers(type, attributes, bindingFlags, setReadOnly, MemberTypes.Field | MemberTypes.Property, skipConstant);
		}

		/// <summary>
		/// Returns a <see cref="PropertyDescriptorCollection"/> with members of a type.
		/// </summary>
		/// <param name="type">The type to get properties from.</param>
		/// <param name="attributes">An <see cref="Attribute"/> array to use as a filter, or null. This parameter is not used.</param>
		/// <param name="bindingFlags">A bitmask comprised of one or more <see cref="BindingFlags"/> that specify
		/// how the search is conducted.</param>
		/// <param name="setReadOnly">If true, the resulting property descriptors are read-only.</param>
		/// <param name="allowedMemberTypes">Enumeration of <see cref="MemberTypes"/> of allowed members.</param>
		/// <param name="skipConstant">If true, skips constant members. If false, they are included.</param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/> with members of the type.
		/// NEVER RETURNS NULL.
		/// </returns>
		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "attributes")]
		[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
		[NotNull]
		public static PropertyDescriptorCollection GetMembers([CanBeNull] Type type,
			[CanBeNull] Attribute[] attributes, BindingFlags bindingFlags,
			bool setReadOnly, MemberTypes allowedMemberTypes, bool skipConstant)
		{
			Contract.Ensures(Contract.Result<PropertyDescriptorCollection>() != null);
			// Start from an empty collection so a null type, or a type with no matching members,
			// still returns a non-null result.
			var result = new PropertyDescriptorCollection(new PropertyDescriptor[] { });
			if(type != null)
			{
				var memberInfos = type.GetMembers(bindingFlags);
				var memberInfoList = new List<MemberInfo>();
				foreach(var memberInfo in memberInfos)
				{
					Contract.Assume(memberInfo != null);
					// MemberTypes is a flag set, so any overlapping bit admits the member.
					if((memberInfo.MemberType & allowedMemberTypes) != 0)
					{
						memberInfoList.Add(memberInfo);
					}
				}
				foreach(var property in memberInfoList)
				{
					Contract.Assert(property != null);
					// The constant check runs before the kind check, so it covers fields and
					// properties alike.
					if(skipConstant && property.GetIsConstant())
					{
						// Skip constants.
						continue;
					}
					var propertyInfo = property as PropertyInfo;
					if(propertyInfo != null)
					{
						// Every descriptor gets NotifyParentProperty(true), so editing a child
						// value also refreshes the parent row; for a struct the parent holds a
						// copy.
						result.Add(new PropertyInfoDescriptor(propertyInfo, new Attribute[] { new NotifyParentPropertyAttribute(true) }, setReadOnly));
					}
					else
					{
						var fieldInfo = property as FieldInfo;
						if(fieldInfo != null)
						{
							// Same attribute as for properties, so fields and properties behave
							// alike in the grid.
							result.Add(new FieldInfoDescriptor(fieldInfo, new Attribute[] { new NotifyParentPropertyAttribute(true) }, setReadOnly));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the attributes of a member descriptor as an array.
		/// </summary>
		/// <param name="memberDescriptor">The member descriptor to get attributes for.</param>
		/// <returns>
		/// A <see cref="Attribute"/> array containing items from the <see cref="MemberDescriptor.Attributes"/> collection.
		/// NEVER RETURNS NULL.
		/// </returns>
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public static Attribute[] GetAttributes([NotNull] MemberDescriptor memberDescriptor)
		{
			Contract.Requires<ArgumentNullException>(memberDescriptor != null, "memberDescriptor");
			Contract.Ensures(Contract.Result<Attribute[]>() != null);
			// ReSharper disable AssignNullToNotNullAttribute
			Contract.Ensures(Contract.ForAll(Contract.Result<Attribute[]>(), atribute => atribute != null));
			// ReSharper restore AssignNullToNotNullAttribute
			var attributeArray = new Attribute[memberDescriptor.Attributes.Count];
			// The copy is a snapshot; later changes to the descriptor's attributes do not show in
			// the returned array.
			memberDescriptor.Attributes.CopyTo(attributeArray, 0);
			return attributeArray;
		}

		// ------------------------------
	}
}
