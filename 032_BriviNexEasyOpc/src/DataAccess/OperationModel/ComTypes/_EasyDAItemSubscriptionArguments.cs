using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes
{
	/// <summary>
	/// Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments to subscription operation.
	/// </summary>
	[ComVisible(true)]
	[CLSCompliant(false)]
	[Description("Holds an OPC server and item descriptor, and OPC group parameters, and possibly a callback method, as arguments to subscription operation.")]
	[InterfaceKind(ComInterfaceKind.DualInterface)]
	[ContractClass(typeof(EasyDAItemSubscriptionArgumentsContract))]
	[MembersFrom(typeof(_DAItemGroupArguments))]
	[Guid("9745195E-AA4E-4810-9025-2105D6F45DCA")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix",
		MessageId = "I")]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	public interface _EasyDAItemSubscriptionArguments
	{
		#region Properties

		#region Interface Object

		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		/// <returns>The exact runtime type of the current instance.</returns>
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
		string DisplayString { [Description("The display string for the current object.")] get; }

		#endregion

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns><see cref="Object"/>. New object that is a copy of this instance.</returns>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		object Clone();
		#endregion
		#region Interface _OperationArguments
		/// <summary>
		/// An arbitrary object associated with the operation.
		/// </summary>
		[CanBeNull]
		object State { [Description("An arbitrary object associated with the operation.")] get; set; }

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		/// <param name="state">Object to store in the State property.</param>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([CanBeNull] object state);

		#endregion

		#region Interface _EasyDAItemSubscriptionArguments

		/// <summary>
		/// Gets or sets the OPC server descriptor that is an argument to the operation.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">value == null</exception>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		ServerDescriptor ServerDescriptor { [Description("Gets or sets the OPC server descriptor that is an argument to the operation.")] get; set; }

		/// <summary>
		/// Gets or sets the OPC item descriptor that is an argument to the operation.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">value == null</exception>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		DAItemDescriptor ItemDescriptor { [Description("Gets or sets the OPC item descriptor that is an argument to the operation.")] get; set; }

		/// <summary>
		/// Gets or sets the OPC group parameters that are an argument to the operation.
		/// </summary>
		/// <exception cref="T:System.ArgumentNullException">value == null</exception>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		DAGroupParameters GroupParameters { [Description("Gets or sets the OPC group parameters that are an argument to the operation.")] get; set; }

		#endregion
	}
}
