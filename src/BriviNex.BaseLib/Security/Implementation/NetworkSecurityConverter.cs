using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Implementation
{
	/// <summary>
	/// Designer converter for NetworkSecurity that lets the designer serialize values as
	/// constructor calls.
	/// </summary>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	class NetworkSecurityConverter: ExpandableObjectConverter
	{
	#region Overridden Implementation (Declaring Type: TypeConverter)

		/// <summary>
		/// Gets a value indicating whether this converter can convert an object in the given source type to a different type,
		/// using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
		/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, System.Type destinationType)
		{
			// Advertising InstanceDescriptor is what makes the designer ask ConvertTo for
			// constructor code instead of a string.
			if (destinationType == typeof(InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given value to the type of this converter.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="object"/> to convert.</param>
		/// <returns>An <see cref="object"/> that represents the converted value.</returns>
		/// <exception cref="ArgumentNullException">The <paramref name="value"/> parameter is null.</exception>
		/// <exception cref="ArgumentException">The conversion cannot be performed.</exception>
		public override object ConvertFrom([CanBeNull] ITypeDescriptorContext context, CultureInfo culture, [CanBeNull] object value)
		{
			// An empty string maps to a default NetworkSecurity, so clearing the field in a
			// property grid yields a fresh instance instead of a conversion error.
			if (value is string @string && (@string == string.Empty))
				return new NetworkSecurity();
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="object"/> to convert.</param>
		/// <param name="destinationType">The <see cref="Type"/> to convert the <paramref name="value"/> parameter to.</param>
		/// <returns>An <see cref="object"/> that represents the converted value.</returns>
		/// <exception cref="ArgumentNullException">The <paramref name="destinationType"/> parameter is null.</exception>
		/// <exception cref="ArgumentException">The conversion cannot be performed.</exception>
		[SecuritySafeCritical]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
			[CanBeNull] object value, System.Type destinationType)
		{
			// A null value passes this cast and the check below; only a non-null value of another
			// type is rejected.
			var networkSecurity = value as NetworkSecurity;

			// Guards the later member access on networkSecurity, which would otherwise throw a
			// null reference on a foreign type.
			if (value != null && (networkSecurity == null))
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "The value passed to a type converter is not a NetworkSecurity, but a '{0}'.", value.GetType()), nameof(value))
					.SetErrorId("BriviNex.{9C32A61C}");
			}

			// Picks the narrowest constructor that recreates the value: three strings, two
			// strings, a bool, or none.
			if (destinationType == typeof(InstanceDescriptor))
			{
				// With no value, an empty string is returned even though an InstanceDescriptor was
				// asked for.
				if (value is null)
					return String.Empty;
				if (!networkSecurity.IsNull)
				{
					// Custom credentials are written out as user name and password, plus the
					// domain only when it is non-empty.
					if (networkSecurity.CustomNetworkCredential)
					{
						// An empty domain falls through to the two-argument constructor, so both
						// null and empty round-trip the same way.
						if (!string.IsNullOrEmpty(networkSecurity.NetworkCredential.Domain))
							return new InstanceDescriptor(typeof(NetworkSecurity).GetConstructor(
									new[] { typeof(string), typeof(string), typeof(string), }), new object[]
								{
									networkSecurity.NetworkCredential.UserName, networkSecurity.NetworkCredential.Password,
									networkSecurity.NetworkCredential.Domain,
								});
						// Same credentials without the domain argument.
						return new InstanceDescriptor(
							typeof(NetworkSecurity).GetConstructor(new[] { typeof(string), typeof(string), }), new object[]
							{
								networkSecurity.NetworkCredential.UserName, networkSecurity.NetworkCredential.Password,
							});
					}
					// Not custom: only the flag is needed, so the credential itself is not
					// written.
					return new InstanceDescriptor(typeof(NetworkSecurity).GetConstructor(new[] { typeof(bool), }),
						new object[] { networkSecurity.CustomNetworkCredential, });
				}
				// IsNull values become the parameterless constructor.
				return new InstanceDescriptor(typeof(NetworkSecurity).GetConstructor(Type.EmptyTypes), Array.Empty<object>());
			}
			// Other destination types, such as string, use the expandable converter's default
			// handling.
			return base.ConvertTo(context, culture, value, destinationType);
		}

	#endregion
	}
}
