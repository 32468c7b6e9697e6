using System;
using System.ComponentModel.Design;
using System.IO;
using BriviNex.BaseLib.Algorithms.Internal;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Internal;
using Xunit;

namespace BriviNex.Tests.BaseLib
{
	public class ServiceContainerTests
	{
		[Fact]
		public void The_accumulator_is_also_the_service_of_its_element_type()
		{
			var container = new ServiceContainer().AsAutoAccumulating();

			object accumulator = container.GetService(typeof(IAccumulate<IDisposable>));

			Assert.NotNull(accumulator);
			Assert.Same(accumulator, container.GetService(typeof(IDisposable)));
		}

		[Fact]
		public void The_accumulator_is_made_when_its_element_type_already_has_a_service()
		{
			var container = new ServiceContainer().AsAutoAccumulating();
			using (var existing = new MemoryStream())
			{
				container.AddService(typeof(IDisposable), existing);

				Assert.NotNull(container.GetService(typeof(IAccumulate<IDisposable>)));
				Assert.Same(existing, container.GetService(typeof(IDisposable)));
			}
		}

		private sealed class DisposableServiceProvider : IServiceProvider, IDisposable
		{
			public object GetService(Type serviceType) => serviceType == typeof(IDisposable) ? this : null;

			public void Dispose()
			{
			}
		}

		[Fact]
		public void Provider_added_again_after_its_composed_service_emptied_can_be_removed()
		{
			var compositeServiceProvider = new CompositeServiceProvider(AttributeBasedInterfaceCompositorFactory.Instance);
			var serviceProvider = new DisposableServiceProvider();
			compositeServiceProvider.Add(serviceProvider);
			Assert.NotNull(compositeServiceProvider.GetService(typeof(IDisposable)));
			// Removing the only provider empties and drops the composed service.
			Assert.True(compositeServiceProvider.Remove(serviceProvider));

			compositeServiceProvider.Add(serviceProvider);

			Assert.True(compositeServiceProvider.Remove(serviceProvider));
			Assert.Empty(compositeServiceProvider.ServiceProviders);
		}
	}
}
