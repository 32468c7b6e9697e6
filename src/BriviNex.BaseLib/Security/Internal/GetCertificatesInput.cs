using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Security.Internal
{
	[Serializable]
	[ComVisible(false)]
	[Designable(false)]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[InheritTesters(false)]
	public class GetCertificatesInput: Info
	{
	#region Construction

		public GetCertificatesInput([NotNull] object sender, [NotNull] object target)
		{
			Always.RequiresNotNull(sender, nameof(sender));
			Always.RequiresNotNull(target, nameof(target));

			Sender = sender;
			Target = target;
		}

		public GetCertificatesInput([NotNull] GetCertificatesInput getCertificatesInput)
			: this(Always.PassThroughNonNull(getCertificatesInput, nameof(getCertificatesInput)).Sender,
				Always.PassThroughNonNull(getCertificatesInput, nameof(getCertificatesInput)).Target)
		{
		}

		protected GetCertificatesInput([NotNull] SerializationInfo info, StreamingContext context)
			: base(Always.PassThroughNonNull(info, nameof(info)), context)
		{
			Sender = info.GetObjectNotNull(nameof(Sender));
			Target = info.GetObjectNotNull(nameof(Target));
		}

	#endregion

	#region Public Operators

		public static bool operator ==([CanBeNull] GetCertificatesInput left, [CanBeNull] GetCertificatesInput right)
		{
			return Equals(left, right);
		}

		public static bool operator !=([CanBeNull] GetCertificatesInput left, [CanBeNull] GetCertificatesInput right)
		{
			return !Equals(left, right);
		}

	#endregion

	#region Public Properties

		/// <summary>
		/// Sender.
		/// </summary>
		[NotNull]
		public object Sender
		{
			get;
		}

		/// <summary>
		/// Target.
		/// </summary>
		[NotNull]
		public object Target
		{
			get;
		}

	#endregion

	#region Overridden Implementation of Info

#if NETFRAMEWORK || NETCOREAPP
		/// <summary>
		/// Indicates whether the current object is equal to another object of the same type.
		/// </summary>
		/// <param name="obj">An <see cref="T:System.Object"></see> to compare with this instance.</param>
		/// <returns>
		/// true if <paramref name="obj"/> and this instance are the same type and represent the same value; otherwise, false.
		/// </returns>
#endif
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return Equals((GetCertificatesInput) obj);
		}

#if NETFRAMEWORK || NETCOREAPP
		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures such as a hash table.
		/// </returns>
#endif
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = base.GetHashCode();
				hashCode = (hashCode * 397) ^ Sender.GetHashCode();
				hashCode = (hashCode * 397) ^ Target.GetHashCode();
				return hashCode;
			}
		}

#if NETFRAMEWORK || NETCOREAPP
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		/// <filterpriority>2</filterpriority>
#endif
		public override object Clone() => DeepClone();

#if NETFRAMEWORK || NETCOREAPP
		/// <summary>
		/// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
		/// </summary>
		/// <param name="info">The target object to populate with data.</param>
		/// <param name="context">The destination for this serialization.</param>
		/// <exception cref="System.Security.SecurityException">Caller does not have the required permission.</exception>
#endif
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			Always.RequiresNotNull(info, nameof(info));
			base.GetObjectData(info, context);
			info.AddValue(nameof(Sender), Sender);
			info.AddValue(nameof(Target), Target);
		}

	#endregion

	#region Overridden Internal Implementation of Info

		protected bool Equals([NotNull] GetCertificatesInput other)
		{
			Always.RequiresNotNull(other, nameof(other));

			if (!base.Equals(other))
				return false;
			if (!Sender.Equals(other.Sender))
				return false;
			if (!Target.Equals(other.Target))
				return false;
			return true;
		}

	#endregion

	#region Private Methods

		[NotNull]
		private GetCertificatesInput DeepClone() => new GetCertificatesInput(this);

	#endregion
	}
}
