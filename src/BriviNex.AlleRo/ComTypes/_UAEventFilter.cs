namespace BriviNex.EasyOpc.UA.ComTypes
{
	/// <summary>
	/// Defines the conditions under which an event notification should be reported.
	/// </summary>
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description("Defines the conditions under which an event notification should be reported.")]
	[System.Runtime.InteropServices.Guid("5E9D0A8F-D791-4FE8-856F-C4699F7C2A46")]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.ImportOnly)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
	public interface _UAEventFilter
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
		/// <returns> A copy of this AlarmsAndConditions.EventFilter object. </returns>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
		object Clone();

		/// <summary>
		/// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		string StandardName
		{
			// The getter is declared ThrowsNothing and returns an empty string when the current
			// select and where clauses match no standard combination.
			[System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
			[BriviNex.BaseLib.Annotations.ThrowsNothing]
			get;
			// Setting a name is declared to throw ArgumentException for a name that is not a known
			// standard combination; null is accepted by the setter.
			[JetBrains.Annotations.CanBeNull]
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))]
			set;
		}

		/// <summary>
		/// Collection of the attribute fields to return with each Event in a Notification.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[JetBrains.Annotations.ItemNotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
		UAAttributeFieldCollection SelectClauses
		{
			// ReSharper disable once InconsistentNaming
			[System.ComponentModel.Description("Collection of the attribute fields to return with each Event in a Notification.")]
			get;
			// Assigning null throws ArgumentNullException; ItemNotNull also declares that the
			// collection may not contain null fields.
			[BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
			set;
		}

		/// <summary>
		/// The criteria limiting the Notifications.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement WhereClause
		{
			// ReSharper disable once InconsistentNaming
			[System.ComponentModel.Description("The criteria limiting the Notifications.")]
			get;
			// ReSharper disable once InconsistentNaming
			set;
		}
	}
}
