namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;

// ----------------------------------------------------------------------------
// Design decision: The converter has a natural type defined; not "fully converter" (cannot do everything)

// ============================================================================

/// <summary>
/// Converter for type <see cref="DAAccessRight"/>.
/// </summary>
/// <include file='../../../CoreDataAccess/Docs/DAAccessRight.xml'
/// path='//Member[@Name="DropDownListConvert"]/Docs/*'/>
internal class DAAccessRightConverter : ExpandableObjectConverter
{
	// ReSharper disable once RedundantOverridenMember
	/// <summary>
	///   Checks if converting the specified type is supported.
	/// </summary>
	/// <param name="context">Context.</param>
	/// <param name="destinationType">Destination type.</param>
	/// <returns>
	///   <c>true</c> if converting to the destination type is supported or the destination type is
	///   <see cref="InstanceDescriptor"/>; otherwise, <c>false</c>.
	/// </returns>
	/// <remarks>
	///   <para>
	///     The natural destination type is <see cref="InstanceDescriptor"/>.
	///   </para>
	/// </remarks>
	// ReSharper disable once TypeParameterCanBeVariant
	public override bool CanConvertTo(
		[CanBeNull] ITypeDescriptorContext context, Type destinationType)
	{
		// Claiming InstanceDescriptor lets designer serialization emit constructor calls for this
		// type.
		if (destinationType == typeof(InstanceDescriptor))
			return true;

		return base.CanConvertTo(context, destinationType);
	}

	// ReSharper disable once RedundantOverridenMember
	/// <summary>
	///   Converts the specified value into the type of this converter.
	/// </summary>
	/// <param name="context">Context.</param>
	/// <param name="culture">Culture.</param>
	/// <param name="value">Value.</param>
	/// <returns>Object that represents the value of the source object.</returns>
	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		// This adds nothing and only delegates to the base converter.
		return base.ConvertFrom(context, culture, value);
	}

	// ReSharper disable once RedundantOverridenMember
	/// <summary>
	///   Converts the specified value into a destination type.
	/// </summary>
	/// <param name="context">Context.</param>
	/// <param name="culture">Culture.</param>
	/// <param name="value">Value.</param>
	/// <param name="destinationType">Destination type.</param>
	/// <returns>
	///   Object of destination type that represents the value of the source object.
	/// </returns>
	/// <exception cref="ArgumentException">
	///   <paramref name="value"/> type is not compatible with (derived from) <see cref="DAAccessRight"/>.
	/// </exception>
	/// <remarks>
	///   <para>
	///     The natural destination type is <see cref="InstanceDescriptor"/>.
	///   </para>
	/// </remarks>
	[System.Security.SecuritySafeCritical]
	public override object ConvertTo
	(
		[CanBeNull] ITypeDescriptorContext context,
		[CanBeNull] CultureInfo culture,
		[CanBeNull] object value,
		Type destinationType
	)
	{
		// A null value passes through; any other type that is not a DAAccessRight is rejected
		// below.
		var typedValue = value as DAAccessRight;
		if (value != null && typedValue == null)
			throw
				new ArgumentException(
					string.Format(CultureInfo.CurrentCulture,
						Resource1.DAAccessRightConverter_ConvertTo_NotADAAccessRight,
						value.GetType()), nameof(value)).
					SetErrorId("BriviNex.{0CF92946}");

		// For the designer path, a null value yields an empty string rather than a descriptor.
		if (destinationType == typeof(InstanceDescriptor))
		{
			if (value == null)
				return string.Empty;

			// Determine if the data access right is the default instance or not.
			if (typedValue.InternalValue == DAAccessRights.Both)
			{
				// The value DAAccessRights.Both is emitted as the parameterless constructor, so
				// that constructor must keep producing Both.
				ConstructorInfo constructor =
					typeof(DAAccessRight).GetConstructor(Type.EmptyTypes);

				return
					new InstanceDescriptor(constructor, new object[] { });
			}
			// Non-default instance
			else
			{
				// Every other right is rebuilt through the long constructor from NumericalValue;
				// this requires a public (long) constructor to exist.
				ConstructorInfo constructor =
					typeof(DAAccessRight).GetConstructor(new Type[] { typeof(long) });

				return
					new InstanceDescriptor(constructor,
						new object[] { typedValue.NumericalValue });
			}
		}

		// Other destination types, string for example, go to the base converter.
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
