/*
 * Wraps one arbitrary State object as operation arguments, built on Info and exposed to COM
 * through _OperationArguments. State is saved and restored after the base type's own data in two
 * ways: binary serialization through GetObjectData and the protected deserialization constructor,
 * and XML through WriteXmlElement and ReadXmlElement. Both use the name "State". Equality and
 * hashing depend on State alone, once the two runtime types match exactly. Cloning builds a fresh
 * instance that holds a deep copy of State.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.Resources;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.ValueModel;
using BriviNex.BaseLib.Xml;

#endregion


namespace BriviNex.BaseLib.OperationModel
{
    /// <summary>
    /// Holds arguments of an operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_OperationArguments))]
    [ComVisible(true)]
    [Description("Holds arguments of an operation.")]
    [Designable]
    [Guid("C0529222-B9AF-4A57-8E1E-ACF4CB29F37C")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.OperationModel.OperationArgumentsInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [SuppressMessage("ReSharper", "NonReadonlyMemberInGetHashCode")]
    public class OperationArguments : Info, _OperationArguments
    {
        #region Auto-properties

        /// <summary>
        /// An arbitrary object associated with the operation.
        /// </summary>
        [Description("An arbitrary object associated with the operation.")]
        [DataMember]
        [DefaultValue((string)null)]
        [PropertyBehavior(true)]
        [ValidValue((string)null)]
        [ValidValue(1)]
        public object State
        {
            get;
            set;
        }

        #endregion


        /// <summary>
        /// Constructor.
        /// </summary>
        public OperationArguments()
            : this((object)null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">
        /// An arbitrary object associated with the operation.
        /// </param>
        public OperationArguments([CanBeNull] object state)
        {
            // The parameterless and copy constructors both funnel through here, so State is the
            // only value any constructor sets directly; null is allowed and is the default.
            State = state;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="args">
        /// The object from which its properties are copied to the
        /// new object.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public OperationArguments([NotNull] OperationArguments args)
            : this(args.State)
        {
            // State is passed on as the same reference, so the copy shares that object with args,
            // whereas Clone deep-copies it.
            ContractUtils.RequiresNotNull(args, "args");
        }

        // Deserialization constructor. The base reads its data from info first; State is then read
        // back in this constructor. GetObjectData
        // writes it under the key "State", and any reading code must use the same key.
        [SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected OperationArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
            // This runs after the base constructor has consumed its own entries; a null State
            // written by GetObjectData comes back as null.
            State = info.GetValue("State", typeof(object));
        }

        // Identical references, including two nulls, are equal and exactly one null is unequal.
        // Otherwise the virtual Equals(object) decides, so its exact-type check applies to this
        // operator too.
        public static bool operator ==(
            [CanBeNull] OperationArguments operationArguments1,
            [CanBeNull] OperationArguments operationArguments2)
        {
            if (ReferenceEquals(operationArguments1, operationArguments2))
                return true;
            // Casting to object forces a reference comparison with null; comparing the operands
            // directly would call this operator again and recurse without end.
            if ((object)operationArguments1 == null || (object)operationArguments2 == null)
                return false;
            return operationArguments1.Equals(operationArguments2);
        }

        public static bool operator !=(
            [CanBeNull] OperationArguments operationArguments1,
            [CanBeNull] OperationArguments operationArguments2)
        {
            // Defined as the negation of == so the two operators can never disagree.
            return !(operationArguments1 == operationArguments2);
        }

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // Base entries are written first and State last, the same order in which the
            // deserialization constructor reads them back.
            base.GetObjectData(info, context);
            info.AddValue("State", State);
        }

        #region Object methods

        public override bool Equals(object obj)
        {
            // The runtime types must match exactly, so a derived instance never equals a plain
            // OperationArguments with the same State, which keeps the comparison symmetric.
            if (obj == null || GetType() != obj.GetType())
                return false;
            OperationArguments other = (OperationArguments)obj;
            // This resolves to the protected overload rather than recursing, because other has the
            // static type OperationArguments.
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // Hashes State only, the same value Equals compares, so equal instances get equal
            // hashes; because State is settable, the hash changes whenever State does.
            return ObjectUtilities.GetHashCode(State);
        }
        #endregion

        #region ICloneable implementation

        public override Object Clone()
        {
            // The result is a new instance whose State is a deep copy of this one's, built by
            // DeepClone.
            return DeepClone();
        }

        #endregion


        #region _OperationArguments implementation

        string _OperationArguments.DisplayString
        {
            // COM clients get their display text from ToString.
            get { return ToString(); }
        }

        void _OperationArguments.SetState(object state)
        {
            // The COM setter is routed through the protected SetState, so COM and managed callers
            // change State the same way.
            SetState(state);
        }

        #endregion

        #region Low-level Equals method

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] OperationArguments other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Static object.Equals makes two null States equal and otherwise lets the first
            // State's own Equals decide; only State is compared.
            return Equals(State, other.State);
        }
        #endregion

        #region Xml methods

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // Base content is read before State, the same order WriteXmlElement writes it, and the
            // two methods must keep that order.
            base.ReadXmlElement(reader);
            // The element name and namespace must match those passed to DynamicSerialize in
            // WriteXmlElement, or State is not found.
            State = reader.DynamicDeserialize<Object>("State", XmlNs);
        }

        protected void SetState([CanBeNull] object state)
        {
            State = state;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            base.WriteXmlElement(writer);
            // State goes after the base content as an element named "State" in the namespace given
            // by XmlNs.
            writer.DynamicSerialize("State", XmlNs, State);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // Every State element, whether read or written, uses this single namespace.
                return XmlUtils.BaseLibNs;
            }
        }
        #endregion


        [NotNull]
        private OperationArguments DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<OperationArguments>();

            // The clone starts from the parameterless constructor, so State is the only value
            // carried over from this instance.
            OperationArguments clone = new OperationArguments();
            object state;
            // DeepCopy returns the copied object through its out parameter rather than as a return
            // value.
            ObjectUtilities.DeepCopy(State, out state);
            clone.State = state;
            return clone;
        }

        #region _OperationArguments implementation

        Type _OperationArguments.GetType()
        {
            // This explicit COM member returns the runtime type of the instance, so a derived
            // instance reports its own type.
            return GetType();
        }

        #endregion
    }
}
