namespace BriviNex.EasyOpc.DataAccess.Implementation;

using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Navigation;

// ----------------------------------------------------------------------------
// Design decision: The converter has a natual type defined; not "fully converter" (cannot do everything)

// ============================================================================

/// <summary>
/// Converter for type <see cref="DAItemDescriptor"/>.
/// </summary>
/// <include file='../../../CoreDataAccess/Docs/DAItemDescriptor.xml'
/// path='//Member[@Name="DropDownListConvert"]/Docs/*'/>
internal class DAItemDescriptorConverter : ExpandableObjectConverter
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
		// Advertising InstanceDescriptor enables designer code serialization of item descriptors.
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
	///   A default <see cref="DAItemDescriptor"/> for an empty string; otherwise, the result of the base conversion.
	/// </returns>
	public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
	{
		// Only the exact empty string maps to a default descriptor; whitespace and other strings
		// go to the base converter.
		if (value is string stringValue && stringValue == "")
			return new DAItemDescriptor();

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
	/// Object of destination type that represents the value of the source object.
	/// </returns>
	/// <exception cref="ArgumentException">
	/// <paramref name="value"/> type is not compatible with (derived from) <see cref="DAItemDescriptor"/>.
	/// </exception>
	/// <remarks>
	/// <para>
	/// The natural destination type is <see cref="InstanceDescriptor"/>.
	/// </para>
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
		var typedValue = value as DAItemDescriptor;
		if (value != null && typedValue == null)
			throw
				new ArgumentException(
					string.Format(CultureInfo.CurrentCulture,
						Resource1.DAItemDescriptorConverter_ConvertTo_NotADAItemDescriptor,
						value.GetType()), nameof(value)).
					SetErrorId("BriviNex.{D4DCC0A4}");

		// A null value becomes an empty string; a null descriptor (IsNull) becomes the
		// parameterless constructor.
		if (destinationType == typeof(InstanceDescriptor))
		{
			if (value == null)
				return string.Empty;

			// Determine if the data item descriptor is the default instance or not.
			if (typedValue.IsNull)
				return
					new InstanceDescriptor(typeof(DAItemDescriptor).GetConstructor(Type.EmptyTypes),
						new object[] { });

			// Each flag records whether a component differs from its default, which decides which
			// constructor is chosen below.
			bool hasNodePath = typedValue.NodePath != null;
			bool hasBrowsePath = typedValue.BrowsePath is not null;
			bool hasRequestedDataType = typedValue.RequestedDataType != VarTypes.Empty;
			// An AccessPath of null counts as present here, because only "" is treated as absent.
			bool hasAccessPath = typedValue.AccessPath != "";

			// Preferably, always use the constructor with fewest parameters.
			// However, ordering of parameters must be always respected!
			if (!hasNodePath && !hasBrowsePath && !hasRequestedDataType && !hasAccessPath)
				// ReSharper disable once UseObjectOrCollectionInitializer
				return new InstanceDescriptor(typeof(DAItemDescriptor).GetConstructor(new [] { typeof(string) }),
					new object[] { typedValue.ItemId });

			else
			if (!hasNodePath && !hasBrowsePath && !hasAccessPath)
				// ReSharper disable once UseObjectOrCollectionInitializer
				return new InstanceDescriptor(typeof(DAItemDescriptor).GetConstructor(new [] { typeof(string), typeof(VarType) }),
					new object[] { typedValue.ItemId, typedValue.RequestedDataType });

			else
			if (!hasNodePath && !hasRequestedDataType && !hasAccessPath)
				// ReSharper disable once UseObjectOrCollectionInitializer
				return new InstanceDescriptor(typeof(DAItemDescriptor).GetConstructor(new [] { typeof(string), typeof(BrowsePath) }),
					new object[] { typedValue.ItemId, typedValue.BrowsePath });

			else
			if (!hasNodePath && !hasBrowsePath)
				// ReSharper disable once UseObjectOrCollectionInitializer
				return new InstanceDescriptor(typeof(DAItemDescriptor).GetConstructor(new [] { typeof(string), typeof(VarType), typeof(string) }),
					new object[] { typedValue.ItemId, typedValue.RequestedDataType, typedValue.AccessPath });

			else
			if (!hasNodePath && !hasAccessPath)
				// ReSharper disable once UseObjectOrCollectionInitializer
				return new InstanceDescriptor(typeof(DAItemDescriptor).GetConstructor(new [] { typeof(string), typeof(BrowsePath), typeof(VarType) }),
					new object[] { typedValue.ItemId, typedValue.BrowsePath, typedValue.RequestedDataType });

			else
			if (!hasNodePath)
				// ReSharper disable once UseObjectOrCollectionInitializer
				return new InstanceDescriptor(typeof(DAItemDescriptor).GetConstructor(new [] { typeof(string), typeof(BrowsePath), typeof(VarType), typeof(string) }),
					new object[] { typedValue.ItemId, typedValue.BrowsePath, typedValue.RequestedDataType, typedValue.AccessPath });

			else
				// ReSharper disable once UseObjectOrCollectionInitializer
				return new InstanceDescriptor(typeof(DAItemDescriptor).GetConstructor(new [] { typeof(string), typeof(string), typeof(BrowsePath), typeof(VarType), typeof(string) }),
					new object[] { typedValue.NodePath, typedValue.ItemId, typedValue.BrowsePath, typedValue.RequestedDataType, typedValue.AccessPath });
		}

		// Any non-designer destination is handled by the base converter.
		return base.ConvertTo(context, culture, value, destinationType);
	}
}
