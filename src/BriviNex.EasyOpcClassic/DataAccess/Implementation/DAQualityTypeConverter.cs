namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

// ----------------------------------------------------------------------------

/// <summary>
/// Converter for type <see cref="DAQuality"/>.
/// </summary>
/// <include file='../../../CoreDataAccess/Docs/DAQuality.xml'
/// path='//Member[@Name="DropDownListConvert"]/Docs/*'/>
internal class DAQualityTypeConverter : ExpandableObjectConverter
{
	/// <summary>
	/// The single shared UInt16Converter does the numeric parsing of quality strings.
	/// </summary>
	[NotNull]
	private static readonly UInt16Converter UInt16Converter = new();

	/// <summary>
	/// This is a debug-only check that the shared converter was initialised.
	/// </summary>
	[UsedImplicitly]
	private static void ClassInvariant()
	{
		System.Diagnostics.Debug.Assert(UInt16Converter != null);
	}

	// ReSharper disable once RedundantOverridenMember
	/// <summary>
	///   Checks if converting the specified type is supported.
	/// </summary>
	/// <param name="context">Context.</param>
	/// <param name="sourceType">Source type.</param>
	/// <returns>
	///   <c>true</c> if converting from the source type is supported or the source is a string;
	///   otherwise, <c>false</c>.
	/// </returns>
	/// <remarks>
	///   <para>
	///     The natural source type is <see cref="string"/>.
	///   </para>
	/// </remarks>
	public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
	{
		// Strings are accepted so that designers can type a numeric quality directly.
		if (sourceType == typeof(string))
			return true;

		return base.CanConvertFrom(context, sourceType);
	}

	// ReSharper disable once RedundantOverridenMember
	/// <summary>
	///   Checks if converting the specified type is supported.
	/// </summary>
	/// <param name="context">Context.</param>
	/// <param name="destinationType">Destination type.</param>
	/// <returns>
	///   <c>true</c> if converting to the destination type is supported or the destination type is
	///   <see cref="string"/>; otherwise, <c>false</c>.
	/// </returns>
	/// <remarks>
	///   <para>
	///     The natural destination type is <see cref="string"/>.
	///   </para>
	/// </remarks>
	// ReSharper disable once TypeParameterCanBeVariant
	public override bool CanConvertTo
	(
		[CanBeNull] ITypeDescriptorContext context,
		Type destinationType
	)
	{
		// This only delegates to the base; string output comes from the base and from ConvertTo
		// below.
		return base.CanConvertTo(context, destinationType);
	}

	// ReSharper disable once RedundantOverridenMember
	/// <summary>
	///   Converts the specified value into a destination type.
	/// </summary>
	/// <param name="context">Context.</param>
	/// <param name="culture">Culture.</param>
	/// <param name="value">Value.</param>
	/// <returns><see cref="object"/>. That represents the value of the source object.</returns>
	public override object ConvertFrom
	(
		[CanBeNull] ITypeDescriptorContext context,
		[CanBeNull] CultureInfo culture,
		object value
	)
	{
		// An empty string gives a default DAQuality; otherwise the text is parsed as a ushort, so
		// "192" gives DAQuality(192).
		if (value is string stringValue)
			return
				StringExtension.IsEmpty(stringValue)
					? new DAQuality()
					: new DAQuality((int)(ushort) UInt16Converter.ConvertFrom(context, culture, value));

		// Non-string inputs go to the base converter.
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
	///   <paramref name="value"/> type is not compatible with (derived from) <see cref="DAQuality"/>.
	/// </exception>
	/// <remarks>
	///   <para>
	///     The natural destination type is <see cref="string"/>.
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
		// Null passes the type check; for string output it yields "".
		var typedValue = value as DAQuality;
		if (value != null && typedValue == null)
			throw
				new ArgumentException(
					string.Format(CultureInfo.CurrentCulture,
						Resource1.DAQualityTypeConverter_ConvertTo_NotADAQuality,
						value.GetType()), nameof(value)).
					SetErrorId("BriviNex.{5CCC7B74}");

		// Formats NumericalValue with the given culture; a null value produces an empty string.
		if (destinationType == typeof(string))
			return
				(typedValue?.NumericalValue.ToString(culture) ?? "") ?? "";

		// Non-string destinations are handled by the base.
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
