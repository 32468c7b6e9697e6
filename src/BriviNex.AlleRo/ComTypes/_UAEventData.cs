namespace BriviNex.EasyOpc.UA.ComTypes
{
	/// <summary>
	/// Contains event notification information.
	/// </summary>
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description("Contains event notification information.")]
	[System.Runtime.InteropServices.Guid("865781B1-A39D-4513-A283-6234A3205CDB")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.ImportOnly)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
	public interface _UAEventData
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
			// DispId 0 makes this the default member for late-bound COM clients; its text comes
			// from ToString.
			[System.ComponentModel.Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns> A copy of this AlarmsAndConditions.EventData object. </returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
		object Clone();

		/// <summary>
		/// Base event object.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		BriviNex.EasyOpc.UA.AlarmsAndConditions.UABaseEventObject BaseEvent
		{
			// Declared never null, so the event data always carries a base event object.
			[System.ComponentModel.Description("Base event object.")]
			get;
		}

		/// <summary>
		/// Results for each of the fields in the select clauses of the event filter.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
		[BriviNex.BaseLib.Annotations.ElementsNotNull]
		UAFieldResultDictionary FieldResults
		{
			// ElementsNotNull declares that no field result in the dictionary may be null.
			[System.ComponentModel.Description("Results for each of the fields in the select clauses of the event filter.")]
			// ReSharper disable once InconsistentNaming
			get;
			// Assigning null throws ArgumentNullException; to clear the results, assign an empty
			// dictionary.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
			set;
		}

		/// <summary>
		/// Sets a value of specified field in the event data.
		/// </summary>
		/// <param name="attributeField">Attribute field definition.</param>
		/// <param name="value">New value of field</param>
		[System.ComponentModel.Description("Sets a value of specified field in the event data.")]
		// ReSharper disable once InconsistentNaming
		[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
		[BriviNex.BaseLib.Annotations.Throws(typeof(System.InvalidCastException))]
		void SetFieldValue([JetBrains.Annotations.NotNull] object attributeField, [JetBrains.Annotations.CanBeNull] object value);

		/// <summary>
		/// Attempts to retrieve a value of specified field from the event data.
		/// </summary>
		/// <param name="attributeField">Attribute field definition.</param>
		/// <param name="value">When the method returns, contains the value. The value field is passed uninitialized.</param>
		/// <returns><c>True</c> if value has been retrieved successfully; <c>false</c> otherwise.</returns>
		// ReSharper disable once InconsistentNaming
		// ReSharper disable once UnusedParameter.Local
		[System.ComponentModel.Description("Attempts to retrieve a value of specified field from the event data.")]
		[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
		[BriviNex.BaseLib.Annotations.Throws(typeof(System.InvalidCastException))]
		bool TryGetFieldValue([JetBrains.Annotations.NotNull] object attributeField, [JetBrains.Annotations.CanBeNull] out object value);
	}
}
