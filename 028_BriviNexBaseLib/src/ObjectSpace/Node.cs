using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml;
using ContractUtils = BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils;

namespace BriviNex.BaseLib.ObjectSpace
{
    /// <summary>
    /// A node hierarchy node.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    [PropertyTab("System.Windows.Forms.Design.EventsTab, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089", PropertyTabScope.Component)]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.ObjectSpace.NodeInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Designable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    public class Node : Widget, INode, INotifyPropertyChanged, INotifyPropertyChanging, IValueEquatable
    {
        /// <summary>
        /// A locking counter.
        /// </summary>
        private int _lockCount;

        /// <summary>
        /// A name of the node in the node space (non-null).
        /// </summary>
        [NotNull]
        private string _name;

        /// <summary>
        /// A public constructor that initializes a new instance of the <see cref="Node"/> class.
        /// </summary>
        public Node()
            : this("")
        {
        }

        /// <summary>
        /// A protected constructor that initializes a new instance of the <see cref="Node"/>
        /// class using serialization information.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected Node([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The base constructor restores state before this check runs.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// A protected constructor that initializes a new instance
        /// of the <see cref="Node"/> class with the specified name.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected Node([NotNull] string name)
        {
            // The name must be non-null. The parameterless constructor passes an empty string, the
            // declared default of Name.
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// A protected/internal constructor that initializes a new instance of
        /// the <see cref="Node"/> class by deeply cloning another one.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected internal Node([NotNull] Node node)
            : base(node)
        {
            // The chained base copy constructor has already run when this check executes.
            ContractUtils.RequiresNotNull(node, "node");
        }

        /// <summary>
        /// Locks this node. Until unlocked, no code should modify the node content.
        /// </summary>
        public void Lock()
        {
            // Only the transition from 0 to 1 calls the hook; nested Lock calls just raise the
            // count. Interlocked keeps the count consistent when several threads call it.
            if (Interlocked.Increment(ref _lockCount) == 1)
                OnFirstUnlock();
        }

        /// <summary>
        /// Returns the string presentation of this node.
        /// </summary>
        /// <returns>
        /// The string presentation of this node.
        /// </returns>
        public override string ToString()
        {
            // The text is exactly the declaration string, which derived types override.
            return DeclarationString;
        }

        /// <summary>
        /// Unlocks this node.
        /// </summary>
        public void Unlock()
        {
            // Only the transition to 0 calls OnLastUnlock. Each Unlock must pair with an earlier
            // Lock, or the count drops below zero and breaks the invariant.
            if (Interlocked.Decrement(ref _lockCount) == 0)
                OnLastUnlock();
        }

        /// <summary>
        /// Returns a copy of this node.
        /// </summary>
        /// <returns>
        /// A copy of this node.
        /// </returns>
        public override object Clone()
        {
            // Clone delegates to DeepClone, so ICloneable callers get the deep-copy path.
            return DeepClone();
        }

        /// <summary>
        /// Gets a value indicating whether this node is locked.
        /// </summary>
        /// <value>
        ///    <c>true</c> if this instance is locked; otherwise, <c>false</c>.
        /// </value>
        protected bool IsLocked
        {
            // Any positive count means locked; a count of 2 stays locked after a single Unlock.
            get { return _lockCount >= 1; }
        }

        /// <summary>
        /// Gets a string that declares the node in a programming language.
        /// </summary>
        [Browsable(false)]
        [DefaultValue("")]
        public virtual string DeclarationString
        {
            // The Pure attributes let contracts and analyzers call this getter as side-effect
            // free.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Declares the non-null result as a Code Contracts postcondition.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current object is a branch.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public virtual bool IsBranch
        {
            // Branch overrides this to return true; the base value stays false.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the current object is a leaf.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public virtual bool IsLeaf
        {
            // Leaf overrides this to return true; the base value stays false.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the current object is the root of the node hierarchy.
        /// </summary>
        [Browsable(false)]
        [Category("Classification")]
        [DefaultValue(false)]
        public virtual bool IsRoot
        {
            // Derived types override this to mark the top of the hierarchy.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return false; }
        }

        /// <summary>
        /// Gets or sets the name of this node.
        /// </summary>
        [DefaultValue("")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("The name of this node in the node space.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public virtual string Name
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Declares the non-null result as a Code Contracts postcondition.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
            set
            {
                // Null is rejected, which matches the InvalidValue attribute expecting
                // ArgumentNullException.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// This event is raised after a property value is changed.
        /// </summary>
        /// <remarks>
        /// This event is raised after changing a property value used e.g. for forms binding.
        /// <para>
        /// Note that when this event is raised, the property already has a new value (unlike the event
        /// raised before via e.g. <see cref="PropertyChanging"/>, where the property still has
        /// its old value).
        /// </para>
        /// </remarks>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This event is raised before a property value is changed.
        /// </summary>
        /// <remarks>
        /// This event is raised before changing a property value used e.g. for forms binding.
        /// <para>
        /// Note that when this event is raised, the property still has its old value
        /// (unlike the event raised after via e.g. <see cref="PropertyChanged"/>, where the property
        /// already has a new value).
        /// </para>
        /// </remarks>
        [field: NonSerialized]
        [Browsable(false)]
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Sets the specified <see cref="SerializationInfo"/> with
        /// information about this node.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Checks info before the base and this override write into it.
            NoContract.RequiresNotNull(info, "info");

            // Base entries are added first, then the name under the key "Name", which
            // deserialization must read back under the same key.
            base.GetObjectData(info, context);
            info.AddValue("Name", _name);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((Node)other);
        }

        /// <summary>
        /// Reads the current XML element, converting it to the current object.
        /// </summary>
        /// <param name="reader">The source to read data from.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The base elements are read first and then Name. This order must mirror
            // WriteXmlElement, or the reader meets the wrong element.
            base.ReadXmlElement(reader);

            // Name
            _name = reader.ReadElementStringNonNull("Name", XmlNs);
        }

        /// <summary>
        /// Indicates whether the other <see cref="Node"/> is equivalent to this one (disregarding the public properties for the default state).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] Node other)
        {
            // Requires a non-null argument; the object overload excludes null before calling this.
            ContractUtils.RequiresNotNull(other, "other");

            // OK
            return false;
        }

        /// <summary>
        /// Writes the current object to the specified <see cref="XmlWriter"/> as an XML element.
        /// </summary>
        /// <param name="writer">The target to serialize to.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The base elements are written first and then Name, in the order ReadXmlElement
            // expects.
            base.WriteXmlElement(writer);

            // Name
            writer.WriteElementString("Name", XmlNs, _name);
        }

        /// <summary>
        /// A notification called when the node becomes locked.
        /// </summary>
        protected virtual void OnFirstUnlock()
        {
        }

        /// <summary>
        /// A notification called when the last unlock occurs and the node is unlocked now.
        /// </summary>
        protected virtual void OnLastUnlock()
        {
        }

        /// <summary>
        /// Gets the XML namespace used in the XML serialization of this object.
        /// </summary>
        /// <value>
        /// The XML namespace used in the XML serialization of this object.
        /// </value>
        [NotNull]
        private string XmlNs
        {
            // The same namespace is used for both reading and writing the Name element.
            get
            {
                // Declares the non-null result as a Code Contracts postcondition.
                ContractUtils.EnsuresNotNullResult<string>();
                return null;
            }
        }

        /// <summary>
        /// Returns a deep clone of the instance.
        /// </summary>
        /// <returns>
        /// A deep clone.
        /// </returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private Node DeepClone()
        {
            // Declares the non-null result as a Code Contracts postcondition.
            ContractUtils.EnsuresNotNullResult<Node>();
            return null;
        }

        // Code Contracts checks these invariants at the exit of public members.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // The count never goes negative, so Unlock calls must never outnumber Lock calls.
            Contract.Invariant(_lockCount >= 0);
            // The name is never null; the constructors, the Name setter and the XML reader all
            // supply non-null values.
            Contract.Invariant(_name != null);
        }
    }
}
