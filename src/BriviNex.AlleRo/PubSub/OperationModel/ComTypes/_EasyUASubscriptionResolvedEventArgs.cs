/*
 * Declares the COM-visible, IUnknown-based contract for the event data passed when a dataset
 * subscription is resolved. It exposes the standard object members for COM callers, a default
 * display string, a read/write dataset subscription descriptor and a clone method.
 */
#pragma warning disable 1591 // Missing XML comment

namespace BriviNex.EasyOpc.UA.PubSub.OperationModel.ComTypes
{
	[System.CLSCompliant(false)]
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.ComponentModel.Description(@"Provides data for the IEasyUASubscriber.SubscriptionResolved event.")]
	[System.Runtime.InteropServices.Guid("948E4C59-9521-4D4F-8355-5A9A4869C39A")]
	[BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dispatch)]
	[System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface _EasyUASubscriptionResolvedEventArgs
	{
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
		/// DispId 0 makes this the default member for late-bound access, and the attribute routes
		/// it to object.ToString.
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
		/// Both get and set are exposed, and the not-null declaration applies to values passed
		/// either way.
		/// </summary>
		[JetBrains.Annotations.NotNull]
		BriviNex.EasyOpc.UA.PubSub.UADataSetSubscriptionDescriptor DataSetSubscriptionDescriptor
		{
			[System.ComponentModel.Description(@"Contains information needed to subscribe to a dataset.")]
			get;
			set;
		}

		/// <summary>
		/// Returns a separate copy typed as object, so COM callers can change it without altering
		/// this instance.
		/// </summary>
		[System.ComponentModel.Description(@"Creates a new object that is a copy of the current instance.")]
		[JetBrains.Annotations.NotNull]
		object Clone();
	}
}
