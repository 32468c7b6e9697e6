using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
	/// <summary>
	/// Contains outputs from file system user browsing.
	/// </summary>
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[CLSCompliant(true)]
	[ComVisible(false)]
	[Description("Contains outputs from file system user browsing.")]
	[Designable(false)]
	[InheritTesters(false)]
	[Instances(typeof(FileSystemBrowseOutputs))]
	[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
#pragma warning disable BL0001
	public sealed class FileSystemBrowseOutputs : Info
#pragma warning restore BL0001
	{
		#region Construction

		/// <summary>
		/// Default constructor.
		/// </summary>
		public FileSystemBrowseOutputs()
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public FileSystemBrowseOutputs([NotNull] FileSystemBrowseOutputs browseOutputs)
		{
			// The argument is checked even though there is no state to copy yet, so a null source
			// fails here and not only once fields are added.
			Always.RequiresNotNull(browseOutputs);

			// Empty for now
		}

		/// <summary>
		/// Serialization constructor.
		/// </summary>
		private FileSystemBrowseOutputs([NotNull] SerializationInfo info, StreamingContext context)
			// ReSharper disable once RedundantArgumentDefaultValue
			: base(info.PassThroughNonNull(nameof(info)), context)
		{
			// Empty for now
		}

		#endregion

		#region Public Static Properties

		/// <summary>
		/// Default value.
		/// </summary>
		[NotNull]
		public static FileSystemBrowseOutputs Default => new FileSystemBrowseOutputs();

		#endregion

		#region Operators

		/// <summary>
		/// Determines whether two specified <see cref="FileSystemBrowseOutputs" /> objects have the same value.
		/// </summary>
		/// <param name="left">The first object to compare, or null.</param>
		/// <param name="right">The second object to compare, or null.</param>
		/// <returns>true if the value of left is the same as the value of right; otherwise, false.</returns>
		public static bool operator ==([CanBeNull] FileSystemBrowseOutputs left, [CanBeNull] FileSystemBrowseOutputs right)
		{
			// This calls the static object.Equals, which handles null on either side and then
			// reaches the override below; two nulls compare equal, and null against an instance
			// compares unequal.
			return Equals(left, right);
		}

		/// <summary>
		/// Determines whether two specified <see cref="FileSystemBrowseOutputs" /> objects have different values.
		/// </summary>
		/// <param name="left">The first object to compare, or null.</param>
		/// <param name="right">The second object to compare, or null.</param>
		/// <returns>true if the value of left is different from the value of right; otherwise, false.</returns>
		public static bool operator !=([CanBeNull] FileSystemBrowseOutputs left, [CanBeNull] FileSystemBrowseOutputs right)
		{
			// Defined as the exact negation of the equality operator, so the two operators can
			// never disagree.
			return !Equals(left, right);
		}

		#endregion

		#region Private Methods

		/// <inheritdoc />
		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Checked before the base call so that a null info fails with this class's own null
			// check.
			Always.RequiresNotNull(info);

			// There are no fields of this type to add yet, so only the base class state is
			// written; the private serialization constructor reads back the same state.
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// Provides a deep clone of the instance.
		/// </summary>
		/// <returns>Deep clone of the instance.</returns>
		[NotNull]
		private FileSystemBrowseOutputs DeepClone()
		{
			// Goes through the copy constructor, so any field added later has to be copied there
			// for Clone to stay a deep copy.
			return new FileSystemBrowseOutputs(this);
		}

		/// <summary>
		/// Determines whether this instance and another specified <see cref="FileSystemBrowseOutputs" /> object have the same value
		/// </summary>
		/// <param name="other">An  <see cref="FileSystemBrowseOutputs" /> object to compare to this instance.</param>
		/// <returns>
		/// true if the value of the value parameter is an instance of this type and represents the same value as this instance;
		/// otherwise, false.
		/// </returns>
		private bool Equals([NotNull] FileSystemBrowseOutputs other)
		{
			// Not dependent on other, at least now
			// ReSharper disable once UnusedParameter.Local
			return true;
		}

		#endregion

		#region Public Methods

		/// <summary>Determines whether the specified object is equal to the current object.</summary>
		/// <param name="obj">The object to compare with the current object. </param>
		/// <returns>true if the specified object  is equal to the current object; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			// Instances are never equal to null, which keeps the override consistent with the
			// operators.
			if (obj == null)
				return false;

			if (ReferenceEquals(this, obj))
				return true;

			// An exact type match is required rather than an "is" test, so an object of any other
			// type never counts as equal.
			if (obj.GetType() != GetType())
				return false;

			// Every instance of this type compares equal, because the private overload returns
			// true and there is no state to compare.
			return Equals((FileSystemBrowseOutputs) obj);
		}

		/// <summary>
		/// Serves as a hash function for a particular type. 
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="FileSystemBrowseOutputs" />.
		/// </returns>
		public override int GetHashCode()
		{
			// A constant hash is required here because all instances are equal; if fields are
			// added to Equals, this has to hash them too.
			return 0;
		}

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public override object Clone()
		{
			return DeepClone();
		}

		#endregion
	}
}
