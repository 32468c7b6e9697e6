/*
 * Converts ServerDescriptor values for design-time use and adds InstanceDescriptor as a target
 * type, so a designer can rebuild a descriptor by calling one of its constructors. ConvertTo picks
 * the constructor with the fewest arguments that still keeps the descriptor's URL and network
 * security. ConvertFrom turns the empty string into a default descriptor. All other conversions
 * are left to ExpandableObjectConverter.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.Internal
{
	/// <summary>
	/// Provides a type converter to convert <see cref="ServerDescriptor"/> objects to and from various other representations.
	/// </summary>
	/// <remarks>
	/// The <see cref="ServerDescriptorConverter"/> class is used to transfer a descriptor to or from design-time widgets
	/// and other components.
	/// </remarks>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	internal class ServerDescriptorConverter : ExpandableObjectConverter
	{
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo(
			[CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			// Declaring InstanceDescriptor support is what leads design-time serializers to call
			// ConvertTo for a constructor description.
			if (destinationType == typeof(InstanceDescriptor))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(
			ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string valueAsString = value as string;
			// Only the exact empty string is handled here and yields a default ServerDescriptor;
			// null, other strings and other types go to the base converter.
			if (valueAsString != null && valueAsString == "")
				return new ServerDescriptor();

			return base.ConvertFrom(context, culture, value);
		}

		[SecuritySafeCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo(
			[CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
			[CanBeNull] object value, Type destinationType)
		{
			// Default types
			var serverDescriptor = value as ServerDescriptor;
			// A non-null value of another type raises ArgumentException naming that type, while
			// null passes on.
			if (value != null && serverDescriptor == null)
			{
				throw new ArgumentException(
					string.Format(CultureInfo.CurrentCulture,
					Resource1.ServerDescriptorConverter_ConvertTo_NotAServerDescriptor, value.GetType()), "value");
			}

			// Special types
			if (destinationType == typeof(InstanceDescriptor))
			{
				// For this target, a null value produces string.Empty rather than an
				// InstanceDescriptor.
				if (value == null)
					return string.Empty;

				// A descriptor whose IsNull is true maps to the parameterless constructor.
				// Otherwise the URL string is passed, and the NetworkSecurity argument is added
				// only when that security is not null.
				if (!serverDescriptor.IsNull)
				{
					if (!serverDescriptor.NetworkSecurity.IsNull)
					{
						ConstructorInfo constructorInfo = typeof(ServerDescriptor).GetConstructor(
							new[] {typeof(string), typeof(NetworkSecurity)});
						return new InstanceDescriptor(constructorInfo, new object[] {serverDescriptor.UrlString, serverDescriptor.NetworkSecurity});
					}
					else
					{
						ConstructorInfo constructorInfo = typeof(ServerDescriptor).GetConstructor(
							new[] { typeof(string) });
						return new InstanceDescriptor(constructorInfo, new object[] { serverDescriptor.UrlString });
					}
				}
				else
				{
					ConstructorInfo constructorInfo = typeof(ServerDescriptor).GetConstructor(
						Type.EmptyTypes);
					return new InstanceDescriptor(constructorInfo, new object[] {});
				}
			}

			// Other destination types, such as string, are left to the base converter.
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
