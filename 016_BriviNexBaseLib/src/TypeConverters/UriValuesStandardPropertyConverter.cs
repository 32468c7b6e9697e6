using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.TypeConverters
{
	/// <summary>
	/// URI property value converter that provides standard values.
	/// </summary>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ComVisible(false)]
	public class UriValuesStandardPropertyConverter : UriTypeConverter
	{
		/// <summary>
		/// Gets a collection of standard values for data type this validator is designed for.
		/// </summary>
		/// <param name="context">
		/// An <see cref="ITypeDescriptorContext" /> that provides a format context.
		/// An <see cref="ITypeDescriptorContext.Instance" /> property value
		/// specifies the object that is associated with this type converter.
		/// An <see cref="ITypeDescriptorContext.PropertyDescriptor" /> property value
		/// specifies the property that is represented by this type converter.
		/// </param>
		/// <returns>
		/// A <see cref="StandardValuesCollection" /> that holds a standard set of valid values.
		/// </returns>
		[ElementsCanBeNull]
		public override StandardValuesCollection GetStandardValues([NotNull] ITypeDescriptorContext context)
		{
			// The standard values come from a shared helper and depend on the context, so a null
			// context is rejected before the call.
			Always.RequiresNotNull(context, nameof(context));

			return ValuesStandardPropertyConverter.GetStandardValuesImplementation(context);
		}

		/// <summary>
		/// Returns a value indicating whether this object supports a standard set of values that can be picked from a list.
		/// </summary>
		/// <param name="context">
		/// An <see cref="ITypeDescriptorContext" /> that provides a format context.
		/// An <see cref="ITypeDescriptorContext.Instance" /> property value
		/// specifies the object that is associated with this type converter.
		/// An <see cref="ITypeDescriptorContext.PropertyDescriptor" /> property value
		/// specifies the property that is represented by this type converter.
		/// </param>
		/// <returns>
		/// <see langword="true" />.
		/// </returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			Always.RequiresNotNull(context, nameof(context));

			// Standard values are always offered, but only once a non-null context has passed the
			// check above.
			return true;
		}

	}
}
