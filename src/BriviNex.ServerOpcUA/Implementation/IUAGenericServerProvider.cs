using BriviNex.EasyOpc.UA.NodeSpace;

// ReSharper disable ArrangeStaticMemberQualifier

namespace BriviNex.EasyOpc.UA.Implementation
{
	/// <summary>
	/// Defines an interface for a generic OPC UA server provider.
	/// </summary>
	[JetBrains.Annotations.UsedImplicitly]
	internal interface IUAGenericServerProvider : IServiceProvider
	{
		/// <summary>
		/// Triggers a callback when a data subscription is added.
		/// </summary>
		/// <param name="serverOperationContext">A custom object that encapsulates the context of the server operation.</param>
		/// <param name="dataVariable">A data variable to which the data subscription is added.</param>
		/// <param name="dataSubscription">A data subscription object.</param>
		/// <returns>
		/// <b>true</b> to indicate that the data is processed successfully; <b>false</b> to indicate that the data
		/// cannot be processed and the subscription should fail.
		/// </returns>
		/// <seealso cref="IUAGenericServerModel.RaiseDataSubscriptionChanged"/>
		/// <exception cref="ArgumentNullException"><paramref name="serverOperationContext"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="dataVariable"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="dataSubscription"/> is null.</exception>
		/// <exception cref="ArgumentException">
		/// Parameter <paramref name="serverOperationContext"/> is not an instance of type
		/// <see cref="UAServerOperationContext"/>.
		/// </exception>
		[JetBrains.Annotations.UsedImplicitly]
		// ReSharper disable once InconsistentNaming
		bool AddDataSubscription([JetBrains.Annotations.NotNull] UAServerOperationContext serverOperationContext,
			[JetBrains.Annotations.NotNull] UADataVariable dataVariable,
			[JetBrains.Annotations.NotNull] IUADataSubscription dataSubscription);

		/// <summary>
		/// Triggers a callback when a conversion error occurs.
		/// </summary>
		/// <param name="serverOperationContext">A custom object that encapsulates the context of the server operation.</param>
		/// <param name="dataVariable">
		/// A data variable in which the conversion error occurred.
		/// </param>
		/// <param name="action">An action that was being attempted.</param>
		/// <param name="serviceResult">The diagnostic object for the error.</param>
		/// <exception cref="ArgumentNullException"><paramref name = "serverOperationContext" /> is null.</exception>
		/// <seealso cref="IUAGenericServerModel.RaiseConversionError"/>
		/// <exception cref="ArgumentNullException"><paramref name="dataVariable"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="serviceResult"/> is null.</exception>
		/// <exception cref="ArgumentException">
		/// Parameter <paramref name="serverOperationContext"/> is not an instance of type
		/// <see cref="UAServerOperationContext"/>.
		/// </exception>
		[JetBrains.Annotations.UsedImplicitly]
		// ReSharper disable once InconsistentNaming
		void ConversionError([JetBrains.Annotations.NotNull] UAServerOperationContext serverOperationContext,
			[JetBrains.Annotations.NotNull] UADataVariable dataVariable,
			UADataVariableConversionAction action,
			[JetBrains.Annotations.NotNull] UAServiceResult serviceResult);

		/// <summary>
		/// Triggers a callback when a data subscription is modified.
		/// </summary>
		/// <param name="serverOperationContext">A custom object that encapsulates the context of the server operation.</param>
		/// <param name="dataVariable">A data variable to which the data subscription applies.</param>
		/// <param name="dataSubscription">A data subscription object.</param>
		/// <exception cref="ArgumentNullException"><paramref name = "serverOperationContext" /> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name = "dataVariable" /> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name = "dataSubscription" /> is null.</exception>
		/// <exception cref = "ArgumentException">
		/// Parameter <paramref name = "serverOperationContext" /> is not an instance of type
		/// <see cref = "UAServerOperationContext" />.
		/// </exception>
		/// <seealso cref="IUAGenericServerModel.RaiseDataSubscriptionChanged"/>
		[JetBrains.Annotations.UsedImplicitly]
		void ModifyDataSubscription([JetBrains.Annotations.NotNull] UAServerOperationContext serverOperationContext,
			[JetBrains.Annotations.NotNull] UADataVariable dataVariable,
			[JetBrains.Annotations.NotNull] IUADataSubscription dataSubscription);

		/// <summary>
		/// Triggers a callback when a value of a data variable is read.
		/// </summary>
		/// <param name="serverOperationContext">A custom object that encapsulates the context of the server operation.</param>
		/// <param name="dataVariable">A data variable which is being read.</param>
		/// <param name="attributeData">
		/// The attribute data. Receives the data that is returned to the client.
		/// </param>
		/// <exception cref="ArgumentNullException"><paramref name="serverOperationContext"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="dataVariable"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="attributeData"/> is null.</exception>
		/// <exception cref="ArgumentException">
		/// Parameter <paramref name="serverOperationContext"/> is not an instance of type
		/// <see cref="UAServerOperationContext"/>.
		/// </exception>
		[JetBrains.Annotations.UsedImplicitly]
		void Read([JetBrains.Annotations.NotNull] UAServerOperationContext serverOperationContext,
			[JetBrains.Annotations.NotNull] UADataVariable dataVariable,
			[JetBrains.Annotations.NotNull] out UAAttributeData attributeData);

		/// <summary>
		/// Triggers a callback when a data subscription is removed.
		/// </summary>
		/// <param name="serverOperationContext">A custom object that encapsulates the context of the server operation.</param>
		/// <param name="dataVariable">A data variable from which the data subscription is removed.</param>
		/// <param name="dataSubscription">A data subscription object.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serverOperationContext"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="dataVariable"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="dataSubscription"/> is null.</exception>
		/// <exception cref="ArgumentException">
		/// Parameter <paramref name="serverOperationContext"/> is not an instance of type
		/// <see cref="UAServerOperationContext"/>.
		/// </exception>
		/// <seealso cref="IUAGenericServerModel.RaiseDataSubscriptionChanged"/>
		[JetBrains.Annotations.UsedImplicitly]
		void RemoveDataSubscription([JetBrains.Annotations.NotNull] UAServerOperationContext serverOperationContext,
			[JetBrains.Annotations.NotNull] UADataVariable dataVariable,
			[JetBrains.Annotations.NotNull] IUADataSubscription dataSubscription);

		/// <summary>
		/// Triggers a callback when a value of a data variable is written.
		/// </summary>
		/// <param name="serverOperationContext">A custom object that encapsulates the context of the server operation.</param>
		/// <param name="dataVariable">A data variable to which the value is being written.</param>
		/// <param name="attributeData">A custom object that encapsulates information about the attribute data.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serverOperationContext"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="dataVariable"/> is null.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="attributeData"/> is null.</exception>
		/// <exception cref="ArgumentException">
		/// Parameter <paramref name="serverOperationContext"/> or <paramref name="attributeData"/> is not an instance of
		/// the expected type.
		/// </exception>
		[JetBrains.Annotations.UsedImplicitly]
		[JetBrains.Annotations.NotNull]
		UAStatusCode Write([JetBrains.Annotations.NotNull] UAServerOperationContext serverOperationContext,
			[JetBrains.Annotations.NotNull] UADataVariable dataVariable,
			[JetBrains.Annotations.NotNull] UAAttributeData attributeData);
	}
}
