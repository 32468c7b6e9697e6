namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

// ----------------------------------------------------------------------------
// Design decision: The converter has a natual type defined; not "fully converter" (cannot do everything)

// ============================================================================

/// <summary>
/// Converter for type <see cref="DAPropertyDescriptor"/>.
/// </summary>
/// <include file='../../../CoreDataAccess/Docs/DAPropertyDescriptor.xml'
/// path='//Member[@Name="DropDownListConvert"]/Docs/*'/>
internal class DAPropertyDescriptorConverter : ExpandableObjectConverter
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
		// Designer code serialization depends on reporting InstanceDescriptor as supported.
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
	///   A default <see cref="DAPropertyDescriptor"/> for an empty string; otherwise, the result of the base conversion.
	/// </returns>
	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		// Only "" maps to a default descriptor; any other string goes to the base converter.
		if (value is string stringValue && stringValue == "")
			return new DAPropertyDescriptor();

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
	///   <paramref name="value"/> type is not compatible with (derived from) <see cref="DAPropertyDescriptor"/>.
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
		// A null value skips the type check and yields an empty string on the designer path.
		var descriptor = value as DAPropertyDescriptor;
		if (value != null && descriptor == null)
			throw
				new ArgumentException(
					string.Format(CultureInfo.CurrentCulture,
						Resource1.DAPropertyDescriptorConverter_ConvertTo_NotADAPropertyDescriptor,
						value.GetType()), nameof(value)).
					SetErrorId("BriviNex.{89266C96}");

		// The order matters: IsNull first, then a null PropertyId, which means the name only, then
		// an empty name, which means the id only, otherwise both.
		if (destinationType == typeof(InstanceDescriptor))
		{
			if (value == null)
				return string.Empty;

			// Determine what constructor to use

			if (descriptor.IsNull)
				return
					new InstanceDescriptor(typeof(DAPropertyDescriptor).GetConstructor(Type.EmptyTypes),
						new object[] { });

			// With no property id, the descriptor is rebuilt from the qualified name's string form
			// alone.
			if (descriptor.PropertyId.IsNull)
				return
					new InstanceDescriptor(typeof(DAPropertyDescriptor).GetConstructor(new [] { typeof(string) }),
						new object[] { descriptor.QualifiedName.ToString() });

			// The cast to XmlQualifiedName exposes IsEmpty; when the name is empty, only the id is
			// serialized.
			if (((XmlQualifiedName)descriptor.QualifiedName).IsEmpty)
				return
					new InstanceDescriptor(typeof(DAPropertyDescriptor).GetConstructor(new [] { typeof(DAPropertyId) }),
						new object[] { descriptor.PropertyId });
			else
				return
					new InstanceDescriptor(typeof(DAPropertyDescriptor).GetConstructor(new [] { typeof(DAPropertyId), typeof(string) }),
						new object[] { descriptor.PropertyId, descriptor.QualifiedName.ToString() });
		}

		// Non-designer destinations are delegated unchanged.
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
