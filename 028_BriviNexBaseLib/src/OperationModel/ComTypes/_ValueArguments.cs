using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.OperationModel.ComTypes
{
	/// <summary>
	/// Holds arguments of an operation in form of a generic Object value.
	/// </summary>
	[ComVisible(true)]
	[ContractClass(typeof(_ValueArgumentsContract))]
	[Description("Holds arguments of an operation in form of a generic Object value.")]
	[Guid("50E19226-5E5B-4AB8-B9BB-CB5FB3A1C58D")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[MembersFrom(typeof(_OperationArguments))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _ValueArguments
	{
		/// <summary>
		/// Gets the <see cref="T:System.Type"/> of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// DispId(0) makes DisplayString the default member for COM late binding.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of the current instance.
		/// </returns>
		/// <remarks>
		/// <para>
		/// This allows the user to create a new instance into variable of type <see cref="_ValueArguments" />,
		/// without having to know the specific type of the instance.
		/// The New Type will be the same as this object and its value will be a copy of this instance.
		/// The copy is a shallow copy. The value type will be copied but the reference type will be shared.
		/// </para>
		/// <para>
		/// The current design does not always create a proper copy.
		/// </para>
		/// </remarks>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// An arbitrary object associated with the Handle.
		/// </summary>
		[CanBeNull]
		object State
		{
			// State is caller-owned. A clone shares the same referenced object, because the copy
			// is documented as shallow.
			[Description("An arbitrary object associated with the Handle.")]
			get;
			// Script clients assign State through SetState, so both routes should write the same
			// value.
			set;
		}

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		/// <remarks>
		/// This method can be used when late binding from unmanaged code (mainly COM-based languages as VBScript
		/// and JScript), because these languages do not allow to directly address properties with parameterized
		/// setters.
		/// </remarks>
		/// <param name="state">
		/// An arbitrary object associated with the operation.
		/// </param>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		/// <summary>
		/// Gets a generic Object value that is a successful Arguments of the operation.
		/// </summary>
		[CanBeNull]
		object Value
		{
			// Value is an arbitrary object and may be null. Nothing here checks what type it is.
			[Description("Gets a generic Object value that is a successful Arguments of the operation.")]
			get;
			// VBScript cannot assign a value to this property by reference, so it uses SetValue
			// instead. Both must store the value the same way.
			set;
		}

		/// <summary>
		/// Returns the type of the Value, or null if there is no value.
		/// </summary>
		[CanBeNull]
		Type ValueType
		{
			// ValueType is derived from Value and is null when there is no value, so it has no
			// setter.
			[Description("Returns the type of the Value, or null if there is no value.")]
			get;
		}

		/// <summary>
		/// Sets a generic Object value that is a successful Arguments of the operation.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This method provides an alternative way of assigning the <see cref="Value" /> property.
		/// However, its use is necessary in scripting languages that do not support properties but support methods.
		/// In particular, in MS VBScript, properties cannot be assigned a specific value by-reference; however,
		/// methods can.
		/// </para>
		/// </remarks>
		/// <param name="value">
		/// A <see cref="T:System.Object"/> that is the value to be set.
		/// </param>
		/// <seealso cref="Value"/>
		[Description("Sets a generic Object value that is a successful Arguments of the operation.")]
		void SetValue([CanBeNull] object value);
	}
}
