using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Testing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	/// A type converter for structures (struct), which are always expanded in a PropertyGrid.
	/// </summary>
	/// <remarks>
	/// This type converter makes nested types always expanded in PropertyGrid — if that type
	/// is itself a struct (because the TypeConverter decision is on structure basis).
	/// </remarks>
	[HostProtection(SecurityAction.LinkDemand, SharedState = true)]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.41.1275.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	internal class ExpandableStructConverter : TypeConverter
	{
		/// <summary>
		/// Gets a collection of properties for the type of component specified.
		/// </summary>
		/// <param name="context">A type descriptor that provides a format context. </param>
		/// <param name="value">An <see cref="Object"/> that specifies the type of array to get the properties for.</param>
		/// <param name="attributes">An array of type <see cref="Attribute"/> that will be used as a filter.</param>
		/// <returns>
		/// A <see cref="PropertyDescriptorCollection"/> that represents the properties for this component type,
		/// or a null reference if there are no properties.
		/// </returns>
		/// <seealso cref="TypeConverter.GetProperties(ITypeDescriptorContext,Object,Attribute[])"/>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override PropertyDescriptorCollection GetProperties(
			[CanBeNull] ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			// Children are listed read-only unless one of the two checks below marks this call as
			// an edit.
			var isEdit = false;

			if(context != null)
			{
				// The 'context.Instance' can be null, and in any case, does not have to be equal to 'value'.
				if(context.Instance != null && context.Instance == value)
				{
					// The grid is asking about the very object it edits, so its members stay
					// writable.
					isEdit = true;
				}
				else if(context.PropertyDescriptor != null)
				{
					// Only the first such attribute on the parent property is consulted; any
					// others are ignored.
					var editableChildPropertiesAttribute = context.PropertyDescriptor.Attributes.OfType<EditableChildPropertiesAttribute>()
						.FirstOrDefault();
					if(editableChildPropertiesAttribute != null && editableChildPropertiesAttribute.ChildEditable)
					{
						isEdit = true;
					}
				}
			}

			// No null check on value: a null value throws here. The attributes filter is passed on
			// but has no effect on the result.
			return PropertyDescriptorExtension.GetInstancePropertiesAndFields(value.GetType(), attributes, !isEdit);
		}

		/// <summary>
		/// Returns whether this object supports properties, using the specified context.
		/// </summary>
		/// <param name="context">A type descriptor that provides a format context.</param>
		/// <returns>
		/// true if <see cref="GetProperties(ITypeDescriptorContext,Object,Attribute[])"/> should be called to find
		/// the properties of this object; otherwise, false.
		/// </returns>
		/// <seealso cref="TypeConverter.GetPropertiesSupported(ITypeDescriptorContext)"/>
		public override bool GetPropertiesSupported([CanBeNull] ITypeDescriptorContext context)
		{
			// Always true, so the grid always offers an expand button, even for a struct with no
			// public members.
			return true;
		}
	}
}
