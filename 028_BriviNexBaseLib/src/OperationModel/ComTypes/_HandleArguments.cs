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
	/// Holds an integer handle as an argument to some operation.
	/// </summary>
	/// <remarks>
	/// Application handle is usually returned from an operation such as <c>OpenHandle</c>, and then
	/// passed as an argument to other operations on the same object, such as <c>Read</c> or <c>Close</c>.
	/// </remarks>
	[ComVisible(true)]
	[ContractClass(typeof(_HandleArgumentsContract))]
	[Description("Holds an integer handle as an argument to some operation.")]
	[Guid("AB3E2956-96E8-402F-9042-1612269C93C4")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[MembersFrom(typeof(_OperationArguments))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _HandleArguments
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
			// DisplayString carries DispId(0), so COM and scripting clients that use the object
			// without naming a member reach this getter. Its text may be null, so callers should
			// not assume a printable value.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of the current instance.
		/// </returns>
		[Description("Creates a new object that is a copy of the current instance.")]
		[NotNull]
		object Clone();

		/// <summary>
		/// An arbitrary object associated with the Handle.
		/// </summary>
		[CanBeNull]
		object State
		{
			// State belongs to the caller. The interface never reads it; it only keeps the object
			// with the arguments and returns it unchanged through this getter.
			[Description("An arbitrary object associated with the Handle.")]
			get;
			// Script clients that cannot assign object properties set State through SetState
			// instead. Both paths should leave the same value behind, so change them together.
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
		/// Gets or sets the integer handle that is an argument to the operation.
		/// </summary>
		int Handle
		{
			// The handle is usually the value an earlier call such as OpenHandle returned. Later
			// calls on the same object, such as Read or Close, pass it back.
			[Description("Gets or sets the integer handle that is an argument to the operation.")]
			get;
			// The interface puts no limit on the integer, so zero or a negative number is not
			// rejected here. Any check for a valid handle belongs to the operation that receives
			// it.
			set;
		}
	}
}
