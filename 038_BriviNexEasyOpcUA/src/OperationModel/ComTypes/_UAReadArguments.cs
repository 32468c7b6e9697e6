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
	/// Holds all arguments needed to read from an OPC-UA server.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_UAReadArgumentsContract))]
	[Description("Holds all arguments needed to read from an OPC-UA server.")]
	[Guid("9E47FE1B-4806-425E-A57C-C58BA8310951")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(ComInterfaceKind.Definition)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAAttributeArguments))]
	public interface _UAReadArguments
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
			// This is an opaque value and has no null check.
			[Description("An arbitrary object associated with the operation.")]
			get;
			// The setter accepts null.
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
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAReadArguments.EndpointDescriptor" />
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
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAReadArguments.NodeDescriptor" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UANodeDescriptor NodeDescriptor
		{
			// The Description on the getter is the text that COM clients see for this property.
			[Description("A descriptor of a node in a server's address space.")]
			get;
			// Assigning null throws ArgumentNullException.
			set;
		}

		/// <summary>
		/// Attribute Id. Identifies an attribute of a node.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAReadArguments.AttributeId" />
		UAAttributeId AttributeId
		{
			// This is a value type, so it can never be null. It selects which attribute of the
			// node is read.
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
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAReadArguments.IndexRangeList" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		UAIndexRangeList IndexRangeList
		{
			// There is one entry per array dimension. It restricts the read to part of an array
			// value.
			[Description("List of index ranges for individual array dimensions.")]
			get;
			// Assigning null throws ArgumentNullException. Use an empty list to read the whole
			// value.
			set;
		}

		/// <summary>
		/// Contains parameters for OPC-UA read operations, such as the maximum age of the value.
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAReadArguments.ReadParameters" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UAReadParameters ReadParameters
		{
			// This carries read settings such as the maximum age of the value.
			[Description("Contains parameters for OPC-UA read operations, such as the maximum age of the value.")]
			get;
			// Assigning null throws ArgumentNullException.
			set;
		}
	}
}
