using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Provides type information and creates Custom Type Descriptors.
/// </summary>
/// <typeparam name="TForType">Underlying type for which to provide type descriptions.</typeparam>
/// <typeparam name="TCustomTypeDescriptor">Custom type descriptor to use.</typeparam>
/// <remarks>
/// This generic version eliminates the need to define a dedicated class derived from <see cref="TypeDescriptionProvider" />.
/// </remarks>
[ComVisible(false)]
public class TypeDescriptionProvider<TForType, TCustomTypeDescriptor> : TypeDescriptionProvider
	where TCustomTypeDescriptor : CustomTypeDescriptor
{
	#region Construction and Destruction

	/// <summary>
	/// Default constructor.
	/// </summary>
	public TypeDescriptionProvider()
		: base(DefaultTypeProvider)
	{
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Gets a custom type descriptor for the specified type and object.
	/// </summary>
	/// <param name="objectType">Type of object for which to retrieve a type descriptor.</param>
	/// <param name="instance">Instance of the type.</param>
	/// <returns>The type descriptor for the specified type.</returns>
	public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, [CanBeNull] object? instance)
	{
		Always.RequiresNotNull(objectType);
		// The base descriptor comes from the provider that was registered for TForType when this
		// type was first used.
		ICustomTypeDescriptor defaultTypeDescriptor = base.GetTypeDescriptor(objectType, instance);

		// Only instance requests get the custom descriptor; type-only requests return the default
		// one.
		if (instance != null)
		{
			// TCustomTypeDescriptor must have a public constructor taking (ICustomTypeDescriptor,
			// object); otherwise Activator throws here.
			ICustomTypeDescriptor customTypeDescriptor =
				(TCustomTypeDescriptor)Activator.CreateInstance(typeof(TCustomTypeDescriptor),
					defaultTypeDescriptor, instance);
			return customTypeDescriptor;
		}
		return defaultTypeDescriptor;
	}

	#endregion

	#region Private Static Fields

	/// <summary>
	/// Captured once per closed generic type, when first used, so the provider in effect at that
	/// moment is what requests are forwarded to.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static readonly TypeDescriptionProvider DefaultTypeProvider =
		TypeDescriptor.GetProvider(typeof(TForType));

	#endregion
}
