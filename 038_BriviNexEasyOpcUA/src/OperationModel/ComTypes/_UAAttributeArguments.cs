namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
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
	/// Holds all arguments needed to specify a node together with its attribute in an OPC-UA server.
	/// </summary>
	[ComVisible(true), CLSCompliant(false)]
	[Guid("7FCFB434-2C79-46BE-8B17-265CFAE8632B")]
	[Description("Holds all arguments needed to specify a node together with its attribute in an OPC-UA server.")]
	[InterfaceKind(ComInterfaceKind.DualInterface)]
	[MembersFrom(typeof(_UANodeArguments))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[ContractClass(typeof(_UAAttributeArgumentsContract))]
	public interface _UAAttributeArguments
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
		Object Clone();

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

		/// <summary>
		/// Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).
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
	}
}
