using BriviNex.BaseLib.Widgets;

namespace BriviNex.BaseLib.LiveBinding;

/// <summary>
/// The base class of binders: widgets that provide bindings (see <see cref="IBindingProvider"/>).
/// </summary>
[Serializable]
[ComVisible(false)]
[CLSCompliant(true)]
[ToolboxItem(false)]
public abstract class AbstractBinder : Widget, IBindingProvider
{
	#region Construction

	/// <summary>
	/// Initializes a new instance of the <see cref="AbstractBinder"/> class.
	/// </summary>
	protected AbstractBinder()
	{
		Construct();
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="AbstractBinder"/> class by copying another binder.
	/// </summary>
	protected AbstractBinder([NotNull] AbstractBinder binder)
		: base(Always.PassThroughNonNull(binder, nameof(binder)))
	{
		Construct();
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="AbstractBinder"/> class, and adds it to a container.
	/// </summary>
	protected AbstractBinder([NotNull] IContainer container)
		: base(Always.PassThroughNonNull(container, nameof(container)))
	{
		Construct();
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="AbstractBinder"/> class from serialized data.
	/// </summary>
	protected AbstractBinder([NotNull] SerializationInfo info, StreamingContext context)
		: base(Always.PassThroughNonNull(info, nameof(info)), context)
	{
		Construct();
	}

	/// <summary>
	/// Sets up the state of a new instance; called by each constructor. Overriding methods must call the base method.
	/// </summary>
	protected virtual void Construct()
	{
	}

	#endregion

	#region IBindingProvider implementation

	/// <summary>
	/// Determines whether the binder is online, i.e. capable of communicating with the targets.
	/// </summary>
	[Description("Determines whether the binding provider is online, i.e. capable of communicating with the targets.")]
	public abstract bool Online { get; set; }

	/// <summary>
	/// Binds a binding.
	/// </summary>
	public abstract void Bind(IAbstractBinding binding);

	/// <summary>
	/// Creates a binding of a given type.
	/// </summary>
	public abstract IAbstractBinding CreateBinding(Type bindingType);

	/// <summary>
	/// Returns the types of bindings the binder provides.
	/// </summary>
	public abstract IEnumerable<Type> GetBindingTypes();

	/// <summary>
	/// Determines whether a binding is bound.
	/// </summary>
	public abstract bool IsBound(IAbstractBinding binding);

	/// <summary>
	/// Unbinds a binding.
	/// </summary>
	public abstract void Unbind(IAbstractBinding binding);

	#endregion
}
