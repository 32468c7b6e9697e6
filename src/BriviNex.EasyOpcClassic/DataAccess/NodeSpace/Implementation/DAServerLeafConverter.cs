using System.Security;
using System.Security.Permissions;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Globalization;
namespace BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation;


/// <summary>
/// A type converter for <see cref="DAServerLeaf"/>, to make it possible to code instances of it in XAML.
/// </summary>
/// 
/// <remarks>
/// Although there are probably more logical places for registering the type converter for the <see cref="DAServerLeaf"/>,
/// registration using the well-known <see cref="TypeConverterAttribute"/> can only be applied on the <see cref="DAServerLeaf"/>
/// base class, as it has to be applied on the base class and at least one of its associated interface types; this is a
/// limitation of the type converter mechanism - registration by calling <see cref="TypeDescriptor.CreateAssociation(Type, Type)"/>
/// would theoretically be possible at the <see cref="ProviderContext"/> level (which associates a base class with an interface,
/// which are not known at compile time), but unfortunately would have no effect...
/// </remarks>
///
internal class DAServerLeafConverter: ExpandableObjectConverter
{
	/// <summary>
	/// Returns whether this object can convert itself to the specified type,
	/// using the specified context.
	/// </summary>
	/// 
	/// <param name="context">Optional additional information which can be used for more informed conversions.</param>
	/// <param name="destinationType">The type to which the conversion is to be performed.</param>
	///
	/// <returns>
	/// true if the object can be converted; otherwise, false.
	/// </returns>
	/// 
	/// <filterpriority>1</filterpriority>
	/// 
	public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
	{
		// Conversion to instance descriptor
		//
		if (destinationType == typeof (System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			// Claiming instance-descriptor support is what lets a designer serializer emit a
			// constructor call for a leaf instead of falling back to property-by-property output.
			return true;
		}

		return base.CanConvertTo(context, destinationType);
	}


	/// <summary>
	/// Converts the given object to the type of this converter, using the specified context and culture information.
	/// </summary>
	/// 
	/// <param name="context">Optional additional information which can be used for more informed conversions.</param>
	/// <param name="culture">Specifies the <see cref="CultureInfo"/> to use in the converter, or null in other contexts.</param>
	/// <param name="value">The <see cref="Object"/> to convert.</param>
	///
	/// <returns>
	/// An <see cref="Object"/> that represents the converted value.
	/// </returns>
	/// 
	/// <filterpriority>1</filterpriority>
	/// 
	public override object? ConvertFrom([CanBeNull] ITypeDescriptorContext? context, CultureInfo culture, object? value)
	{
		// Conversion from string
		//
		if (value is string sValue)
		{
			// Only empty string is valid.
			if (String.IsNullOrEmpty(sValue))
			{
				// Only a null or empty string maps to a default leaf; any other string falls
				// through to the base converter, which rejects it.
				return new DAServerLeaf();
			}
		}

		return base.ConvertFrom(context, culture, value);
	}


	/// <summary>
	/// Converts the given value object to the specified type, using the specified context and culture information.
	/// </summary>
	/// 
	/// <param name="context">Optional additional information which can be used for more informed conversions.</param>
	/// <param name="culture">Specifies the <see cref="CultureInfo"/> to use in the converter, or null in other contexts.</param>
	/// <param name="value">The <see cref="Object"/> to convert.</param>
	/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to.</param>
	///
	/// <returns>
	/// An <see cref="Object"/> that represents the converted value.
	/// </returns>
	/// 
	/// <PermissionSet><IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="UnmanagedCode, ControlEvidence" /></PermissionSet>
	[SecuritySafeCritical]
	public override object? ConvertTo([CanBeNull] ITypeDescriptorContext? context, [CanBeNull] CultureInfo? culture, [CanBeNull] object? value, Type destinationType)
	{
		// A null value is allowed through here; only a non-null value of another type is rejected.
		var serverLeaf = value as DAServerLeaf;

		if (value != null && serverLeaf is null)
		{
			throw new ArgumentException($"The value passed to a type converter is not a DAServerLeaf, but a '{value.GetType()}'.", nameof(value));
		}

		// Conversion to instance descriptor
		if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
		{
			if (value is null)
			{
				// With a null value the instance-descriptor request yields an empty string rather
				// than a descriptor, matching the empty-string case accepted by ConvertFrom.
				return String.Empty;
			}

			// The descriptor picks the shortest constructor that still carries every non-default
			// value, so serialized output stays minimal; each branch must match a public
			// constructor signature or GetConstructor returns null.
			if (serverLeaf.AccessRights == DAServerLeaf.DefaultAccessRights)
			{
				if (serverLeaf.CanonicalDataType == DAServerLeaf.DefaultCanonicalDataType)
				{
					if (String.IsNullOrEmpty(serverLeaf.Name))
					{
						// Everything is default and there is no name, so the parameterless
						// constructor reproduces the leaf.
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(DAServerLeaf).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
					}
					else
					{
						// Only the name differs from the defaults, so the single-string
						// constructor is enough.
						return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(DAServerLeaf).GetConstructor(new Type[] { typeof(String) }), new object[] { serverLeaf.Name });
					}
				}
				else
				{
					// Access rights are still default, so they are left out and only the name and
					// data type are passed.
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(DAServerLeaf).GetConstructor(new Type[] { typeof(String), typeof(BriviNex.BaseLib.ComInterop.VarType) }), new object[] { serverLeaf.Name, serverLeaf.CanonicalDataType });
				}
			}
			else
			{
				// Non-default access rights need the full three-argument constructor, whatever the
				// other values are.
				return new System.ComponentModel.Design.Serialization.InstanceDescriptor(typeof(DAServerLeaf).GetConstructor(new Type[] { typeof(String), typeof(BriviNex.BaseLib.ComInterop.VarType), typeof(DAAccessRight) }), new object[] { serverLeaf.Name, serverLeaf.CanonicalDataType, serverLeaf.AccessRights });
			}
		}

		// Other destination types, such as string, are handled by the expandable-object base
		// behaviour.
		return base.ConvertTo(context, culture, value, destinationType);
	}


} // class DAServerLeafConverter
