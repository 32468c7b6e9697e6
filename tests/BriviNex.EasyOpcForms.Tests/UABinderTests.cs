using System;
using System.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.LiveBinding;
using BriviNex.EasyOpc.UA.LiveMapping;
using Xunit;

namespace BriviNex.EasyOpcForms.Tests
{
	/// <summary>
	/// UA live binding (UABinder), as DABinder is tested: a binding of a component's property to a data variable of the
	/// started EasyUAServer reads the variable's value into the property.
	/// </summary>
	[Collection(UAServerCollection.Name)]
	public class UABinderTests
	{
		private readonly UAServerFixture _fixture;

		public UABinderTests(UAServerFixture fixture) => _fixture = fixture;

		// A component with properties to bind a variable's value and the read's exception to.
		private sealed class Display : Component
		{
			public object Level { get; set; }

			public Exception Error { get; set; }
		}

		[Fact]
		public void BinderReadsAVariableIntoTheBoundProperty()
		{
			var client = EngineClients.CreateUAClient();
			Display display = BindAndRead(binder => binder.Mapper.Client = client);
			((IDisposable)client).Dispose();

			Assert.Null(display.Error);
			Assert.Equal(5, Convert.ToInt32(display.Level));
		}

		[Fact]
		public void ThroughThePublicClientTheReadEndsInTheLicensingRefusal()
		{
			using (var client = new EasyUAClient())
			{
				Display display = BindAndRead(binder => binder.Client = client);

				Assert.Null(display.Level);
				Exception inner = display.Error;
				while (inner is not null and not LicensingException)
					inner = inner.InnerException;
				Assert.IsAssignableFrom<LicensingException>(inner);
			}
		}

		/// <summary>
		/// Binds the Level and Error properties of a display to the value and the read exception of the server's variable
		/// Data.Value, with the binder's client set up as given, goes online and reads.
		/// </summary>
		private Display BindAndRead(Action<UABinder> setClient)
		{
#pragma warning disable 618 // UABinder and its bindings are kept for migrating older code
			var display = new Display();
			using (var binder = new UABinder())
			{
				setClient(binder);
				binder.Bind(CreateBinding(display, "Level", UADataMappingKind.Value));
				binder.Bind(CreateBinding(display, "Error", UADataMappingKind.Exception));
				binder.Online = true;
				binder.Read();
				binder.Online = false;
			}
			display.Dispose();
			return display;
		}

		private UADataBinding CreateBinding(Display display, string propertyName, UADataMappingKind mappingKind) =>
			new UADataBinding(new UAEndpointDescriptor(_fixture.Endpoint),
				new UANodeDescriptor("nsu=" + EasyUAServerCore.DefaultObjectsNamespaceUriString + ";s=Data.Value"),
				UADataBinding.DefaultAttributeId, UAIndexRangeList.Empty, UAMonitoringParameters.Default, UASubscriptionParameters.Default,
				UAReadParameters.Default)
			{
				MappingKind = mappingKind,
				MappingOperations = UADataMappingOperations.Read,
				ValueTarget = new ValueTarget(display, propertyName, null)
			};
#pragma warning restore 618
	}
}
