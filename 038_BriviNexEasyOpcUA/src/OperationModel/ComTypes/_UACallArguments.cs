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
	/// Holds all arguments needed to call a method in an OPC-UA server.
	/// </summary>
	[CLSCompliant(false)]
	[ComVisible(true)]
	[ContractClass(typeof(_UACallArgumentsContract))]
	[Description("Holds all arguments needed to call a method in an OPC-UA server.")]
	[Guid("06EECC23-3211-48FB-B2AC-8C40396703B5")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(ComInterfaceKind.Definition)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UANodeArguments))]
	public interface _UACallArguments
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
			// DispId(0) makes this the default member, so a script that uses the object where a
			// value is expected gets this string. It is read-only and may be null.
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
			// State is carried with the operation and has no null check. Anything, including null,
			// may be stored here.
			[Description("An arbitrary object associated with the operation.")]
			get;
			// The setter accepts null. SetState below does the same job as a method call, for
			// clients that cannot assign properties.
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
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.EndpointDescriptor" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UAEndpointDescriptor EndpointDescriptor
		{
			// The Description on the getter is the text that COM browsers and type-library tools
			// show for this property.
			[Description("Contains the endpoint descriptor, i.e. the data defining a connection to the OPC-UA Server (mainly, its URL string).")]
			get;
			// Assigning null throws ArgumentNullException, as the InvalidValue attribute declares.
			// The getter is therefore never expected to return null.
			set;
		}

		/// <summary>
		/// A descriptor of a node in a server's address space.
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.NodeDescriptor" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UANodeDescriptor NodeDescriptor
		{
			// The Description on the getter is the text shown to COM clients for this property.
			[Description("A descriptor of a node in a server's address space.")]
			get;
			// Assigning null throws ArgumentNullException. This descriptor names the object node,
			// while MethodNodeDescriptor separately names the method to invoke on it.
			set;
		}

		/// <summary>
		/// Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.InputArguments" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		object[] InputArguments
		{
			// Its count and element types must match what the method on the server expects. The
			// server, not this object, checks that.
			[Description("Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.")]
			get;
			// This setter is marked as not usable from VB6, because an array cannot be assigned
			// there this way. VB6 callers use SetInputArguments instead, which takes the array by
			// reference. Setting null throws ArgumentNullException.
			[VB6Compatible(false)]
			set;
		}

		/// <summary>
		/// Specifies the type codes that should be used when passing the input arguments to the server.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.InputTypeCodes" />
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		[CanBeNull]
		object[] InputTypeCodes
		{
			// This may be null. It is one of three optional ways to give input types, alongside
			// InputTypeFullNames and InputTypes, and each is a parallel array to InputArguments.
			[Description("Specifies the type codes that should be used when passing the input arguments to the server.")]
			get;
			// This setter is not usable from VB6. SetInputTypeCodes offers the same assignment by
			// reference.
			[VB6Compatible(false)]
			set;
		}

		/// <summary>
		/// The fully qualified names of the input argument types.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.InputTypeFullNames" />
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		[CanBeNull]
		object[] InputTypeFullNames
		{
			// This may be null. Its elements are type names as strings, meant as the parallel
			// counterpart to InputArguments.
			[Description("The fully qualified names of the input argument types.")]
			get;
			// This setter is not usable from VB6. SetInputTypeFullNames takes a string array
			// instead, but that method is also marked as not usable from VBScript.
			[VB6Compatible(false)]
			set;
		}

		/// <summary>
		/// Specifies the types that should be used when passing the input arguments to the server.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.InputTypes" />
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
		[CanBeNull]
		object[] InputTypes
		{
			// This may be null. Its elements are meant to be System.Type objects that pair up with
			// InputArguments by index.
			[Description("Specifies the types that should be used when passing the input arguments to the server.")]
			get;
			// This setter is not usable from VB6. SetInputTypes takes a Type array by reference,
			// and that method is not usable from VBScript.
			[VB6Compatible(false)]
			set;
		}

		/// <summary>
		/// Method Node Id. Identifies the method node in OPC server's address space.
		/// </summary>
		/// <notnull />
		/// <exception cref="T:System.ArgumentNullException">
		/// <para> Cannot set the value to a null reference (Nothing in Visual Basic).</para>
		/// </exception>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.MethodNodeDescriptor" />
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		UANodeDescriptor MethodNodeDescriptor
		{
			// Assigning null throws ArgumentNullException. This must name the method node itself,
			// not the object that NodeDescriptor names.
			[Description("Method Node Id. Identifies the method node in OPC server's address space.")]
			get;
			// This is set together with NodeDescriptor. The call needs both the object node and
			// the method node.
			set;
		}

		/// <summary>
		/// Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.InputArguments" />
		[Description("Array of input arguments to the method call. The number of arguments and their types must conform to the method's requirements.")]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		void SetInputArguments([NotNull] ref object[] inputArguments);

		/// <summary>
		/// Specifies the type codes that should be used when passing the input arguments to the server.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.InputTypeCodes" />
		[Description("Specifies the type codes that should be used when passing the input arguments to the server.")]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		void SetInputTypeCodes([CanBeNull] ref object[] inputTypeCodes);

		/// <summary>
		/// The fully qualified names of the input argument types.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.InputTypeFullNames" />
		[Description("The fully qualified names of the input argument types.")]
		[VBScriptCompatible(false)]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		void SetInputTypeFullNames([CanBeNull] ref string[] inputTypeFullNames);

		/// <summary>
		/// Specifies the types that should be used when passing the input arguments to the server.
		/// </summary>
		/// <seealso cref="BriviNex.EasyOpc.UA.OperationModel.UACallArguments.InputTypes" />
		[Description("Specifies the types that should be used when passing the input arguments to the server.")]
		[VBScriptCompatible(false)]
		[SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference", MessageId = "0#")]
		void SetInputTypes([CanBeNull] ref System.Type[] inputTypes);
	}
}
