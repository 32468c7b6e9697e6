// ReSharper disable once RedundantUsingDirective - Used only within the CompatibilityWithPreviousImplementation
// ReSharper disable PartialTypeWithSinglePart
namespace BriviNex.BaseLib.Collections.ComTypes
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using BriviNex.BaseLib.Annotations;
	using JetBrains.Annotations;

	// ReSharper disable RedundantNameQualifier

	///// <summary>
	///// A DictionaryEntry2 holds a key and a value from a dictionary, for COM consumption.
	///// </summary>
	[ComVisible(true)]
	[Guid("1589C232-48C5-49C5-A96F-9E345E677D13")]
	[Description("A DictionaryEntry2 holds a key and a value from a dictionary, for COM consumption.")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _DictionaryEntry2
	{
		/// <summary>
		/// GetType here hides object.GetType on this COM interface, so a COM client sees the
		/// wrapped entry's reported type. It may return null, so callers must check before using
		/// it. The DisplayString below carries DISPID_VALUE, making it the default member that
		/// script clients read when they use the entry itself as a value. Its text depends on the
		/// current culture, so do not compare or persist it.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

	/// <summary>
		/// Gets the string that may be used for display.
		/// </summary>
		/// <remarks>
		///   The value of this property is culture-dependent.
		/// </remarks>
		[DispId(BriviNex.BaseLib.Com.Ole.DISPID.DISPID_VALUE)]
		[CanBeNull]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// Gets or sets the key in the key/value pair.
		/// </summary>
		[CanBeNull]
		object Key { [Description("Gets or sets the key in the key/value pair.")] get; set; }

		/// <summary>
		/// Gets or sets the value in the key/value pair.
		/// </summary>
		[CanBeNull]
		object Value { [Description("Gets or sets the value in the key/value pair.")] get; set; }
	}
}
