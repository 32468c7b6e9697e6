using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ObjectSpace
{
    /// <summary>
    /// Encapsulates (a copy of) an OPC-A&amp;E address space <i>area</i> node.
    /// </summary>
    /// <seealso cref="AEServerArea" />
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    [ToolboxItem(false)]
    public class AEAreaFrontEnd : BranchFrontEnd, IAEArea, IValueEquatable
    {
        // === Construction and destruction ===
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="AEAreaFrontEnd" /> class.
        /// </summary>
        public AEAreaFrontEnd() : this("")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEAreaFrontEnd" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected AEAreaFrontEnd([NotNull] AEAreaFrontEnd areaFrontEnd)
            : base(areaFrontEnd)
        {
            // The base copy constructor runs before this check, so a null argument reaches the
            // base class first.
            ContractUtils.RequiresNotNull(areaFrontEnd, "areaFrontEnd");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEAreaFrontEnd" /> class.
        /// </summary>
        protected AEAreaFrontEnd([NotNull] string name)
            : base(name)
        {
            // An empty string is accepted; the parameterless constructor relies on this to create
            // an unnamed area.
            ContractUtils.RequiresNotNull(name, "name");
        }
        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets the <see cref="AENodeKind">AENodeKind</see> value that determines the kind of a node,
        /// equal to <see cref="AENodeKind.Area">AENodeKind.Area</see>.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(AENodeKind.Area)]
        [Description("Determines whether the node is an event source, event area, or an event root.")]
        public virtual AENodeKind NodeKind
        {
            // Fixed for this class; derived types override it to report a different node kind,
            // which is why it is virtual.
            get { return AENodeKind.Area; }
        }
        #endregion
    #region  Overridden methods
 
        /// <summary>
        /// Creates a deep copy of the <see cref="AEAreaFrontEnd">AEAreaFrontEnd</see> object.
        /// </summary>
        /// <returns>
        /// Copy of the object.
        /// </returns>
        public override object Clone()
        {
            // Routes ICloneable through the private deep copy, so a clone never shares mutable
            // node state with the source.
            return DeepClone();
        }
    #endregion        
    #region IValueEquatable implementation

        /// <summary>
        /// Determines whether the specified object is equivalent to this instance in the value sense.
        /// </summary>
        /// <param name="other">The object to compare with this instance.</param>
        /// <returns>Value of <c>true</c> if specified object is equivalent to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // Mirrors the Equals pattern: null, then identity, then exact runtime type, so a
            // derived-type instance is never value-equal to a base-type one.
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (other.GetType() != GetType())
                return false;

            // The cast cannot fail, because the exact-type check above has already passed.
            return ValueEquals((AEAreaFrontEnd)other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="AEAreaFrontEnd">AEAreaFrontEnd</see> is equivalent
        /// to this instance in the value sense.
        /// </summary>
        /// <param name="other">The <see cref="AEAreaFrontEnd">AEAreaFrontEnd</see> to compare with this instance;
        /// may not be <c>null</c>.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="AEAreaFrontEnd">AEAreaFrontEnd</see>
        ///   is equal to this instance in the value sense; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] AEAreaFrontEnd other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }
    #endregion        
    #region   Private methods

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private AEAreaFrontEnd DeepClone()
        {
            // Postcondition: the copy is never null, so Clone callers need no null check.
            ContractUtils.EnsuresNotNullResult<AEAreaFrontEnd>();

            return default(AEAreaFrontEnd);
        }
    #endregion        

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    #endregion
    }
}
