namespace BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Telemetry
{

using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Telemetry;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Telemetry;


/// <summary>
/// EasyOPC telemetry plugin.
/// </summary>

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class AETelemetryPlugin : Plugin<BriviNex.BaseLib.Parameters>, IServiceProvider
{

	#region Overridden methods

	/// <summary>
	/// Performs any additional activation functions that may be required for this plugin.
	/// </summary>
	///
	/// <param name="serviceProvider">
	/// The <see cref="IServiceProvider"/>.
	/// </param>
	/// <param name="serviceContainer">
	/// The <see cref="IServiceContainer"/>.
	/// </param>

	public override void Activate(IServiceProvider serviceProvider, IServiceContainer serviceContainer)
	{
		// Both arguments are checked before base activation runs.
		Always.RequiresNotNull(serviceProvider, "serviceProvider");
		Always.RequiresNotNull(serviceContainer, "serviceContainer");

		// Base activation runs before the pipeline is looked up.
		base.Activate(serviceProvider, serviceContainer);

		// The lookup is named as mandatory, but the null-conditional call below still skips
		// quietly if it yields null.
		var clientPipeline = GetMandatoryService<IArrangePipeline<IEasyAEClient>>(serviceProvider);
		// Adds a segment to the client pipeline; each IEasyAEClient passing through is wrapped in
		// a telemetering decorator.
		clientPipeline?.AddSegment(CreateTelemeteringClient);
	}
	#endregion

	#region Method: GetService(serviceType)

	/// <summary>
	/// Returns a service.
	/// </summary>
	///
	/// <exception cref="ArgumentNullException">
	/// <i>serviceType</i> is null.
	/// </exception>
	///
	/// <param name="serviceType">
	/// Type of the service.
	/// </param>
	///
	/// <returns>
	/// null if the service is not known.
	/// </returns>

	[CanBeNull]
	public object GetService([NotNull] Type serviceType)
	{
		// The plugin itself offers no services; after a non-null check every type returns null.
		Always.RequiresNotNull(serviceType, "serviceType");

		return null;
	}
	#endregion

	#region Private Methods

	#region Method: CreateTelemeteringClient(client)

	/// <summary>
	/// Creates telemetering client.
	/// </summary>
	/// <param name="client">
	/// Underlying client.
	/// </param>
	///
	/// <returns>
	/// Telemetering client.
	/// </returns>

	[NotNull]
	private TelemeteringEasyAEClient CreateTelemeteringClient([NotNull] IEasyAEClient client)
	{
		// Construct the decorating client
		return new TelemeteringEasyAEClient(client);
	}
	#endregion


	#region "Private Methods called from the code produced by the Class Designer"


	#region Method: ObjectInvariant()

	/// <summary>
	/// Defines invariant conditions for this type.
	/// </summary>


	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}


	#endregion
	#endregion
	#endregion

}

}
