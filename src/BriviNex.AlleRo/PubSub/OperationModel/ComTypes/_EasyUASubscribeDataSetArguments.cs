/*
 * Declares the COM-visible, IUnknown-based contract for objects holding subscribe-dataset
 * arguments. It exposes the standard object members, a default display string, two copy methods, a
 * caller-owned state slot and the dataset subscription descriptor. COM clients work with the
 * argument object only through these members.
 */
#pragma warning disable 1591 // Missing XML comment

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes
{
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description(@"Holds all arguments needed to subscribe to a dataset in OPC UA PubSub, possibly including a callback method.")]
	[System.Runtime.InteropServices.Guid("B1AA6506-00C4-481F-9839-771A56C3A70A")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dispatch)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	[BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes._UASubscribeDataSetArguments))]
	public interface _EasyUASubscribeDataSetArguments
	{
		/// <summary>
		/// ToString, Equals, GetHashCode and GetType are declared again here because COM callers
		/// see only interface members. Without them, those callers could not reach the
		/// System.Object methods.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		[System.ComponentModel.Description(@"Returns a string that represents the current object.")]
		string ToString();

		[System.ComponentModel.Description(@"Determines whether the specified object is equal to the current object.")]
		bool Equals([JetBrains.Annotations.CanBeNull] object obj);

		[System.ComponentModel.Description(@"Returns a hash code for the current object.")]
		int GetHashCode();

		[JetBrains.Annotations.CanBeNull]
		[System.ComponentModel.Description(@"Gets the Type of the current instance.")]
		[BriviNex.BaseLib.Annotations.ThrowsNothing]
		System.Type GetType();

		/// <summary>
		/// DispId 0 marks DisplayString as the default member. A late-bound client that reads the
		/// object as a plain value gets this string, which the attribute routes to object.ToString.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		[System.Runtime.InteropServices.DispId(0)]
		[BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(ToString))]
		string DisplayString
		{
			[System.ComponentModel.Description(@"The display string for the current object.")]
			get;
		}

		[System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		object Clone();

		/// <summary>
		/// Holds arbitrary caller data that travels with the arguments. It may be null and is both
		/// readable and writable.
		/// </summary>
		[JetBrains.Annotations.CanBeNull]
		object State
		{
			[System.ComponentModel.Description(@"An arbitrary object associated with the Handle.")]
			get;
			set;
		}

		/// <summary>
		/// Clone returns a plain object, whereas this copy is typed as the OperationArguments base
		/// class.
		/// </summary>
		[System.ComponentModel.Description(@"Creates a new object that is a memberwise copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		BriviNex.BaseLib.OperationModel.OperationArguments MemberwiseClone();

		[System.ComponentModel.Description(@"Sets an arbitrary object associated with the operation.")]
		void SetState([JetBrains.Annotations.CanBeNull] object state);

		/// <summary>
		/// Declared not-null for both directions, so readers may rely on a descriptor being present
		/// and writers should not assign null.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		BriviNex.EasyOpc.UA.PubSub.UADataSetSubscriptionDescriptor DataSetSubscriptionDescriptor
		{
			[System.ComponentModel.Description(@"Describes the dataset to be subscribed to, in physical or logical terms.")]
			get;
			set;
		}
	}
}
