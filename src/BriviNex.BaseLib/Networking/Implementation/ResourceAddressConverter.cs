using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Networking.Implementation
{
	/// <summary>
	/// Converter for the ResourceAddress class.
	/// </summary>

	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	internal class ResourceAddressConverter : ExpandableObjectConverter
	{
		/// <summary>
		/// Determines whether this instance of the <b>ResourceAddressConverter</b> can convert its native type to the given destination type, using the specified context.
		/// </summary>

		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			// InstanceDescriptor is accepted so the designer can emit constructor calls for a
			// ResourceAddress in generated code; every other destination is left to the
			// expandable-object base.
			if (destinationType == typeof(InstanceDescriptor))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the value passed in to the converter's native type.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Object" />, unless overridden by a derived class, in which case the return value will be the type specified by that derived class.
		/// </returns>

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// No conversion from strings or other types is added here; whatever the base converter
			// accepts is all that can be turned into a ResourceAddress.
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value of the <b>ResourceAddressConverter</b> native type to the specified destination type.
		/// </summary>
		/// <param name="context">The context in which to perform the conversion. This parameter may be a <b>null</b> reference, in which case, only default values will be assumed for the target, e.g. when no designer is present.</param>
		/// <param name="culture">The requested culture in which to format conversion of numbers. This parameter may be a <b>null</b> reference.</param>
		/// <param name="value">The ResourceAddress whose value is to be converted. This parameter may be a <b>null</b> reference.</param>
		/// <param name="destinationType">The type that the value is to be converted to. This parameter may not be a <b>null</b> reference.</param>
		/// <returns>An object in a requested destination type.</returns>

		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
		{
			// A null value stays null after the cast, so the check below tells a null argument
			// apart from a value of the wrong type.
			var resourceAddress = value as ResourceAddress;

			// Normal argument validation
			if ((value != null) && (resourceAddress == null))
				throw new ArgumentException($"The value passed to a type converter is not a {nameof(resourceAddress)}, but a '{value.GetType()}'.", nameof(value)).SetErrorId("BriviNex.{E4B5D92A}");

			// Check destination typeconverter and if so, generate code
			if (destinationType == typeof(InstanceDescriptor))
			{
				// A null value yields an empty string, not a descriptor, even though the
				// destination is InstanceDescriptor.
				if (value == null)
					return string.Empty;

				// The three branches pick the shortest constructor that rebuilds the value: none
				// for a null address, descriptor only when there is no interface name, and both
				// otherwise. The constructor signatures looked up by reflection must keep matching
				// the public constructors of ResourceAddress.
				if (resourceAddress.IsNull)
					return new InstanceDescriptor(
						typeof(ResourceAddress).GetConstructor(Type.EmptyTypes), null);

				if (string.IsNullOrEmpty(resourceAddress.InterfaceName))
					return new InstanceDescriptor(
						typeof(ResourceAddress).GetConstructor(new[] { typeof(ResourceDescriptor) }),
						new[] { resourceAddress.ResourceDescriptor });

				return new InstanceDescriptor(
					typeof(ResourceAddress).GetConstructor(new[] { typeof(string), typeof(ResourceDescriptor) }),
						new object[] { resourceAddress.InterfaceName, resourceAddress.ResourceDescriptor });
			}

			// Default
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
