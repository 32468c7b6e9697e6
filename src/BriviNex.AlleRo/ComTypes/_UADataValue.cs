namespace BriviNex.EasyOpc.UA.ComTypes
{
	/// <summary>
	/// A class that stores the value, together with status code and timestamps.
	/// </summary>
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description("A class that stores the value, together with status code and timestamps.")]
	[System.Runtime.InteropServices.Guid("8007E7F1-6A08-48B5-AD64-A11A0ABE3C3E")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(System.IFormattable))]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.ImportOnly)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
	public interface _UADataValue
	{
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Returns a string that represents the current object.")]
		// ReSharper disable once BuiltInTypeReferenceStyle
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj"> Another object to compare to. </param>
		/// <returns> <c>True</c> if the specified object is equal to the current object; otherwise, <c>false</c>. </returns>
		[System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
		bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		/// <returns> A hash code for the current object. </returns>
		[System.ComponentModel.Description("Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// Gets the System.Type of the current instance.
		/// </summary>
		/// <returns> The exact runtime type of the current instance. </returns>
		[JetBrains.Annotations.CanBeNull]
		[System.ComponentModel.Description("Gets the Type of the current instance.")]
		[BriviNex.BaseLib.Annotations.ThrowsNothing]
		new System.Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[System.Runtime.InteropServices.DispId(0)]
		[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), "ToString")]
		string DisplayString
		{
			// DispId 0 makes this the default member for late-bound COM clients, so a script that
			// uses the object where a string is expected reads this property; it is declared as
			// implemented through object.ToString, so its text follows ToString.
			[System.ComponentModel.Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns> A copy of this UABinary.DataValue object. </returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
		object Clone();

		/// <summary>
		/// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
		/// </summary>
		/// <param name="format">Format specification for the data value value.</param>
		/// <param name="formatProvider">Format provider. When <c>null</c> is passed, <see cref="System.Globalization.CultureInfo.InvariantCulture"/> is used.</param>
		/// <returns>A <see cref="string"/> that represents the current <see cref="object"/>.</returns>
		/// <remarks>
		/// Null string is treated as an empty string. To take the defaults, just use <see cref="string.Empty"/>.
		/// </remarks>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Formats the value of the current instance using the specified format.")]
		[BriviNex.BaseLib.Annotations.VBScriptCompatible(false)]
		// ReSharper disable once BuiltInTypeReferenceStyle
		string ToString([JetBrains.Annotations.CanBeNull] string format, [JetBrains.Annotations.CanBeNull] System.IFormatProvider formatProvider);

		/// <summary>
		/// Converts the value of the current <see cref="object"/> to its equivalent <see cref="string"/> representation using the specified format.
		/// </summary>
		/// <param name="format">Format specification. May be <c>null</c>.</param>
		/// <returns>A <see cref="string"/> representation of value of the current data value, formatted as specified by the <paramref name="format" /> parameter.</returns>
		/// <remarks>Valid parameter values: <para/>
		/// <list type="bullet">
		/// <item>
		/// <description><c>"Invariant:Display"</c>, <c>"I:D"</c> - invariant format for display purposes (same as <see langword="null"/>, empty string, <see cref="string.Empty"/>; and the same as a call to <c>GetString()</c>)</description>
		/// </item>
		/// </list>
		/// </remarks>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Converts the value of the current object to its equivalent string representation using the specified format.")]
		// ReSharper disable once BuiltInTypeReferenceStyle
		string ToString([JetBrains.Annotations.CanBeNull] string format);

		/// <summary>
		/// Determines whether the status code is bad.
		/// </summary>
		bool HasBadStatus
		{
			// HasBadStatus, HasGoodStatus and HasUncertainStatus are all derived from StatusCode,
			// so they change whenever StatusCode is set and need no separate storage.
			[System.ComponentModel.Description("Determines whether the status code is bad.")]
			get;
		}

		/// <summary>
		/// Determines whether the status code is good.
		/// </summary>
		bool HasGoodStatus
		{
			[System.ComponentModel.Description("Determines whether the status code is good.")]
			get;
		}

		/// <summary>
		/// Determines whether there is a (non-default) server timestamp in the data value.
		/// </summary>
		bool HasServerTimestamp
		{
			// "Non-default" means the timestamp differs from the default DateTime value; a data
			// value with no server timestamp still returns that default from ServerTimestamp
			// rather than throwing.
			[System.ComponentModel.Description("Determines whether there is a (non-default) server timestamp in the data value.")]
			get;
		}

		/// <summary>
		/// Determines whether there is a (non-default) source timestamp in the data value.
		/// </summary>
		bool HasSourceTimestamp
		{
			// Same rule as HasServerTimestamp, applied to the source timestamp: a default DateTime
			// counts as absent.
			[System.ComponentModel.Description("Determines whether there is a (non-default) source timestamp in the data value.")]
			get;
		}

		/// <summary>
		/// Determines whether the status code is uncertain.
		/// </summary>
		bool HasUncertainStatus
		{
			[System.ComponentModel.Description("Determines whether the status code is uncertain.")]
			get;
		}

		/// <summary>
		/// Determines whether there is a valid value in the data value (depends on the status code).
		/// </summary>
		bool HasValue
		{
			// HasValue depends on the status code, not only on whether Value is null, so a data
			// value with a bad status reports no valid value even if Value holds something.
			[System.ComponentModel.Description("Determines whether there is a valid value in the data value (depends on the status code).")]
			get;
		}

		/// <summary>
		/// Specifies the number of picoseconds intervals which shall be added to the server timestamp.
		/// </summary>
		[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
		[BriviNex.BaseLib.Annotations.ValueLimits(0, 99999)]
		int ServerPicoseconds
		{
			// ValueLimits(0, 99999) declares the accepted range; setting a value outside it is
			// declared to throw ArgumentOutOfRangeException. For example, 150 means 150 picosecond
			// intervals added on top of ServerTimestamp.
			[System.ComponentModel.Description("Specifies the number of picoseconds intervals which shall be added to the server timestamp.")]
			get;
			// Out-of-range values are rejected here rather than clamped, so callers must validate
			// before assigning.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// The server timestamp associated with the value. In UTC.
		/// </summary>
		System.DateTime ServerTimestamp
		{
			// ServerTimestamp, ServerTimestampDouble, ServerTimestampLocal and
			// ServerTimestampLocalDouble are four views of one stored timestamp; setting any of
			// them changes the others.
			[System.ComponentModel.Description("The server timestamp associated with the value. In UTC.")]
			get;
			set;
		}

		/// <summary>
		/// The server timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date.
		/// </summary>
		double ServerTimestampDouble
		{
			[System.ComponentModel.Description("The server timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
			get;
			// The setter is declared to throw ArgumentException, so a double outside the range an
			// OLE Automation date can represent is rejected instead of being stored.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
			set;
		}

		/// <summary>
		/// The server timestamp associated with the value. In local time.
		/// </summary>
		System.DateTime ServerTimestampLocal
		{
			// The local view is converted from the stored UTC value using the machine's time zone,
			// so the same data value can read differently on different machines.
			[System.ComponentModel.Description("The server timestamp associated with the value. In local time.")]
			get;
			set;
		}

		/// <summary>
		/// The server timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date.
		/// </summary>
		double ServerTimestampLocalDouble
		{
			[System.ComponentModel.Description("The server timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
			get;
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
			set;
		}

		/// <summary>
		/// Specifies the number of picoseconds intervals which shall be added to the source timestamp.
		/// </summary>
		[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
		[BriviNex.BaseLib.Annotations.ValueLimits(0, 99999)]
		int SourcePicoseconds
		{
			// Same 0 to 99999 range and exception rule as ServerPicoseconds, applied to the source
			// timestamp.
			[System.ComponentModel.Description("Specifies the number of picoseconds intervals which shall be added to the source timestamp.")]
			get;
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))]
			set;
		}

		/// <summary>
		/// The source timestamp associated with the value. In UTC.
		/// </summary>
		System.DateTime SourceTimestamp
		{
			// SourceTimestamp and its Double, Local and LocalDouble forms are views of one stored
			// source timestamp, kept apart from the server timestamp.
			[System.ComponentModel.Description("The source timestamp associated with the value. In UTC.")]
			get;
			set;
		}

		/// <summary>
		/// The source timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date.
		/// </summary>
		double SourceTimestampDouble
		{
			[System.ComponentModel.Description("The source timestamp associated with the value. In UTC, as double-precision floating-point number that contains an OLE Automation date.")]
			get;
			// As with ServerTimestampDouble, a double that is not a representable OLE Automation
			// date is rejected with ArgumentException.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
			set;
		}

		/// <summary>
		/// The source timestamp associated with the value. In local time.
		/// </summary>
		System.DateTime SourceTimestampLocal
		{
			[System.ComponentModel.Description("The source timestamp associated with the value. In local time.")]
			get;
			set;
		}

		/// <summary>
		/// The source timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date.
		/// </summary>
		double SourceTimestampLocalDouble
		{
			[System.ComponentModel.Description("The source timestamp associated with the value. In local time, as double-precision floating-point number that contains an OLE Automation date.")]
			get;
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
			set;
		}

		/// <summary>
		/// The status code associated with the value (default value is "Good").
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
		UAStatusCode StatusCode
		{
			// The getter never returns null: the default is a Good status code, so a freshly
			// created data value reports HasGoodStatus.
			[System.ComponentModel.Description("The status code associated with the value (default value is \"Good\").")]
			get;
			// Assigning null throws ArgumentNullException instead of resetting to Good; to reset,
			// assign a Good status code explicitly.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Status information.
		/// </summary>
		BriviNex.BaseLib.Data.StatusInfo StatusInfo
		{
			[System.ComponentModel.Description("Status information.")]
			get;
		}

		/// <summary>
		/// The value of the data value.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		object Value
		{
			[System.ComponentModel.Description("The value of the data value.")]
			get;
			// The setter is declared to throw ArgumentException, so not every object can be stored
			// as a value.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
			set;
		}

		/// <summary>
		/// Returns the type of the <see cref="Value"/>, or <c>null</c> if there is no value.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		System.Type ValueType
		{
			// Returns null when there is no value, while ValueTypeName returns an empty string for
			// the same case; code moving between the two must handle each empty form.
			[System.ComponentModel.Description("Returns the type of the Value, or null if there is no value.")]
			get;
		}

		/// <summary>
		/// Returns the type name of the <see cref="Value"/>, or an empty string if there is no value.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string ValueTypeName
		{
			[System.ComponentModel.Description("Returns the type name of the Value, or an empty string if there is no value.")]
			get;
		}

		/// <summary>
		/// Returns a value of the data value, formatted for display purposes.
		/// </summary>
		/// <returns>A string representation of the data value value, formatted for display purposes.</returns>
		/// <seealso cref="ToString(string,IFormatProvider)"/>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Returns a value of the data value, formatted for display purposes.")]
		// ReSharper disable once InconsistentNaming
		string DisplayValue();

		/// <summary>
		/// Sets the value of data value.
		/// </summary>
		/// <param name="value"> New data value. </param>
		[System.ComponentModel.Description("Sets the value of data value.")]
		void SetValue([JetBrains.Annotations.CanBeNull] object value);
	}
}
