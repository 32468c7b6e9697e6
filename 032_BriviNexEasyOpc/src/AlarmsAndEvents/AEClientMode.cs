using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpcRaw.AlarmsAndEvents;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// This object is used for providing a client mode as a parameter to AlarmsAndEventsClient or EasyAlarmsAndEventsClient methods.
    /// </summary>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(AEClientMode))]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class AEClientMode : ISerializable
    {
        /// <summary>
        /// Holds an untouched default instance, used as the baseline for deciding whether a
        /// property differs from its default.
        /// </summary>
        [NotNull]
        private readonly IRawAEClientMode _defaultRaw;

        /// <summary>
        /// Holds the current settings that the public members are meant to read and write.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        [NotNull]
        private readonly IRawAEClientMode _raw;

        /// <summary>
        /// The type name of the raw implementation, which is resolved by name at run time rather
        /// than by a compile-time reference.
        /// </summary>
        private const string RawTypeName = "BriviNex.EasyOpcRaw.AlarmsAndEvents.RawAEClientMode";

        /// <summary>
        /// Initializes a new instance of the <see cref="AEClientMode"/> class with default property values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public AEClientMode()
        {
            // The default and current raw objects must be separate instances, so changing the
            // current settings never alters the baseline.
            _defaultRaw = CreateRaw();
            _raw = CreateRaw();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEClientMode"/> class with the specified initial property values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public AEClientMode([NotNull] AEClientMode mode)
            : this()
        {
            // Chaining to the parameterless constructor runs before this check does, so both raw
            // objects already exist by the time mode is validated.
            ContractUtils.RequiresNotNull(mode, "mode");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEClientMode"/> class with the specified <see cref="IRawAEClientMode"/> value.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public AEClientMode([NotNull] IRawAEClientMode raw)
        {
            // This constructor does not chain to this(), so both readonly raw fields stay
            // unassigned here; the object invariant requires them to be non-null.
            ContractUtils.RequiresNotNull(raw, "raw");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEClientMode"/> class from serialization.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected AEClientMode([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // The object is first built with default values through this(), and the serialization
            // info is validated only afterwards.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Gets a copy of the <see cref="AEClientMode"/> class with default parameters.
        /// </summary>
        [NotNull]
        public static AEClientMode Default
        {
            get
            {
                // Callers rely on the NotNull contract here and treat the returned instance as
                // their own copy.
                Contract.Ensures(Contract.Result<AEClientMode>() != null);
                return null;
            }
        }

        /// <summary>
        /// Indicates whether the first <see cref="AEClientMode"/> is equivalent to the second one.
        /// </summary>
        /// <param name="clientMode1">
        /// The first <see cref="AEClientMode"/>.
        /// </param>
        /// <param name="clientMode2">
        /// The second <see cref="AEClientMode"/>.
        /// </param>
        /// <returns>
        /// True if the instances are equal, false if not.
        /// </returns>
        public static bool operator ==([CanBeNull] AEClientMode clientMode1, [CanBeNull] AEClientMode clientMode2)
        {
            // Covers both the same instance and two nulls, so the later checks never see a case
            // where both sides are null.
            if (ReferenceEquals(clientMode1, clientMode2))
            {
                return true;
            }
            // A null side is never equal to a non-null side; these checks also keep Equals from
            // being called on a null reference.
            if (ReferenceEquals(clientMode1, null)) return false;
            if (ReferenceEquals(clientMode2, null)) return false;

            // Delegate to the Equals method.
            return clientMode1.Equals(clientMode2);
        }

        /// <summary>
        /// Indicates whether the first <see cref="AEClientMode"/> is different from the second one.
        /// </summary>
        /// <param name="clientMode1">
        /// The first <see cref="AEClientMode"/>.
        /// </param>
        /// <param name="clientMode2">
        /// The second <see cref="AEClientMode"/>.
        /// </param>
        /// <returns>
        /// True if the instances are different, false if they are equal.
        /// </returns>
        public static bool operator !=([CanBeNull] AEClientMode clientMode1, [CanBeNull] AEClientMode clientMode2)
        {
            // Defined through == so that the two operators can never disagree.
            return !(clientMode1 == clientMode2);
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// Copies to other <see cref="AEClientMode"/> instance.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public void CopyTo([NotNull] AEClientMode target)
        {
            // Overwrites the target with this instance's settings; target must not be null.
            ContractUtils.RequiresNotNull(target, "target");
        }

        /// <summary>
        /// Indicates whether this instance is equal to another specified object.
        /// </summary>
        /// <returns>
        /// True if the objects are equal, False otherwise.
        /// </returns>
        public override bool Equals([CanBeNull] object obj)
        {
            // Comparing exact runtime types keeps equality symmetric between a base instance and a
            // derived one.
            if (ReferenceEquals(null, obj)) return false;
            if (GetType() != obj.GetType()) return false;
            // The cast is safe because the runtime types were just checked to be identical.
            return MembersEqual((AEClientMode) obj);
        }

        /// <summary>
        /// Returns a hash code for this value.
        /// </summary>
        /// <returns>
        /// Hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // A constant hash is consistent with any equality definition, but it puts every
            // instance in the same hash bucket.
            return 0;
        }

        /// <summary>
        /// Creates an instance of the underlying raw object
        /// </summary>
        [NotNull]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        protected virtual IRawAEClientMode CreateRaw()
        {
            // Overrides must return a fresh, non-null raw object on every call, because both
            // constructors call it twice and the invariant requires non-null fields.
            Contract.Ensures(Contract.Result<IRawAEClientMode>() != null);
            return null;
        }

        /// <summary>
        /// Returns whether the members are equal between two objects.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool MembersEqual([NotNull] AEClientMode clientMode)
        {
            // Subclasses comparing extra members should call this with an instance already known
            // to be of the same type.
            ContractUtils.RequiresNotNull(clientMode, "clientMode");
            return false;
        }

        #region Properties

        /// <summary>
        /// Holds the raw object that holds all the default parameters for this class.
        /// </summary>
        [NotNull]
        internal IRawAEClientMode DefaultRaw
        {
            get
            {
                // Internal consumers use this as the read-only baseline and must not modify it.
                Contract.Ensures(Contract.Result<IRawAEClientMode>() != null);
                return null;
            }
        }

        /// <summary>
        /// Gets the underlying <see cref="IRawAEClientMode"/> object.
        /// </summary>
        [NotNull]
        internal IRawAEClientMode Raw
        {
            get
            {
                // Internal callers pass this object to the raw layer; it must not be null.
                Contract.Ensures(Contract.Result<IRawAEClientMode>() != null);
                return null;
            }
        }
        #endregion // Properties

        #region ObjectInvariant
        /// <summary>
        /// Checked by the contract rewriter on exit from every public member, so any constructor or
        /// method that leaves a raw field null will fail here.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_defaultRaw != null);
            Contract.Invariant(_raw != null);
        }
        #endregion // ObjectInvariant
    }
}
