namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Navigation;

// ----------------------------------------------------------------------------
// Design decision: The converter has a natual type defined; not "fully converter" (cannot do everything)

// ============================================================================

/// <summary>
/// Converter for type <see cref="DANodeDescriptor"/>.
/// </summary>
/// <include file='../../../CoreDataAccess/Docs/DANodeDescriptor.xml'
/// path='//Member[@Name="DropDownListConvert"]/Docs/*'/>
internal class DANodeDescriptorConverter : ExpandableObjectConverter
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
		// Claiming InstanceDescriptor lets the designer serialize node descriptors as constructor
		// calls.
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
	///   A default <see cref="DANodeDescriptor"/> for an empty string; otherwise, the result of the base conversion.
	/// </returns>
	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		// The exact empty string yields a default DANodeDescriptor; every other input goes to the
		// base.
		if (value is string stringValue && stringValue == "")
			return new DANodeDescriptor();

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
	///   <paramref name="value"/> type is not compatible with (derived from) <see cref="DANodeDescriptor"/>.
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
		// A wrong non-null type throws; null continues on and returns an empty string on the
		// designer path.
		var typedValue = value as DANodeDescriptor;
		if (value != null && typedValue == null)
			throw
				new ArgumentException(
					string.Format(CultureInfo.CurrentCulture,
						Resource1.DANodeDescriptorConverter_ConvertTo_NotADANodeDescriptor,
						value.GetType()), nameof(value)).
					SetErrorId("BriviNex.{61A8C188}");

		// Null and aliased descriptors both use the parameterless constructor; the third argument
		// marks the result incomplete when aliased.
		if (destinationType == typeof(InstanceDescriptor))
		{
			if (value == null)
				return string.Empty;

			// Determine if the node descriptor is the default instance or not.
			if (typedValue.IsNull || typedValue.IsAliased)
				return
					new InstanceDescriptor(typeof(DANodeDescriptor).GetConstructor(Type.EmptyTypes),
						new object[] { }, !typedValue.IsAliased);

			// The checks run from the fewest constructor parameters upward; NodePath forces the
			// three-argument form, with NodePath first.
			bool hasNodePath = typedValue.NodePath != null;
			bool hasBrowsePath = typedValue.BrowsePath is not null;

			// Preferably, always use the constructor with fewest parameters.
			// However, ordering of parameters must be always respected!
			if (!hasNodePath && !hasBrowsePath)
				return new InstanceDescriptor(typeof(DANodeDescriptor).GetConstructor(new [] { typeof(string) }),
					new object[] { typedValue.ItemId });
			else
			if (!hasNodePath)
				return new InstanceDescriptor(typeof(DANodeDescriptor).GetConstructor(new [] { typeof(string), typeof(BrowsePath) }),
					new object[] { typedValue.ItemId, typedValue.BrowsePath });
			else
				return new InstanceDescriptor(typeof(DANodeDescriptor).GetConstructor(new [] { typeof(string), typeof(string), typeof(BrowsePath) }),
					new object[] { typedValue.NodePath, typedValue.ItemId, typedValue.BrowsePath });
		}

		// Other destination types fall through to the base converter.
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
