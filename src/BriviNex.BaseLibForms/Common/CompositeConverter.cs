using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
	/// <summary>
	/// A proxy type converter that saves the previous type converter of the member, but supplies still other converters.
	/// </summary>
	internal class CompositeConverter : TypeConverter
	{
		/// <summary>
		/// Base converter.
		/// </summary>
		[NotNull]
		private readonly TypeConverter _baseConverter;

		/// <summary>
		/// Additional converters.
		/// </summary>
		[NotNull]
		private readonly IEnumerable<TypeConverter> _converters;

		/// <summary>
		/// Initializes a new instance: conversions to other types go to the base converter, conversions from a value go to
		/// the first of the converters that accepts it.
		/// </summary>
		public CompositeConverter([NotNull] TypeConverter baseConverter, [NotNull] IEnumerable<TypeConverter> converters)
		{
			_baseConverter = BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(baseConverter, nameof(baseConverter));
			_converters = BriviNex.BaseLib.Diagnostics.Always.PassThroughNonNull(converters, nameof(converters));
		}

		/// <summary>
		/// Definition of contract invariants for this type.
		/// </summary>
		[ContractInvariantMethod]
		protected virtual void ObjectInvariant()
		{
			// Both must be set; every conversion path reads one of them without a null check.
			Contract.Invariant(_baseConverter != null);
			Contract.Invariant(_converters != null);
		}

		/// <summary>
		/// Converts the specified value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="culture">A <see cref="CultureInfo" />. If null is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="Object" /> to convert.</param>
		/// <param name="destinationType">The <see cref="Type" /> to convert the <paramref name="value" /> parameter to.</param>
		/// <returns>
		/// An <see cref="Object" /> that represents the converted value.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo(
			[CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
		{
			// Converting to another type always goes to the base converter; the extra converters
			// only take part in conversion from a value.
			var result = _baseConverter.ConvertTo(context, culture, value, destinationType);

			return result;
		}

		/// <summary>
		/// Can we convert Converter to a given destination type, using the specified context?
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="destinationType">A <see cref="Type" /> that represents the type you want to convert to.</param>
		/// <returns>
		///   <see langword="true" /> if this converter can perform the conversion; otherwise, <see langword="false" />.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo(
			[CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			var result = _baseConverter.CanConvertTo(context, destinationType);

			return result;
		}

		/// <summary>
		/// Can we convert Converter from a given source type, using the specified context?
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="sourceType">A <see cref="Type" /> that represents the type you want to convert from.</param>
		/// <returns>
		///   <see langword="true" /> if this converter can perform the conversion; otherwise, <see langword="false" />.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
		[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness")]
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			foreach(var converter in _converters)
			{
				Contract.Assert(converter != null);
				// The first extra converter that accepts the source type wins; otherwise _baseConverter
				// is asked below.
				if(converter.CanConvertFrom(context, sourceType))
				{
					return true;
				}
			}
			return _baseConverter.CanConvertFrom(context, sourceType);
		}

		/// <summary>
		/// Converts the specified object to the converter's native type.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
		/// <param name="culture">A <see cref="CultureInfo" />. If a null reference is passed, the current culture is assumed.</param>
		/// <param name="value">The <see cref="Object" /> to convert.</param>
		/// <returns>
		/// An <see cref="Object" /> that represents the converted value.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "1#")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
		public override object ConvertFrom(
			ITypeDescriptorContext context,
			CultureInfo culture,
			object value)
		{
			foreach(var converter in _converters)
			{
				Contract.Assume(converter != null);
				// Kept apart from the result so that a converter that returns null still counts as
				// a success.
				object subResult = null;
				var failed = false;
				try
				{
					// Any exception moves on to the next converter, so the order of _converters
					// decides which result wins.
					subResult = converter.ConvertFrom(context, culture, value);
				}
				catch(Exception)
				{
					failed = true;
				}
				if(!failed)
				{
					// A null result is returned as is, not treated as a failure.
					return subResult;
				}
			}

			// Reached only when every converter threw or none exist; _baseConverter handles the value then.
			return _baseConverter.ConvertFrom(context, culture, value);
		}
	}
}
