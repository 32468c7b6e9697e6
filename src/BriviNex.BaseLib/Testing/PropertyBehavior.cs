namespace BriviNex.BaseLib.Testing;

/// <summary>
/// Attributes that declare the behavior of a property, for the testers that check it.
/// </summary>
[ComVisible(false)]
public static class PropertyBehavior
{
	/// <summary>
	/// The property value is never null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	[ComVisible(false)]
	public sealed class NonNullAttribute : Attribute
	{
	}

	/// <summary>
	/// The property value is never null, or the property is not browsable.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	[ComVisible(false)]
	public sealed class NotNullOrNonBrowsableAttribute : Attribute
	{
	}

	/// <summary>
	/// The property value is a read-only collection that is never null.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	[ComVisible(false)]
	public sealed class NotNullReadOnlyCollectionAttribute : Attribute
	{
	}

	/// <summary>
	/// Declares whether the property accessors throw no exceptions.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	[ComVisible(false)]
	public sealed class ThrowsNoExceptionsAttribute : Attribute
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="value">Whether the property accessors throw no exceptions.</param>
		public ThrowsNoExceptionsAttribute(bool value)
		{
			Value = value;
		}

		/// <summary>
		/// Whether the property accessors throw no exceptions.
		/// </summary>
		public bool Value { get; }
	}
}
