using System.Collections;

namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// A binding provider composed of other binding providers. A binding is handled by the first constituent provider
/// that supports its type.
/// </summary>
[Serializable]
[ComVisible(false)]
[CLSCompliant(true)]
public sealed class CompositeBindingProvider : IBindingProvider, IEnumerable<IBindingProvider>
{
	/// <summary>
	/// Adds a constituent binding provider.
	/// </summary>
	public void Add([NotNull] IBindingProvider bindingProvider)
	{
		Always.RequiresNotNull(bindingProvider, nameof(bindingProvider));

		_bindingProviders.Add(bindingProvider);
	}

	/// <summary>
	/// Removes a constituent binding provider.
	/// </summary>
	/// <returns><c>true</c> if the provider was removed; <c>false</c> if it was not a constituent.</returns>
	public bool Remove([NotNull] IBindingProvider bindingProvider)
	{
		Always.RequiresNotNull(bindingProvider, nameof(bindingProvider));

		return _bindingProviders.Remove(bindingProvider);
	}

	#region IBindingProvider implementation

	/// <summary>
	/// Determines whether the constituent binding providers are online. Reading gives <c>true</c> when all of them
	/// (and at least one) are online; setting sets all of them.
	/// </summary>
	public bool Online
	{
		get => (_bindingProviders.Count != 0) && _bindingProviders.All(bindingProvider => bindingProvider.Online);
		set
		{
			foreach (IBindingProvider bindingProvider in _bindingProviders)
				bindingProvider.Online = value;
		}
	}

	/// <summary>
	/// Binds the binding by the constituent provider that supports its type.
	/// </summary>
	/// <exception cref="BindingException">No constituent provider supports the type of the binding.</exception>
	public void Bind(IAbstractBinding binding)
	{
		Always.RequiresNotNull(binding, nameof(binding));

		IBindingProvider bindingProvider = FindProvider(binding.GetType())
			?? throw new BindingException($"No binding provider supports the binding type \"{binding.GetType()}\".");
		bindingProvider.Bind(binding);
	}

	/// <summary>
	/// Creates a binding of the given type, by the constituent provider that supports the type.
	/// </summary>
	/// <exception cref="ArgumentException">No constituent provider supports the binding type.</exception>
	public IAbstractBinding CreateBinding(Type bindingType)
	{
		Always.RequiresNotNull(bindingType, nameof(bindingType));

		IBindingProvider bindingProvider = FindProvider(bindingType)
			?? throw new ArgumentException($"No binding provider supports the binding type \"{bindingType}\".", nameof(bindingType));
		return bindingProvider.CreateBinding(bindingType);
	}

	/// <summary>
	/// The binding types of all constituent providers, without repetitions.
	/// </summary>
	public IEnumerable<Type> GetBindingTypes() =>
		_bindingProviders.SelectMany(bindingProvider => bindingProvider.GetBindingTypes()).Distinct().ToList();

	/// <summary>
	/// Determines whether some constituent provider has the binding bound.
	/// </summary>
	public bool IsBound(IAbstractBinding binding)
	{
		Always.RequiresNotNull(binding, nameof(binding));

		return _bindingProviders.Any(bindingProvider => bindingProvider.IsBound(binding));
	}

	/// <summary>
	/// Unbinds the binding from each constituent provider that has it bound.
	/// </summary>
	public void Unbind(IAbstractBinding binding)
	{
		Always.RequiresNotNull(binding, nameof(binding));

		foreach (IBindingProvider bindingProvider in _bindingProviders.Where(bindingProvider => bindingProvider.IsBound(binding)).ToList())
			bindingProvider.Unbind(binding);
	}

	#endregion

	#region IEnumerable implementation

	/// <summary>
	/// Enumerates the constituent binding providers.
	/// </summary>
	public IEnumerator<IBindingProvider> GetEnumerator() => _bindingProviders.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

	#endregion

	/// <summary>
	/// Determines whether the specified object is a composite binding provider with the same constituents, in the same order.
	/// </summary>
	public override bool Equals(object obj) =>
		(obj is CompositeBindingProvider other) && _bindingProviders.SequenceEqual(other._bindingProviders);

	/// <summary>
	/// Serves as a hash function for a particular type.
	/// </summary>
	public override int GetHashCode() =>
		_bindingProviders.Aggregate(0, (hashCode, bindingProvider) => unchecked((hashCode * 397) ^ bindingProvider.GetHashCode()));

	[CanBeNull]
	private IBindingProvider FindProvider([NotNull] Type bindingType) =>
		_bindingProviders.FirstOrDefault(bindingProvider =>
			bindingProvider.GetBindingTypes().Any(type => type.IsAssignableFrom(bindingType)));

	[NotNull, ItemNotNull]
	private readonly List<IBindingProvider> _bindingProviders = new();
}
