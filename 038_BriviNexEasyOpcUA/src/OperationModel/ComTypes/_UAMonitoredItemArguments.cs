using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	/// <summary>
	/// Holds all arguments needed to subscribe to a monitored item in an OPC-UA server.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_UAMonitoredItemArgumentsContract))]
	[Description("Holds all arguments needed to subscribe to a monitored item in an OPC-UA server.")]
	[Guid("4851E2D1-C678-473C-81BE-8318555601B5")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(ComInterfaceKind.Definition)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAAttributeArguments))]
	public interface _UAMonitoredItemArguments
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		System.Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes this the default member for script clients.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State
		{
			// This is an opaque value carried with the subscription and has no null check.
			[Description("An arbitrary object associated with the operation.")]
			get;
			// The setter accepts null. SetState provides the same assignment as a method call.
			set;
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		/// <summary>
		/// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAMonitoredItemArguments.EndpointDescriptor" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UAEndpointDescriptor EndpointDescriptor
		{
			// The Description on the getter is the text that COM clients see for this property.
			[Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
			get;
			// Assigning null throws ArgumentNullException.
			set;
		}

		/// <summary>
		/// A descriptor of a node in a server's address space.
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAMonitoredItemArguments.NodeDescriptor" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UANodeDescriptor NodeDescriptor
		{
			// The Description on the getter is the text that COM clients see for this property.
			[Description("A descriptor of a node in a server's address space.")]
			get;
			// Assigning null throws ArgumentNullException. Together with AttributeId, this names
			// what gets monitored.
			set;
		}

		/// <summary>
		/// Attribute Id. Identifies an attribute of a node.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAMonitoredItemArguments.AttributeId" />
		UAAttributeId AttributeId
		{
			// This is a value type, so it can never be null. It selects which attribute of the
			// node is monitored.
			[Description("Attribute Id. Identifies an attribute of a node.")]
			get;
			// There is no null rule because the value is a value type.
			set;
		}

		/// <summary>
		/// List of index ranges for individual array dimensions.
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAMonitoredItemArguments.IndexRangeList" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		UAIndexRangeList IndexRangeList
		{
			// There is one entry per array dimension. It applies only when the monitored attribute
			// holds an array.
			[Description("List of index ranges for individual array dimensions.")]
			get;
			// Assigning null throws ArgumentNullException. Assign an empty list to mean no index
			// range.
			set;
		}

		/// <summary>
		/// When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAMonitoredItemArguments.AutoConditionRefresh" />
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ConditionRefresh")]
		bool AutoConditionRefresh
		{
			// ConditionRefresh is the OPC-UA service that re-sends the current condition states.
			// When this is set, that request is issued automatically when it is needed.
			[Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")]
			get;
			// This is a plain flag with no null rule.
			set;
		}

		/// <summary>
		/// Contains monitoring parameters (such as the sampling interval, and optional data change filter).
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAMonitoredItemArguments.MonitoringParameters" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UAMonitoringParameters MonitoringParameters
		{
			// This carries per-item settings such as the sampling interval and an optional data
			// change filter.
			[Description("Contains monitoring parameters (such as the sampling interval, and optional data change filter).")]
			get;
			// Assigning null throws ArgumentNullException.
			set;
		}

		/// <summary>
		/// Contains subscription parameters (such as the publishing interval).
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAMonitoredItemArguments.SubscriptionParameters" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UASubscriptionParameters SubscriptionParameters
		{
			// This carries per-subscription settings such as the publishing interval. Those are
			// separate from the per-item MonitoringParameters.
			[Description("Contains subscription parameters (such as the publishing interval).")]
			get;
			// Assigning null throws ArgumentNullException.
			set;
		}
	}
}
