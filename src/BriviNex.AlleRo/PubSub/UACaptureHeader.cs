using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.PubSub.Services;

// ReSharper disable DeclarativeAttributeFromInterface

namespace BriviNex.EasyOpc.UA.PubSub
{
	/// <summary>
	/// Contains header information of the received PubSub capture.
	/// </summary>
	[Description("Contains header information of the received PubSub capture.")]
	[DisplayName("OPC-UA Capture Header")]
	[Serializable, ComVisible(false)]
	public class UACaptureHeader : UAPubSubHeader, IComparable<UACaptureHeader>
	{
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public UACaptureHeader()
		{
		}

		/// <summary>
		/// A copy constructor that initializes based on an existing different object.
		/// </summary>
		/// <param name="captureHeader">An existing object to copy.</param>
		public UACaptureHeader([NotNull] UACaptureHeader captureHeader)
			: base(Always.PassThroughNonNull(captureHeader, nameof(captureHeader)))
		{
			// The base class copies the header fields, and only the capture type is added here. A
			// subclass instance passed in is copied as a plain UACaptureHeader.
			this.CaptureType = captureHeader.CaptureType;
		}

		/// <summary>
		/// A copy constructor that initializes based on an existing PUB/SUB header.
		/// </summary>
		/// <param name="pubSubHeader">An existing PUB/SUB header.</param>
		public UACaptureHeader([NotNull] UAPubSubHeader pubSubHeader)
			: base(Always.PassThroughNonNull(pubSubHeader, nameof(pubSubHeader)))
		{
		}

		/// <summary>
		/// A copy constructor that initializes based on an existing PUB/SUB locators.
		/// </summary>
		/// <param name="pubSubLocators">An PUB/SUB locators.</param>
		public UACaptureHeader([NotNull] UAPubSubLocators pubSubLocators)
			: base(Always.PassThroughNonNull(pubSubLocators, nameof(pubSubLocators)))
		{
		}

		/// <summary>
		/// A protected constructor that takes serialized data.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		protected UACaptureHeader([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			// The name must match the one written in GetObjectData. If either one is renamed,
			// deserializing older data fails.
			this.CaptureType = info.GetObject<UAPubSubCaptureTypes>("CaptureType");
		}

		#endregion

		#region Comparison Operators

		/// <summary>
		/// Returns a Boolean value indicating whether two given objects are equal.
		/// </summary>
		public static bool operator ==([CanBeNull] UACaptureHeader left, [CanBeNull] UACaptureHeader right) => object.Equals(left, right);

		/// <summary>
		/// Returns a Boolean value indicating whether two given objects are not equal.
		/// </summary>
		public static bool operator !=([CanBeNull] UACaptureHeader left, [CanBeNull] UACaptureHeader right) => !object.Equals(left, right);

		#endregion

		/// <summary>
		/// Gets a new instance that contains only default values.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		public static UACaptureHeader Null => new UACaptureHeader();

		// --------------------------------------------------------------------

		/// <summary>
		/// Gets or sets the type of capture described in this capture header.
		/// </summary>
		[DefaultValue(UAPubSubCaptureTypes.None)]
		[Description("The type of capture in this OPC UA capture header.")]
		[DisplayName("Capture Type")]
		[PropertyBehavior(true)]
		public UAPubSubCaptureTypes CaptureType { get; set; }

		/// <summary>
		/// Returns a Boolean value indicating whether this instance and another object are equal.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>True if the instances are equal, false otherwise.</returns>
		public override bool Equals(object obj)
		{
			// The order of checks matters: null first, then the identity shortcut, then an exact
			// type match so that derived types never compare equal to this type.
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != this.GetType()) return false;
			return this.Equals((UACaptureHeader)obj);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// The hash code for this instance.
		/// </returns>
		public override int GetHashCode()
		{
			// Uses the same members as Equals, the base header and the capture type, so equal
			// headers hash alike.
			return
				this.CaptureType.GetHashCode() ^
				base.GetHashCode();
		}

		/// <summary>
		/// Returns a string that represents this instance.
		/// </summary>
		/// <remarks>
		/// This method is meant to produce a friendly output suitable for debugging.
		/// The output format is not guaranteed to remain compatible between versions of the library.
		/// </remarks>
		/// <returns>
		/// A string that represents this instance.
		/// </returns>
		public override String ToString()
		{
			string captureTypeString = this.CaptureType.ToString();
			string pubSubHeaderString = base.ToString();

			// When the base header has no text, only the capture type is shown, with no dangling
			// separator.
			if (!string.IsNullOrEmpty(pubSubHeaderString))
				return captureTypeString + "; " + pubSubHeaderString;

			return captureTypeString;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>The cloned instance.</returns>
		public override Object Clone()
		{
			// Clone always returns a new UACaptureHeader built by the copy constructor, so a
			// derived class must override Clone to keep its own type.
			return DeepClone();
		}

		/// <summary>
		/// Function for <see cref="IComparable{T}" />.
		/// </summary>
		public int CompareTo([CanBeNull] UACaptureHeader other)
		{
			// Any instance sorts after null.
			if (other is null)
				return 1;

			// Capture type is the primary sort key, and the base header fields only break ties.
			int captureTypeComparison = this.CaptureType.CompareTo(other.CaptureType);
			if (captureTypeComparison != 0) return captureTypeComparison;

			return base.CompareTo(other);
		}

		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> instance with the information
		/// that is required to serialize this instance.
		/// </summary>
		[Throws(typeof(ArgumentNullException))]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The null check runs before the base call, so a null info fails with this argument
			// name.
			Always.RequiresNotNull(info, nameof(info));
			base.GetObjectData(info, context);
			// This key must match the one read in the serialization constructor.
			info.AddValue("CaptureType", this.CaptureType);
		}

		/// <summary>
		/// Function for IEquatable[T].
		/// </summary>
		protected bool Equals([NotNull] UACaptureHeader other)
		{
			// The public Equals only calls this after checking for null and an exact type match.
			// Direct callers must still pass a non-null header.
			Always.RequiresNotNull(other, nameof(other));
			return base.Equals(other) && this.CaptureType == other.CaptureType;
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns>The cloned instance.</returns>
		[NotNull]
		private UACaptureHeader DeepClone() => new UACaptureHeader(this);
	}
}
