using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Composition
{
	/// <summary>
	/// Factory for type-safe interface compositors.
	/// </summary>
	/// <remarks>
	/// By default, compositors are created based on <see cref="InterfaceCompositorAttribute" />
	/// class attributes.
	/// </remarks>
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.62.1032.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[CLSCompliant(true)]
	[ComVisible(false)]
	public class InterfaceCompositorFactory : IInterfaceCompositorFactory
	{
		/// <summary>
		/// Single instance of the factory type.
		/// </summary>
		[NotNull]
		public static readonly InterfaceCompositorFactory Instance = new InterfaceCompositorFactory();

		/// <summary>
		/// Method to maintain class invariant.
		/// </summary>
		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}

		/// <summary>
		/// The constructor is private, so the shared Instance field is the only instance; derived
		/// factories can still replace GetCompositorType.
		/// </summary>
		private InterfaceCompositorFactory()
		{
		}

		/// <summary>
		/// Creates a compositor for the specified type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="serviceProvider">The service provider.</param>
		/// <returns>The compositor, or <see langword="null" /> if the type has none.</returns>
		public IInterfaceCompositor Create(Type type, IServiceProvider serviceProvider)
		{
			Always.RequiresNotNull(type, nameof(type));
			Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

			(Type compositorType, bool withServiceProvider) = GetCompositorType(type);
			// A type without a compositor gives null here instead of an exception, as the return
			// value documents.
			if (compositorType == null)
				return null;

			// Which constructor is used depends on the attribute: either the service provider is
			// passed as the only argument, or the parameterless constructor is called.
			object compositorObject = withServiceProvider
				? Activator.CreateInstance(compositorType, serviceProvider)
				: Activator.CreateInstance(compositorType);
			return (IInterfaceCompositor) compositorObject;
		}

		/// <summary>
		/// Determines compositor type from the specified type.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns>The compositor type, and where the object construction needs to pass the service provider.</returns>
		protected virtual (Type type, bool withServiceProvider) GetCompositorType([NotNull] Type type)
		{
			Always.RequiresNotNull(type, nameof(type));

			// IDisposable is checked before any attribute lookup, so it always maps to
			// DisposableCompositor, whatever attributes are found.
			if (type == typeof(IDisposable))
				// Special case: "IDisposable" is not used on its own.
				return (typeof(DisposableCompositor), false);

			InterfaceCompositorAttribute attribute = TypeUtilities.GetCustomAttribute<InterfaceCompositorAttribute>(type);
			if (attribute == null)
				return (null, false);

			// Passing true makes an unresolvable compositor type name throw at this point instead
			// of returning null and being treated as "no compositor".
			Type compositorType = Type.GetType(attribute.CompositorTypeName, true);
			return (compositorType, attribute.WithServiceProvider);
		}
	}
}
