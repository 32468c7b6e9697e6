/*
 * Converts a DAAccessRight into an InstanceDescriptor, so serializers can rebuild it as a
 * constructor call. CanConvertTo reports that target as supported, ConvertTo builds the
 * descriptor, and other conversions go to the expandable-object base.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess
{

	internal class DAAccessRightConverter : ExpandableObjectConverter
	{
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			// ConvertTo handles this target itself, so it must be reported here, ahead of the base
			// check.
			if (destinationType == typeof(InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}


		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			return base.ConvertFrom(context, culture, value);
		}
		
		[SecuritySafeCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
		{
			var daAccessRight = value as DAAccessRight;

			// A non-null value of any other type throws before the target type is looked at, while
			// null passes through.
			if ((value != null) && (daAccessRight == null))
				throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, Resource1.DAAccessRightConverter_ConvertTo_NotADAAccessRight, value.GetType()), "value");

			if (destinationType == typeof(InstanceDescriptor))
			{
				// A null value with this target gives an empty string, not a descriptor.
				if (value == null)
					return String.Empty;

				// Both maps to the parameterless constructor; any other right is rebuilt through
				// the Int64 constructor from NumericalValue.
				if (daAccessRight.InternalValue == DAAccessRights.Both)
				{
					ConstructorInfo ci = typeof(DAAccessRight).GetConstructor(Type.EmptyTypes);
					return new InstanceDescriptor(ci, new object[0]);
				}
				else
				{
					ConstructorInfo ci = typeof(DAAccessRight).GetConstructor(new Type[] { typeof(Int64) });
					return new InstanceDescriptor(ci, new object[] { daAccessRight.NumericalValue });
				}
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}


	}
}
