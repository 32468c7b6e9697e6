namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Globalization;
	using System.Reflection;
	using System.Security;
	using JetBrains.Annotations;
	using BriviNex.BaseLib.Testing;

	#region AEEventType converter

	/// <summary>Converter of <see cref="AEEventType" /> values to and from a textual representation.</summary>
	/// <seealso cref="AEEventType" />
	internal class AEEventTypeConverter : ExpandableObjectConverter
	{
		/// <summary>Returns whether this converter can convert the object to the specified type.
		///  </summary>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			// Declaring InstanceDescriptor support lets the designer serialize a value as a
			// constructor call; see ConvertTo.
			if (destinationType == typeof (System.ComponentModel.Design.Serialization.InstanceDescriptor))
				return true;
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>Converts an object from another type to an <see cref="AEEventType" />
		///  object.
		///  </summary>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var stringValue = value as string;
			// Only the exact, case-sensitive text "All" maps to the parameterless constructor.
			// Every other value goes to the base converter.
			if (stringValue != null && stringValue == "All")
				return new AEEventType();
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>Converts a <see cref="AEEventType" /> object to another type.
		///  </summary>
		[SecuritySafeCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
		{
			// Check argument
			var typedValue = value as AEEventType;
			// The cast to object forces a reference comparison with null, bypassing any equality
			// operator defined on AEEventType.
			var comparand = (object) typedValue;
			// A non-null value of another type is rejected with ArgumentException before any
			// conversion is attempted.
			if (value != null && comparand == null)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.AEEventTypeConverter_ConvertTo_NotAEEventType, value.GetType()), "value");
			}

			// To an instance descriptor ?
			if (destinationType == typeof (System.ComponentModel.Design.Serialization.InstanceDescriptor))
			{
				// Is it a reference ?
				if (value == null)
					return string.Empty;

				// All is emitted as the parameterless constructor, matching ConvertFrom("All"), so
				// a round trip restores it.
				if (typedValue.InternalValue == AEEventTypes.All)
				{
					var constructorInfo = typeof (AEEventType).GetConstructor(Type.EmptyTypes);
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo, new object[] {});
				}
				else
				{
					// Any other value is rebuilt through the long constructor from its
					// NumericalValue.
					var constructorInfo = typeof (AEEventType).GetConstructor(new[] {typeof (long)});
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructorInfo, new object[] {typedValue.NumericalValue});
				}
			}

			// Fallback
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}

	#endregion
}
