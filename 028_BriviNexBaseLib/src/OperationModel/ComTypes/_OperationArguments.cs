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
	/// Holds arguments of an operation.
	/// </summary>
	[ComVisible(true)]
	[ContractClass(typeof(_OperationArgumentsContract))]
	[Description("Holds arguments of an operation.")]
	[Guid("EEE67FFB-A7B3-43C3-8BD9-47F2805C529A")]
	[InterfaceKind(ComInterfaceKind.Object)]
	[MembersFrom(typeof(BaseLib.ComTypes._Info))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _OperationArguments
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
			// DispId(0) makes this the default member for late-bound clients. Interfaces built
			// with MembersFrom on this one repeat the same accessor, so keep their attributes in
			// step with it.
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
		/// This allows the user to create a new instance into variable of type <see cref="_OperationArguments" />,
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
		/// An arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State
		{
			// State is for the caller's own use and travels with the arguments. Clone is
			// documented as a shallow copy, so a copied instance shares this same referenced
			// object.
			[Description("An arbitrary object associated with the operation.")]
			get;
			// Scripting languages that cannot call property setters go through SetState. The
			// property and the method must therefore write the same storage.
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
	}
}
