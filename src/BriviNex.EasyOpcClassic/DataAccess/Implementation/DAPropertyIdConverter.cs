namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

// ----------------------------------------------------------------------------
// Design decisions:
// * The converter has a natural type defined; not "fully converter" (cannot do everything).

// ============================================================================

/// <summary>
/// Converter for type <see cref="DAPropertyId"/>.
/// </summary>
/// <include file='../../../CoreDataAccess/Docs/DAPropertyId.xml'
/// path='//Member[@Name="DropDownListConvert"]/Docs/*'/>
internal class DAPropertyIdConverter : ExpandableObjectConverter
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
	public override bool CanConvertTo
	(
		[CanBeNull] ITypeDescriptorContext context,
		Type destinationType
	)
	{
		// Reporting InstanceDescriptor lets designers emit property ids as constructor calls.
		if (destinationType == typeof(InstanceDescriptor))
			return true;

		return base.CanConvertTo(context, destinationType);
	}

	/// <summary>
	///   Converts the specified value into the type of this converter.
	/// </summary>
	/// <param name="context">Context.</param>
	/// <param name="culture">Culture.</param>
	/// <param name="value">Value.</param>
	/// <returns>
	///   A default <see cref="DAPropertyId"/> for an empty string; otherwise, the result of the base conversion.
	/// </returns>
	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		// The exact empty string yields the default DAPropertyId; every other string is left to
		// the base.
		if (value is string stringValue && stringValue == "")
			return new DAPropertyId();

		// For other inputs the base converter decides, and it may throw for strings.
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
	///   <paramref name="value"/> type is not compatible with (derived from) <see cref="DAPropertyId"/>.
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
		// A non-null value of a different type throws; null gives an empty string on the designer
		// path.
		var typedValue = value as DAPropertyId;
		if (value != null && typedValue == null)
			throw
				new ArgumentException(
					string.Format(CultureInfo.CurrentCulture,
						Resource1.DAPropertyIdConverter_ConvertTo_NotADAPropertyId,
						value.GetType()), nameof(value)).
					SetErrorId("BriviNex.{4362ABAB}");

		// DAPropertyIds.Null maps to the parameterless constructor; every other id is rebuilt from
		// NumericalValue through the long constructor.
		if (destinationType == typeof(InstanceDescriptor))
		{
			if (value == null)
				return string.Empty;

			// Determine if the propertyId is the default instance or not.
			if (typedValue.InternalValue == DAPropertyIds.Null)
			{
				// The parameterless constructor must keep producing the Null id for this mapping
				// to round-trip.
				var constructor = typeof(DAPropertyId).GetConstructor(Type.EmptyTypes);
				return new InstanceDescriptor(constructor, new object[] { });
			}

			// Non-default instance
			var numericalConstructor = typeof(DAPropertyId).GetConstructor(new [] { typeof(long) });
			// Requires a public DAPropertyId(long) constructor; without one, GetConstructor
			// returns null.
			return new InstanceDescriptor(numericalConstructor, new object[] { typedValue.NumericalValue });
		}

		return base.ConvertTo(context, culture, value, destinationType);
	}
}
