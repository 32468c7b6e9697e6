using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;

#region Using Directives

using BriviNex.BaseLib.ComInterop;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess.ObjectSpace;

#endregion

namespace BriviNex.EasyOpc.DataAccess.ObjectSpace.Internal // Contractual part
{
	/// <summary>
	/// Provides a type converter to convert <see cref="DAServerLeaf"/> objects.
	/// </summary>
	internal class DAServerLeafConverter : System.ComponentModel.ExpandableObjectConverter
	{
		/// <summary>
		/// Returns whether this converter can convert an object of one type that derives from <see cref="Node"/>
		/// to an object of a specified type.
		/// </summary>
		/// <param name="context">
		/// A <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
		/// </param>
		/// <param name="destinationType">A <see cref="System.Type"/> that represents the type you want to convert to.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			// Claiming InstanceDescriptor support lets the designer serializer write a leaf out as
			// a constructor call.
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given value to a <see cref="DAServerLeaf"/> object.
		/// </summary>
		/// <param name="context">
		/// A type descriptor that provides a format context.
		/// </param>
		/// <param name="culture">
		/// A <see cref="CultureInfo" />.
		/// </param>
		/// <param name="value">The object to convert. </param>
		/// <returns>An object that represents the converted value.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			// Only an empty string maps to a default leaf; other text is left to the base
			// converter.
			if ((text != null) && String.IsNullOrEmpty(text))
				return new DAServerLeaf();
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">
		/// A <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
		/// </param>
		/// <param name="culture">
		/// A <see cref="CultureInfo" />; if <c>null</c> is passed, the current culture is assumed.
		/// </param>
		/// <param name="value">
		/// The <see cref="Object"/> to convert; must be a <see cref="Node"/> object, otherwise an exception will
		/// be thrown; can be <c>null</c>.
		/// </param>
		/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to.</param>
		/// <returns>
		/// An <see cref="Object"/> that represents the converted value.
		/// </returns>
		[SecuritySafeCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
			[CanBeNull] object value, Type destinationType)
		{
			DAServerLeaf leaf = value as DAServerLeaf;
			// A null value is allowed through; any non-null value that is not a leaf throws before
			// the destination type is considered.
			if ((value != null) && (leaf == null))
			{
				throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
					BriviNex.EasyOpc.DataAccess.ObjectSpace.Resource1.
						DAServerLeafConverter_ConvertTo_NotADAServerLeaf, value.GetType()),
					nameof(value));
			}
			if (destinationType == typeof(InstanceDescriptor))
			{
				if (value == null)
				{
					// A null leaf serializes as an empty string, which ConvertFrom reads back as a
					// new default leaf.
					return String.Empty;
				}

				// The shortest constructor that still carries every non-default value is chosen:
				// non-default access rights need the three-argument form, a non-default data type
				// needs at least two arguments, and the name alone is used only when both are
				// defaults.
				if (leaf.AccessRights == DAServerLeaf.DefaultAccessRights)
				{
					if (leaf.CanonicalDataType == DAServerLeaf.DefaultCanonicalDataType)
					{
						// Both defaults and no name yield the parameterless constructor.
						if (String.IsNullOrEmpty(leaf.Name))
						{
							var constructorInfo = typeof (DAServerLeaf).GetConstructor(Type.EmptyTypes);
							return new InstanceDescriptor(constructorInfo, new object[0]);
						}

						{
							var constructorInfo = typeof (DAServerLeaf).GetConstructor(new[] {typeof (string)});
							return new InstanceDescriptor(constructorInfo, new object[] {leaf.Name});
						}
					}

					{
						// Access rights are default here but the data type is not, so the name is
						// passed even when empty.
						var constructorInfo = typeof(DAServerLeaf).GetConstructor(new[] { typeof(string), typeof(VarType) });
						return new InstanceDescriptor(constructorInfo, new object[] { leaf.Name, leaf.CanonicalDataType });
					}
				}

				{
					// Non-default access rights force all three arguments, whatever the data type
					// and name are.
					var constructorInfo = typeof(DAServerLeaf).GetConstructor(new[] { typeof(string), typeof(VarType), typeof(DAAccessRight) });
					return new InstanceDescriptor(constructorInfo, new object[] { leaf.Name, leaf.CanonicalDataType, leaf.AccessRights });
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
