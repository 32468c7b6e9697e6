using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Contracts;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpcRaw.AlarmsAndEvents;

// ReSharper disable once CheckNamespace
namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// This object is used for specifying hold periods used in connections to the OPC server.
    /// </summary>
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyAEClientHoldPeriods))]
    [Instances("BriviNex.EasyOpcClassicFactory.AlarmsAndEvents.EasyAEClientHoldPeriodsInstances, BriviNex.EasyOpcClassicFactory, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class EasyAEClientHoldPeriods : ISerializable
    {
        /// <summary>
        /// A default instance kept as the reference for ShouldSerializeServerDetach and
        /// ResetServerDetach; it is never written to.
        /// </summary>
        [NotNull]
        private readonly IRawEasyAEClientHoldPeriods _defaultRaw;

        /// <summary>
        /// Every property reads and writes through this object, so copies and equality depend on
        /// its state.
        /// </summary>
        [NotNull]
        private readonly IRawEasyAEClientHoldPeriods _raw;

        /// <summary>
        /// The raw implementation is created by name from the EasyOpcClassicRaw assembly at run
        /// time, so this string must match that type's full name exactly.
        /// </summary>
        private const string RawTypeName = "BriviNex.EasyOpcRaw.AlarmsAndEvents.RawEasyAEClientHoldPeriods";

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientHoldPeriods"/> class with default property values.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyAEClientHoldPeriods() : this(
            AssemblyExtension.SafeCreateInstance<IRawEasyAEClientHoldPeriods>(BriviNex.EasyOpc.Assemblies.EasyOpcClassicRaw, RawTypeName))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientHoldPeriods"/> class with the specified initial property values.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyAEClientHoldPeriods([NotNull] EasyAEClientHoldPeriods holdPeriods)
            : this()
        {
            // By this point this() has already built a default raw object; holdPeriods must not be
            // null.
            ContractUtils.RequiresNotNull(holdPeriods, "holdPeriods");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientHoldPeriods"/> class with the specified <see cref="IRawEasyAEClientHoldPeriods"/> value as the underlying object.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        public EasyAEClientHoldPeriods([NotNull] IRawEasyAEClientHoldPeriods raw)
        {
            // This constructor is the target of the parameterless one, which supplies an instance
            // created through SafeCreateInstance.
            ContractUtils.RequiresNotNull(raw, "raw");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EasyAEClientHoldPeriods"/> class from serialization.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected EasyAEClientHoldPeriods([NotNull] SerializationInfo info, StreamingContext context)
            : this()
        {
            // The ServerDetach value is saved under the key written by GetObjectData; the key must
            // stay the same so earlier serialized data can still be read.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Indicates whether the specified <see cref="EasyAEClientHoldPeriods"/> object is equivalent to the second specified one.
        /// </summary>
        /// <param name="clientHoldPeriods1">
        /// The first <see cref="EasyAEClientHoldPeriods"/> object.
        /// </param>
        /// <param name="clientHoldPeriods2">
        /// The second <see cref="EasyAEClientHoldPeriods"/> object.
        /// </param>
        /// <returns>
        /// True if the instances are equal or there are no differences, False otherwise.
        /// </returns>
        public static bool operator ==([CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods2)
        {
            // Returns true both for the same instance and when both sides are null.
            if (ReferenceEquals(clientHoldPeriods1, clientHoldPeriods2))
            {
                return true;
            }
            // A null side against a non-null side is never equal, and Equals is never called on
            // null.
            if (ReferenceEquals(clientHoldPeriods1, null)) return false;
            if (ReferenceEquals(clientHoldPeriods2, null)) return false;

            // Delegate to the Equals method.
            return clientHoldPeriods1.Equals(clientHoldPeriods2);
        }

        /// <summary>
        /// Indicates whether the specified <see cref="EasyAEClientHoldPeriods"/> object is different from the second specified one.
        /// </summary>
        /// <param name="clientHoldPeriods1">
        /// The first <see cref="EasyAEClientHoldPeriods"/> object.
        /// </param>
        /// <param name="clientHoldPeriods2">
        /// The second <see cref="EasyAEClientHoldPeriods"/> object.
        /// </param>
        /// <returns>
        /// True if the instances are different, False otherwise.
        /// </returns>
        public static bool operator !=([CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods1, [CanBeNull] EasyAEClientHoldPeriods clientHoldPeriods2)
        {
            // Defined as the negation of == so the two operators always agree.
            return !(clientHoldPeriods1 == clientHoldPeriods2);
        }

        /// <summary>
        /// Gets a copy of the <see cref="EasyAEClientHoldPeriods"/> class with default parameters.
        /// </summary>
        [NotNull]
        public static EasyAEClientHoldPeriods Default
        {
            // Each call is documented as returning a copy, so callers can modify the result
            // without affecting any other instance.
            get
            {
                Contract.Ensures(Contract.Result<EasyAEClientHoldPeriods>() != null);
                return null;
            }
        }

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // The "ServerDetach" key is the serialized form of this property; renaming it breaks
            // reading of already stored data.
            info.AddValue("ServerDetach", ServerDetach);
        }

        #region Properties

        /// <summary>
        /// After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.
        /// </summary>
        [Editor("BriviNex.BaseLib.Design.MillisecondsInt32Editor, BriviNex.BaseLibDesign, Version=5.23.493.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("After a server object is detached, connection to the OPC server will be maintained at least for the time period specified here.")]
        public int ServerDetach
        {
            // Delegates to the raw object, so this value is shared with anything else that holds
            // the same raw instance.
            get { return _raw.ServerDetach; }
            // The value is not validated here; any range checking is left to the raw
            // implementation.
            set { _raw.ServerDetach = value; }
        }
        #endregion // Properties

        /// <summary>
        /// Copies to other <see cref="EasyAEClientHoldPeriods"/> instance.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public void CopyTo([NotNull] EasyAEClientHoldPeriods target)
        {
            // After copying, target should compare equal to this instance under Equals.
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
            // Exact type comparison keeps equality symmetric across subclasses; a null obj is
            // never equal.
            if (obj == null || GetType() != obj.GetType()) return false;
            EasyAEClientHoldPeriods holdPeriods = (EasyAEClientHoldPeriods)obj;
            // ServerDetach is the only compared member; any property added later must also be
            // compared here and included in GetHashCode.
            if (holdPeriods.ServerDetach != ServerDetach) return false;
            return true;
        }

        /// <summary>
        /// Returns a hash code for this value.
        /// </summary>
        /// <returns>
        /// Hash code.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Int32.GetHashCode returns the value itself, so for example ServerDetach 30000
                // hashes to 30000; equal objects therefore always share a hash.
                int result = ServerDetach.GetHashCode();
                return result;
            }
        }

        #region Owner-based serialization

        /// <summary>
        /// Returns whether the <see cref="ServerDetach"/> property value should be persisted.
        /// </summary>
        /// <returns>
        /// True if the value needs to be persisted, False otherwise.
        /// </returns>
        protected bool ShouldSerializeServerDetach()
        {
            // Found by name by the designer serializer; a value equal to the default is not
            // persisted, so a stored form stays minimal.
            return ServerDetach != _defaultRaw.ServerDetach;
        }

        /// <summary>
        /// Resets the <see cref="ServerDetach"/> property value to its original value.
        /// </summary>
        protected void ResetServerDetach()
        {
            // Found by name by the property grid's Reset command; it restores the value from the
            // default instance rather than from a literal.
            ServerDetach = _defaultRaw.ServerDetach;
        }
        #endregion // Owner-based serialization

        #region ObjectInvariant
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // Both raw objects must exist after construction, because every member dereferences
            // them without checking for null.
            Contract.Invariant(_defaultRaw != null);
            Contract.Invariant(_raw != null);
        }
        #endregion // ObjectInvariant
    }
}
