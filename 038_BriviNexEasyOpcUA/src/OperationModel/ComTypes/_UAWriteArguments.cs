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
	/// Holds all arguments needed to write into an OPC-UA server.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_UAWriteArgumentsContract))]
	[Description("Holds all arguments needed to write into an OPC-UA server.")]
	[Guid("E76841C2-AE50-442A-9C5E-A95A03CDF6DE")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(ComInterfaceKind.Definition)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAWriteArgumentsBase))]
	public interface _UAWriteArguments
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
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.EndpointDescriptor" />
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
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.NodeDescriptor" />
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
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.AttributeId" />
		UAAttributeId AttributeId
		{
			// This is a value type, so it can never be null. It selects which attribute is
			// written.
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
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.IndexRangeList" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists")]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		UAIndexRangeList IndexRangeList
		{
			// There is one entry per array dimension. It restricts the write to part of an array
			// value.
			[Description("List of index ranges for individual array dimensions.")]
			get;
			// Assigning null throws ArgumentNullException.
			set;
		}

		/// <summary>
		/// Specifies the type that should be used when writing the selected attribute.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.AttributeType" />
		[CanBeNull]
		System.Type AttributeType
		{
			// This is read-only here. Clients set the type through ValueType, ValueTypeFullName or
			// ValueTypeCode instead.
			[Description("Specifies the type that should be used when writing the selected attribute.")]
			get;
		}

		/// <summary>
		/// Specifies the type that should be used when writing the Value attribute.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.ValueType" />
		[CanBeNull]
		System.Type ValueType
		{
			// This may be null, and it is one of three ways to pick the written type. The others
			// are ValueTypeFullName and ValueTypeCode.
			[Description("Specifies the type that should be used when writing the Value attribute.")]
			get;
			set;
		}

		/// <summary>
		/// The fully qualified name of the value type. Empty for automatic determination.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.ValueTypeFullName" />
		[NotNull]
		string ValueTypeFullName
		{
			// The getter is declared never null, and an empty string means the type is determined
			// automatically.
			[Description("The fully qualified name of the value type. Empty for automatic determination.")]
			get;
			// The setter accepts null, even though the getter is declared never to return null.
			[CanBeNull]
			set;
		}

		/// <summary>
		/// Specifies the type code that should be used when writing the Value attribute.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.ValueTypeCode" />
		System.TypeCode ValueTypeCode
		{
			// This is a TypeCode value, so it cannot be null. It is the option for clients that
			// cannot pass a Type object.
			[Description("Specifies the type code that should be used when writing the Value attribute.")]
			get;
			// This is a plain enum value with no null rule.
			set;
		}

		/// <summary>
		/// The value of an attribute, together with status code and timestamps.
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UAWriteArguments.AttributeData" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UAAttributeData AttributeData
		{
			// This holds the value to write, together with its status code and timestamps.
			[Description("The value of an attribute, together with status code and timestamps.")]
			get;
			// Assigning null throws ArgumentNullException.
			set;
		}
	}
}
