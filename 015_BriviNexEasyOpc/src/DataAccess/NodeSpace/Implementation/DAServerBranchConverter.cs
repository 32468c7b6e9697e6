using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Security;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace.Implementation
{
	/// <summary>
	/// Converter for <see cref="DAServerBranch"/>.
	/// </summary>
	[SuppressMessage("BriviNex.CustomRules", "OL0005:Types of properties with degenerate converters should have default constructors", Justification = "OPC node types do not want default constructors")]
	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "OK")]
	internal class DAServerBranchConverter : ExpandableObjectConverter
	{
		#region Public callbacks

		/// <summary>
		/// Determines whether this converter can convert an object of the given source type to the native type of the converter using the specified context.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="destinationType">A <see cref="Type"/> that represents the type you want to convert to.</param>
		/// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
		public override bool CanConvertTo(
			[CanBeNull] ITypeDescriptorContext context,
			[NotNull] Type destinationType)
		{
			// InstanceDescriptor support lets the designer emit a constructor call for a branch.
			if (destinationType == typeof(InstanceDescriptor))
				return true;

			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given source value to the native type of the converter using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">The <see cref="CultureInfo"/> to use as the current culture.</param>
		/// <param name="value">The <see cref="Object"/> to convert.</param>
		/// <returns>
		/// An <see cref="Object"/> that represents the converted value.
		/// </returns>
		public override object ConvertFrom(
			[CanBeNull] ITypeDescriptorContext context,
			[CanBeNull] CultureInfo culture,
			[CanBeNull] object value)
		{
			string valueString = value as string;
			if (valueString != null)
			{
				// Only the empty string maps to a new branch; other strings fall to the base
				// converter.
				if (valueString.Length == 0)
				{
					return new DAServerBranch();
				}
			}
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified destination type using the specified context and arguments.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that provides a format context.</param>
		/// <param name="culture">A <see cref="CultureInfo"/>. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="Object"/> to convert.</param>
		/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to.</param>
		/// <returns>
		/// If successful, the converted value object; otherwise null.
		/// </returns>
		/// <exception cref="System.ArgumentException">The value passed to this method is not a DAServerBranch.</exception>
		[SecuritySafeCritical]
		public override object ConvertTo(
			[CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo
			culture, [CanBeNull] object value, [NotNull] Type destinationType)
		{
			var typedValue = value as DAServerBranch;
			// Null passes through; any other non-branch value is rejected.
			if (value != null && typedValue == null)
			{
				throw new ArgumentException(
					String.Format("The " + "value" + " passed to a type converter is not a " + "DAServerBranch" + ", but a '{0}'.", value.GetType()),
					"value");
			}

			if (destinationType == typeof(InstanceDescriptor))
			{
				if (value == null)
				{
					// A null branch converts to an empty string, which ConvertFrom turns back into
					// a new branch.
					return "";
				}
				// An unnamed branch serializes as a default-constructor call; a named one as a
				// call to the string constructor.
				if (String.IsNullOrEmpty(typedValue.Name))
				{
					return new InstanceDescriptor(typeof(DAServerBranch).GetConstructor(Type.EmptyTypes), new object[] {});
				}
				return new InstanceDescriptor(typeof(DAServerBranch).GetConstructor(new[] {typeof(string)}), new object[] {typedValue.Name});
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		#endregion
	}
}
