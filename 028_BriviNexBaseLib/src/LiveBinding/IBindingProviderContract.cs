/*
 * Contract for IBindingProvider. Bind, Unbind and IsBound require a non-null binding.
 * CreateBinding requires a non-null type and promises a non-null binding, and Online has no
 * condition.
 */
namespace BriviNex.BaseLib.LiveBinding
{
	[ContractClassFor(typeof(IBindingProvider))]
	abstract class IBindingProviderContract : IBindingProvider
	{
		public abstract bool Online { get; set; }

		[Throws(typeof(BindingException))]
		public void Bind(IAbstractBinding binding)
		{
			ContractUtils.RequiresNotNull(binding, nameof(binding));
		}

		public IAbstractBinding CreateBinding(Type bindingType)
		{
			ContractUtils.RequiresNotNull(bindingType, nameof(bindingType));
			ContractUtils.EnsuresNotNullResult<IAbstractBinding>();
			return default!;
		}

		public bool IsBound(IAbstractBinding binding)
		{
			ContractUtils.RequiresNotNull(binding, nameof(binding));
			// Placeholder result; the real answer comes from implementations.
			return default;
		}

		[Throws(typeof(BindingException))]
		public void Unbind(IAbstractBinding binding)
		{
			ContractUtils.RequiresNotNull(binding, nameof(binding));
		}
	}
}
