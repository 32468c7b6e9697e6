using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Security;

using JetBrains.Annotations;

#region Using Directives

using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess.ObjectSpace;

#endregion

namespace BriviNex.EasyOpc.DataAccess.ObjectSpace.Internal // Contractual part
{
	/// <summary>
	/// Provides a type converter to convert <see cref="DAServerBranch"/> objects.
	/// </summary>
	internal class DAServerBranchConverter : System.ComponentModel.ExpandableObjectConverter
	{
		/// <summary>
		/// Returns whether this converter can convert an object of one type that derives from <see cref="Node"/>
		/// to an object of a specified type.
		/// </summary>
		/// <param name="context">
		/// A <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
		/// </param>
		/// <param name="destinationType">A <see cref="System.Type"/> that represents the type you want to convert to.</param>
		/// <returns>
		/// true if this converter can perform the conversion; otherwise, false.
		/// </returns>
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override bool CanConvertTo([CanBeNull] ITypeDescriptorContext context, Type destinationType)
		{
			// Claiming InstanceDescriptor support lets the designer serializer write a branch out
			// as a constructor call instead of a resource blob.
			if (destinationType == typeof(InstanceDescriptor))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		/// <summary>
		/// Converts the given value to a <see cref="DAServerBranch"/> object.
		/// </summary>
		/// <param name="context">
		/// A type descriptor that provides a format context.
		/// </param>
		/// <param name="culture">
		/// A <see cref="CultureInfo" />.
		/// </param>
		/// <param name="value">The object to convert. </param>
		/// <returns>An object that represents the converted value.</returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string text = value as string;
			// Only an empty string maps to a default branch; any non-empty text falls to the base
			// converter, which cannot parse a branch.
			if ((text != null) && String.IsNullOrEmpty(text))
				return new DAServerBranch();
			return base.ConvertFrom(context, culture, value);
		}

		/// <summary>
		/// Converts the given value object to the specified type, using the specified context and culture information.
		/// </summary>
		/// <param name="context">
		/// A <see cref="System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.
		/// </param>
		/// <param name="culture">
		/// A <see cref="CultureInfo" />; if <c>null</c> is passed, the current culture is assumed.
		/// </param>
		/// <param name="value">
		/// The <see cref="Object"/> to convert; must be a <see cref="Node"/> object, otherwise an exception will
		/// be thrown; can be <c>null</c>.
		/// </param>
		/// <param name="destinationType">The <see cref="Type"/> to convert the value parameter to.</param>
		/// <returns>
		/// An <see cref="Object"/> that represents the converted value.
		/// </returns>
		[SecuritySafeCritical]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertTo([CanBeNull] ITypeDescriptorContext context, [CanBeNull] CultureInfo culture,
			[CanBeNull] object value, Type destinationType)
		{
			DAServerBranch branch = value as DAServerBranch;
			// A null value passes through so the InstanceDescriptor branch can answer it; any
			// non-null value of another type is rejected before the destination type is looked at.
			if ((value != null) && (branch == null))
			{
				throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
					BriviNex.EasyOpc.DataAccess.ObjectSpace.Internal.Resource1.
						DAServerBranchConverter_ConvertTo_NotADAServerBranch, value.GetType()),
					nameof(value));
			}
			if (destinationType == typeof(InstanceDescriptor))
			{
				if (value == null)
				{
					// A null branch serializes as an empty string, which ConvertFrom turns back
					// into a new default branch.
					return String.Empty;
				}
				// A branch with no name is written as the parameterless constructor call, keeping
				// the generated code minimal.
				if (String.IsNullOrEmpty(branch.Name))
				{
					var constructorInfo = typeof (DAServerBranch).GetConstructor(Type.EmptyTypes);
					return new InstanceDescriptor(constructorInfo, new object[0]);
				}

				{
					// A named branch is written as the one-string constructor, so the name is the
					// only state carried into generated code.
					var constructorInfo = typeof (DAServerBranch).GetConstructor(new[] {typeof (string)});
					return new InstanceDescriptor(constructorInfo, new object[] {branch.Name});
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
