using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.EasyOpc.DataAccess
{
	/// <remarks>
	/// XML property documentation is missing because this method is internal.
	/// </remarks>
	internal class DAServerBranchConverter : ExpandableObjectConverter
	{
		///<summary>
		///Returns whether this converter can convert an object of the given type to the type of this converter, using the specified context.
		///</summary>
		///
		///<returns>
		///true if this converter can perform the conversion; otherwise, false.
		///</returns>
		///
		///<param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context. </param>
		///<param name="destinationType">A <see cref="T:System.Type"></see> that represents the type you want to convert to. </param>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			// InstanceDescriptor is always supported as a destination type
			if (destinationType == typeof(InstanceDescriptor))
				return true;

			// Base class functionality
			// ReSharper disable once BaseMethodCallWithDefaultParameter
			return base.CanConvertTo(context, destinationType);
		}

		///<summary>
		///Converts the given object to the type of this converter, using the specified context and culture information.
		///</summary>
		///
		///<returns>
		///The converted object.
		///</returns>
		///
		///<param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
		///<param name="culture">The <see cref="T:System.Globalization.CultureInfo"></see> to use as the current culture.</param>
		///<param name="value">An <see cref="T:System.Object"></see> that represents the converted value.</param>
		///<exception cref="T:System.ArgumentException">The conversion cannot be performed.</exception>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			// An empty string yields a new unnamed branch
			string valueAsString = value as string;
			// Only an empty string is handled here. A non-empty string or any other value goes to
			// the base converter, which throws NotSupportedException for types it cannot convert
			// from.
			if ((valueAsString != null) && String.IsNullOrEmpty(valueAsString))
			{
				return new DAServerBranch();
			}

			// For other kinds of value, we rely on the base class
			// ReSharper disable once BaseMethodCallWithDefaultParameter
			return base.ConvertFrom(context, culture, value);
		}

		///<summary>
		///Converts the given object to the specified type, using the specified context and culture information.
		///</summary>
		///
		///<returns>
		///The converted object.
		///</returns>
		///
		///<param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"></see> that provides a format context.</param>
		///<param name="culture">The <see cref="T:System.Globalization.CultureInfo"></see> to use as the current culture.</param>
		///<param name="value">An <see cref="T:System.Object"></see> that represents the converted value.</param>
		///<param name="destinationType">The <see cref="T:System.Type"></see> to convert the <paramref name="value"></paramref> parameter to.</param>
		///<exception cref="T:System.ArgumentNullException">The <paramref name="destinationType"/> is <see langword="null"/>.</exception>
		///<exception cref="T:System.ArgumentException">The conversion cannot be performed.</exception>
		///
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		[SecuritySafeCritical]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture, [CanBeNull] object value, Type destinationType)
		{
			DAServerBranch valueAsDAServerBranch = value as DAServerBranch;
			// Any non-null value that is not a DAServerBranch is rejected before the destination
			// type is checked, so this throws even for destinations the base converter could
			// handle. A DAServerRoot passes because it derives from DAServerBranch.
			if ((value != null) && (valueAsDAServerBranch == null))
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Resource1.DAServerBranchConverter_ConvertTo_NotADAServerBranch, value.GetType()), "value");
			}

			// An InstanceDescriptor lets the designer write the branch into generated code as a
			// constructor call.
			if (destinationType == typeof (InstanceDescriptor))
			{
				if (value == null)
				{
					return String.Empty;
				}
				// An unnamed branch maps to the parameterless constructor and a named one to the
				// constructor that takes the name. For example, a branch named "Pumps" becomes new
				// DAServerBranch("Pumps"). The descriptor always names DAServerBranch, whatever
				// the runtime type of the value.
				if (string.IsNullOrEmpty(valueAsDAServerBranch.Name))
				{
					return new InstanceDescriptor(typeof(DAServerBranch).GetConstructor(Type.EmptyTypes), new object[] {});
				}
				return new InstanceDescriptor(typeof(DAServerBranch).GetConstructor(new[] {typeof(string)}),
					new object[] {valueAsDAServerBranch.Name});
			}

			// For other cases, we rely on the base class
			// ReSharper disable once BaseMethodCallWithDefaultParameter
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
