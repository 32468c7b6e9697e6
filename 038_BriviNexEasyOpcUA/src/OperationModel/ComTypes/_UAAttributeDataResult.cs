namespace BriviNex.EasyOpc.UA.OperationModel.ComTypes
{
	#region using directives

	using System;
	using System.ComponentModel;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using Annotations = JetBrains.Annotations;

	using BriviNex.BaseLib.Annotations;
	using BriviNex.BaseLib.OperationModel.ComTypes;
	using BriviNex.BaseLib.Testing;

	#endregion

	// ReSharper disable InconsistentNaming

	/// <summary>
	/// Holds result of a Read operation, i.e. the data obtained for an attribute of a node in OPC-UA Server's address space.
	/// </summary>
	[ComVisible(true), CLSCompliant(false)]
	[Guid("3CF81E46-6344-41F8-9DB2-59DB25E04959")]
	[Description("Holds result of a Read operation, i.e. the data obtained for an attribute of a node in OPC-UA Server's address space.")]
	[InterfaceKind(ComInterfaceKind.DualInterface)]
	[MembersFrom(typeof(_OperationResult))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	public interface _UAAttributeDataResult
	{
		#region _Object methods

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		[Annotations.CanBeNull]
		[Description("Returns a string that represents the current object.")]
		string ToString();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		[Description("Determines whether the specified object is equal to the current object.")]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		bool Equals([Annotations.CanBeNull] object obj);

		/// <summary>
		/// Returns a hash code for the current object.
		/// </summary>
		[Description("Returns a hash code for the current object.")]
		int GetHashCode();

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

		#region _OperationResult methods

		/// <summary>
		/// Diagnostics information (such as warnings) assembled during the
		/// operation.
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		[SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly")]
		BriviNex.BaseLib.Collections.Specialized.ExceptionCollection Diagnostics { [Description("Diagnostics information (such as warnings) assembled during the operation.")] get; set; }

		/// <summary>
		/// Count of diagnostic information elements
		/// assembled during the operation.
		/// </summary>
		int DiagnosticsCount { [Description("Count of diagnostic information elements assembled during the operation.")] get; }

		/// <summary>
		/// Textual summary of diagnostics information,
		/// one message per line.
		/// </summary>
		[Annotations.NotNull]
		string DiagnosticsSummary { [Description("Textual summary of diagnostics information, one message per line.")] get; }

		/// <summary>
		/// Gets or sets the numerical error code of the error.
		/// </summary>
		int ErrorCode { [Description("Gets or sets the numerical error code of the error.")] get; set; }

		/// <summary>
		/// Gets or sets a message that describes the current exception.
		/// </summary>
		[Annotations.CanBeNull]
		string ErrorMessage { [Description("Gets or sets a message that describes the current exception.")] get; set; }

		/// <summary>
		/// The first line of the error message.
		/// </summary>
		[Annotations.NotNull]
		string ErrorMessageBrief { [Description("The first line of the error message.")] get; }

		/// <summary>
		/// Gets or sets the information about the reason of the failure of the operation.
		/// </summary>
		[Annotations.CanBeNull]
		Exception Exception { [Description("Gets or sets the information about the reason of the failure of the operation.")] get; set; }

		/// <summary>
		/// Gets or sets the arbitrary object associated with the operation.
		/// </summary>
		[Annotations.CanBeNull]
		object State { [Description("Gets or sets the arbitrary object associated with the operation.")] get; set; }

		/// <summary>
		/// Gets indication whether the operation has succeeded.
		/// </summary>
		bool Succeeded { [Description("Gets indication whether the operation has succeeded.")] get; }

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([Annotations.CanBeNull] object state);

		/// <summary>
		/// Throws Exception if it is not a null reference.
		/// </summary>
		[Description("Throws Exception if it is not a null reference.")]
		void ThrowIfFailed();

		#endregion

		/// <summary>
		/// Attribute data: the value of an attribute, together with status code and timestamps.
		/// </summary>
		[Annotations.CanBeNull]
		UAAttributeData AttributeData { [Description("Attribute data: the value of an attribute, together with status code and timestamps.")] get; set; }
	}
}
