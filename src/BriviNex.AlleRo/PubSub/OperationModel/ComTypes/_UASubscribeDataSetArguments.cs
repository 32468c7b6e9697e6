#pragma warning disable 1591 // Missing XML comment

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes
{
	/// <summary>
	/// Base COM interface for subscribe arguments without a callback. It takes its members from
	/// _OperationArguments and adds DataSetSubscriptionDescriptor.
	/// </summary>
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description(@"Holds all arguments needed to subscribe to a dataset in OPC UA PubSub.")]
	[System.Runtime.InteropServices.Guid("B52904E1-6EE9-4AAE-868D-7C63DB6E5F7D")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dispatch)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.OperationModel.ComTypes._OperationArguments))]
	public interface _UASubscribeDataSetArguments
	{
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description(@"Returns a string that represents the current object.")]
		string ToString();

		[System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
		bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		[System.ComponentModel.Description(@"Returns a hash code for the current object.")]
		int GetHashCode();

		/// <summary>
		/// GetType is annotated ThrowsNothing but also CanBeNull, so COM callers should still check
		/// the returned type for null.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
		[BriviNex.BaseLib.Annotations.ThrowsNothing]
		System.Type GetType();

		/// <summary>
		/// DispId 0 makes this the default COM member. It returns the same text as ToString.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[System.Runtime.InteropServices.DispId(0)]
		[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(ToString))]
		string DisplayString
		{
			[System.ComponentModel.Description(@"The display string for the current object.")]
			get;
		}

		/// <summary>
		/// Clone returns plain object, while MemberwiseClone below returns OperationArguments, so
		/// COM callers must cast either result to reach DataSetSubscriptionDescriptor.
		/// </summary>
		[System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		object Clone();

		/// <summary>
		/// State can be written through this setter or through SetState below, and both accept
		/// null.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		object State
		{
			[System.ComponentModel.Description(@"An arbitrary object associated with the Handle.")]
			get;
			set;
		}

		[System.ComponentModel.Description(@"Creates a new object that is a memberwise copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

		[System.ComponentModel.Description(@"Sets an arbitrary object associated with the operation.")]
		void SetState([JetBrains.Annotations.CanBeNull] object state);

		/// <summary>
		/// Annotated NotNull, and it describes the dataset in physical or logical terms.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		BriviNex.EasyOpc.UA.PubSub.UADataSetSubscriptionDescriptor DataSetSubscriptionDescriptor
		{
			[System.ComponentModel.Description(@"Describes the dataset to be subscribed to, in physical or logical terms.")]
			get;
			// The setter lets a client replace the descriptor after the arguments are built. Given
			// the NotNull annotation, it should not be assigned null.
			set;
		}
	}
}
