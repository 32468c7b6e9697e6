using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.EasyOpc.UA.PubSub.ComTypes
{
#pragma warning disable 1591 // Disable missing XML comment warning
	/// <summary>
	/// Descriptor for a group, exposed to COM. It carries only the members of the base object
	/// descriptor, repeated here for the COM vtable. Their order must match the interface layout
	/// that COM clients compiled against.
	/// </summary>
	[CLSCompliant(false), ComVisible(true)]
	[Guid("8E321A5D-6680-46CC-8980-565AF063C7BB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), InterfaceKind(ComInterfaceKind.Specific)]
	[MembersFrom(typeof(_UAPubSubObjectDescriptor))]
	[Description("Descriptor for a PubSub group (using physical or logical information).")]
	public interface _UAPubSubGroupDescriptor
	{
		/// <summary>
		///   Returns a string that represents the current object.
		/// </summary>
		/// <returns>
		///   A string that represents the current object.
		/// </returns>
		[NotNull]
		[Description("Returns a string that represents the current object.")]
#pragma warning disable 109
		new string ToString();
#pragma warning restore 109

		/// <summary>
		///   Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <returns>
		///   true if the specified object is equal to the current object; otherwise, false.
		/// </returns>
		[Description("Determines whether the specified object is equal to the current object.")]
		new bool Equals([CanBeNull] object obj);

		/// <summary>
		///   Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		///   A hash code for the current object.
		/// </returns>
		[Description("Returns a hash code for the current object.")]
		new int GetHashCode();

		/// <summary>
		///   Gets the <see cref="System.Type"/> of the current instance.
		/// </summary>
		/// <returns>
		///   The <see cref="System.Type"/> instance that represents the exact runtime type of the current instance.
		/// </returns>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[ThrowsNothing]
#pragma warning disable 109
		new Type GetType();
#pragma warning restore 109

		/// <summary>
		///   The display string for the current object.
		/// </summary>
		[CanBeNull]
		[ImplementedThrough(typeof(object), "ToString")]
		[DispId(0)]
		string DisplayString
		{
			// DispId 0 makes this the default member for late-bound COM callers. It is backed by
			// object.ToString.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		///   Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		///   A new object that is a copy of the current instance.
		/// </returns>
		[NotNull]
		[Description("Creates a new object that is a copy of the current instance.")]
		object Clone();

		/// <summary>
		///   Specifies additional properties for the configured PubSub object.
		/// </summary>
		[NotNull]
		UAKeyValueDictionary CustomPropertyValueDictionary
		{
			[Description("Specifies additional properties for the configured PubSub object.")]
			get;
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether there is a logical name configured.
		/// </summary>
		bool HasName
		{
			// This is true when a logical name is set, meaning the group can be identified by name
			// and resolved later.
			[Description("Determines whether there is a logical name in this PubSub object descriptor.")]
			get;
		}

		/// <summary>
		///   Determines whether this object represents a null PubSub object descriptor.
		/// </summary>
		bool IsNull
		{
			// A null descriptor is a real instance that means no group was specified. Check this
			// property instead of comparing the reference with null.
			[Description("Determines whether this object represents a null PubSub object descriptor.")]
			get;
		}

		/// <summary>
		///   The logical name of the PubSub Object.
		/// </summary>
		[NotNull]
		string Name
		{
			[Description("The logical name of the PubSub object, if available.")]
			get;
			// The setter takes null while the getter is NotNull, so null clears the name rather
			// than being stored.
			[param: CanBeNull]
			// ReSharper disable once PropertyCanBeMadeInitOnly.Global
			set;
		}

		/// <summary>
		///   Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.
		/// </summary>
		[Description("Determines whether this PubSub object descriptor is strictly physical with specified transport profile URI string.")]
		bool IsStrictlyPhysical([CanBeNull] string transportProfileUriString, bool assumeTopicTree);

		/// <summary>
		///   Physicalizes the PubSub object descriptor, by removing the logical information from it.
		/// </summary>
		/// <exception cref="InvalidOperationException">When operation is not supported in certain variant of the Basic Library.</exception>
		[Description("Physicalizes the PubSub object descriptor, by removing the logical information from it.")]
		[Throws(typeof(InvalidOperationException))]
		void Physicalize([CanBeNull] string transportProfileUriString, bool assumeTopicTree, bool force);

		/// <summary>
		///   Determines whether this PubSub object requires a resolution (in order to obtain the necessary physical information) with specified transport profile URI string.
		/// </summary>
		[Description("Determines whether this PubSub object requires a resolution (in order to obtain the necessary physical information) with specified transport profile URI string.")]
		bool RequiresResolution([CanBeNull] string transportProfileUriString, bool assumeTopicTree);
	}
#pragma warning restore 1591
}
