using JetBrains.Annotations;
using BriviNex.BaseLib.LiveMapping;

namespace BriviNex.BaseLib.LiveBinding;

// The constructors and the mapping factory methods of MappingBinding; the rest of the class is in MappingBinding.cs.
public partial class MappingBinding
{
	/// <summary>
	/// Initializes a new instance of the <see cref="MappingBinding"/> class.
	/// </summary>
	protected MappingBinding()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="MappingBinding"/> class from an existing instance.
	/// </summary>
	/// <param name="binding">An existing instance of the <see cref="MappingBinding"/> class.</param>
	protected MappingBinding([NotNull] MappingBinding binding)
		: base(Always.PassThroughNonNull(binding, nameof(binding)))
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="MappingBinding"/> class, and adds it to a container.
	/// </summary>
	/// <param name="container">The container.</param>
	protected MappingBinding([NotNull] IContainer container)
		: base(Always.PassThroughNonNull(container, nameof(container)))
	{
	}

	/// <summary>
	/// Creates the mapping object corresponding to this binding. Derived classes override it; the binding is attached
	/// to the mapper with the result.
	/// </summary>
	/// <returns>The mapping object instance.</returns>
	/// <exception cref="InvalidOperationException">The derived class does not override this method.</exception>
	[NotNull]
	protected virtual AbstractMapping CreateMapping()
	{
		throw new InvalidOperationException($"The mapping binding of type '{GetType()}' does not create mappings.");
	}

	/// <summary>
	/// Creates the object with the configuration needed to create a mapping corresponding to this binding (the mapping
	/// source object). Derived classes override it.
	/// </summary>
	/// <returns>The mapping source object instance.</returns>
	/// <exception cref="InvalidOperationException">The derived class does not override this method.</exception>
	[NotNull]
	protected virtual AbstractMappingSource CreateMappingSource()
	{
		throw new InvalidOperationException($"The mapping binding of type '{GetType()}' does not create mapping sources.");
	}
}
