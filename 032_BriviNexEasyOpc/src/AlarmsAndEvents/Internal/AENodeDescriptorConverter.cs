namespace BriviNex.EasyOpc.AlarmsAndEvents.Internal
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using JetBrains.Annotations;
	using BriviNex.BaseLib.Testing;

	/// <summary>Converter of <see cref="AENodeDescriptor" /> values to and from a textual representation.</summary>
	[TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	internal class AENodeDescriptorConverter : ExpandableObjectConverter
	{
		/// <summary>Converts an object from another type to an <see cref="AENodeDescriptor" />
		///  object.
		///  </summary>
		[SuppressMessage("Microsoft.Performance", "CA1820:TestForEmptyStringsUsingStringLength")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var stringValue = value as string;
			// Only the empty string yields a new default descriptor; any other value, including
			// non-empty text, goes to the base converter.
			if (stringValue != null && stringValue == "")
				return new AENodeDescriptor();
			return base.ConvertFrom(context, culture, value);
		}
	}
}
