/*
 * Wraps an SDK encodeable object so that equality and hashing follow the wrapped value. The Equals
 * override delegates to the SDK's IsEqual, and the == and != operators route through it.
 */
using JetBrains.Annotations;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk
{
	#region Class UASdkEncodable

	/// <summary>
	/// An object conforming to the encoding requirements of the SDK.
	/// </summary>
	internal class UASdkEncodable : UAEncodable
	{
		#region Private Methods
		protected bool Equals([NotNull] UASdkEncodable other)
		{
			return Encodeable.IsEqual(other.Encodeable);
		}

		[MustUseReturnValue]
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// Exact runtime type match, so a derived wrapper never equals a base-class wrapper
			// holding the same value.
			if (obj.GetType() != GetType())
				return false;
			return Equals((UASdkEncodable) obj);
		}

		[MustUseReturnValue]
		public override int GetHashCode()
		{
			// Hashes only the wrapped type id, so equal values still share a hash; a null id gives
			// 0.
			return Encodeable.TypeId?.GetHashCode() ?? 0;
		}

		[MustUseReturnValue]
		public static bool operator ==([CanBeNull] UASdkEncodable left, [CanBeNull] UASdkEncodable right)
		{
			// Static object.Equals handles null on either side, then calls the override above.
			return Equals(left, right);
		}

		[MustUseReturnValue]
		public static bool operator !=([CanBeNull] UASdkEncodable left, [CanBeNull] UASdkEncodable right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Public and Internal Methods
		public UASdkEncodable([NotNull] IEncodeable encodeable)
		{
			Encodeable = encodeable;
		}
		#endregion

		#region Public and Internal Properties
		[NotNull]
		public IEncodeable Encodeable { get; }
		#endregion

	}
	#endregion
}
