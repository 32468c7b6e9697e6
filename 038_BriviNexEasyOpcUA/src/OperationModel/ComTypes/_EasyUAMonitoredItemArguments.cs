namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Diagnostics.Contracts;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.Testing;

	#endregion

	// ReSharper disable InconsistentNaming

	/// <summary>
	/// Holds all arguments needed to subscribe to a monitored item in an OPC-UA server, possibly
	/// including a callback method.
	/// </summary>
	[ComVisible(true), CLSCompliant(false)]
	[Guid("751F09D0-7C37-4E42-8719-26471E33010B")]
	[Description("Holds all arguments needed to subscribe to a monitored item in an OPC-UA server, possibly including a callback method.")]
	[InterfaceKind(ComInterfaceKind.DualInterface)]
	[MembersFrom(typeof(_UAMonitoredItemArguments))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[ContractClass(typeof(_EasyUAMonitoredItemArgumentsContract))]
	public interface _EasyUAMonitoredItemArguments
	{
		#region _Object methods

		/// <summary>
		/// Gets the <see cref="Type"/> of the current instance.
		/// </summary>
		[Annotations.CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		#endregion

		#region _OperationEventArgs methods

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[Annotations.CanBeNull]
		string DisplayString { [Description("The display string for the current object.")] get; }

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[Annotations.NotNull]
		object Clone();
		#endregion

		#region _OperationArguments methods

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		[Annotations.CanBeNull]
		object State { [Description("An arbitrary object associated with the operation.")] get; set; }

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([Annotations.CanBeNull] object state);

		#endregion

		#region _UAMonitoredItemArguments methods

		/// <summary>
		/// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA
		/// Server (mainly, its URL string).
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		UAEndpointDescriptor EndpointDescriptor { [Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")] get; set; }

		/// <summary>
		/// A descriptor of a node in a server's address space.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		UANodeDescriptor NodeDescriptor { [Description("A descriptor of a node in a server's address space.")] get; set; }

		/// <summary>
		/// Attribute Id. Identifies an attribute of a node.
		/// </summary>
		UAAttributeId AttributeId { [Description("Attribute Id. Identifies an attribute of a node.")] get; set; }

		/// <summary>
		/// List of index ranges for individual array dimensions.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		UAIndexRangeList IndexRangeList { [Description("List of index ranges for individual array dimensions.")] get; set; }

		/// <summary>
		/// When set, a ConditionRefresh will be automatically performed when needed
		/// to keep the condition information up-to-date.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ConditionRefresh")]
		bool AutoConditionRefresh { [Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")] get; set; }

		/// <summary>
		/// Contains monitoring parameters (such as the sampling interval, and optional data change filter).
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		UAMonitoringParameters MonitoringParameters { [Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")] get; set; }

		/// <summary>
		/// Contains subscription parameters (such as the publishing interval).
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		UASubscriptionParameters SubscriptionParameters { [Description("Contains subscription parameters (such as the publishing interval).")] get; set; }

		#endregion
	}
}
