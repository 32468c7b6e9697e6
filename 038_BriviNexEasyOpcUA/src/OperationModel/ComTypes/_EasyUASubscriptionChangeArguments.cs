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
	using BriviNex.BaseLib.OperationModel.ComTypes;
	using BriviNex.BaseLib.Testing;

	#endregion

	// ReSharper disable InconsistentNaming

	/// <summary>
	/// Contains arguments describing how the OPC-UA monitoring item subscription should be changed.
	/// </summary>
	[ComVisible(true), CLSCompliant(false)]
	[Guid("1B51E462-0760-4A19-8BDA-21AB5A5BA428")]
	[Description("Contains arguments describing how the OPC-UA monitoring item subscription should be changed.")]
	[InterfaceKind(ComInterfaceKind.DualInterface)]
	[MembersFrom(typeof(_HandleArguments))]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[ContractClass(typeof(_EasyUASubscriptionChangeArgumentsContract))]
	public interface _EasyUASubscriptionChangeArguments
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
		/// An arbitrary object associated with the <see cref="Handle"/>.
		/// </summary>
		[Annotations.CanBeNull]
		object State { [Description("An arbitrary object associated with the Handle.")] get; set; }

		/// <summary>
		/// Sets an arbitrary object associated with the operation.
		/// </summary>
		[Description("Sets an arbitrary object associated with the operation.")]
		void SetState([Annotations.CanBeNull] object state);

		#endregion

		#region _HandleArguments methods

		/// <summary>
		/// Gets or sets the integer handle that is an argument to the operation.
		/// </summary>
		int Handle { [Description("Gets or sets the integer handle that is an argument to the operation.")] get; set; }
		#endregion

		#region _EasyUASubscriptionChangeArguments methods

		/// <summary>
		/// When set, a ConditionRefresh will be automatically performed when needed to keep the condition
		/// information up-to-date.
		/// </summary>
		[SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ConditionRefresh")]
		bool AutoConditionRefresh { [Description("When set, a ConditionRefresh will be automatically performed when needed to keep the condition information up-to-date.")] get; set; }

		/// <summary>
		/// Contains new monitoring parameters (such as the sampling interval, and optional data change filter).
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		UAMonitoringParameters MonitoringParameters { [Description("Contains new monitoring parameters (such as the sampling interval, and optional data change filter).")] get; set; }

		/// <summary>
		/// Contains new subscription parameters (such as the publishing interval).
		/// </summary>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[Annotations.NotNull]
		UASubscriptionParameters SubscriptionParameters { [Description("Contains new subscription parameters (such as the publishing interval).")] get; set; }

		#endregion
	}
}
