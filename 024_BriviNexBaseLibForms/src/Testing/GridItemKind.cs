namespace BriviNex.BaseLib.Forms.Testing
{
	/// <summary>
	/// The kind of an item (node) in <see cref="ToggleablePropertyGrid"/>'s <see cref="System.Windows.Forms.PropertyGrid.SelectedGridItem">SelectedGridItem</see>
	/// hierarchy.
	/// </summary>
	internal enum GridItemKind
	{
		/// <summary>
		/// Not known.
		/// </summary>
		None = 0,

		/// <summary>
		/// A root item.
		/// </summary>
		Root,

		/// <summary>
		/// A "category" item.
		/// </summary>
		Category,

		/// <summary>
		/// A "static" super-item.
		/// </summary>
		Static,

		/// <summary>
		/// A "static property" item.
		/// </summary>
		StaticProperty,

		/// <summary>
		/// A "static property" sub-property item.
		/// </summary>
		StaticPropertySubProperty,

		/// <summary>
		/// A "this" super-item.
		/// </summary>
		This,

		/// <summary>
		/// A "this property" item.
		/// </summary>
		ThisProperty,

		/// <summary>
		/// A "this property" sub-property item.
		/// </summary>
		ThisPropertySubProperty,

		/// <summary>
		/// A "method" sub-property item.
		/// </summary>
		Method,

		/// <summary>
		/// A "method parameter" sub-property item.
		/// </summary>
		MethodParameter,

		/// <summary>
		/// A "method parameter" sub-property - sub-property item.
		/// </summary>
		MethodParameterSubProperty,

		/// <summary>
		/// A "method returned value" sub-property item.
		/// </summary>
		MethodReturnedValue,

		/// <summary>
		/// A "method returned value" sub-property - sub-property item.
		/// </summary>
		MethodReturnedValueSubProperty,

		/// <summary>
		/// An "event" item.
		/// </summary>
		Event,

		/// <summary>
		/// An "event parameter" sub-property item.
		/// </summary>
		EventParameter,

		/// <summary>
		/// An "event parameter" sub-property - sub-property item.
		/// </summary>
		EventParameterSubProperty,

		/// <summary>
		/// A "saved instance" sub-property item.
		/// </summary>
		SavedInstance,

		/// <summary>
		/// A "saved instance" sub-property - sub-property item.
		/// </summary>
		SavedInstanceSubProperty,

		/// <summary>
		/// An "unknown property" item.
		/// </summary>
		UnknownProperty,

		/// <summary>
		/// A "no property" item.
		/// </summary>
		NoProperty,
	}
}
