using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
    using Diagnostics = BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// OPC-A&amp;E area used as an AE address space node in EasyOPC.
    /// </summary>
    [Serializable, ComVisible(false),
        Designable, DisplayName("OPC-A&E Area Front End"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        ToolboxItem(false)
    ]
    public class AEAreaFrontEnd : BranchFrontEnd, IAEArea
    {
        #region Construction and destruction

        /// <summary>Default constructor.</summary>
        /// <remarks>
        /// This constructor is necessary for XML and binary serialization, and therefore should not be removed.
        /// </remarks>
        public AEAreaFrontEnd()
            : this("")
        {
        }


        /// <summary>
        /// (Protected.) Copy constructor.
        /// </summary>
        /// <param name="areaFrontEnd">The instance to create a copy of.</param>
        /// <remarks>
        /// <para>The resulting object is a deep copy of the original object.</para>  
        /// </remarks>
        protected AEAreaFrontEnd([NotNull] AEAreaFrontEnd areaFrontEnd)
            : base(Diagnostics.Always.PassThroughNonNull(areaFrontEnd, nameof(areaFrontEnd)))
        {
        }


        /// <summary>
        /// (Protected.) Creates an instance with specified name.
        /// </summary>
        /// <param name="name">
        /// Name of the area in the node space.
        /// </param>
        protected AEAreaFrontEnd([NotNull] string name)
            : base(Diagnostics.Always.PassThroughNonNull(name, nameof(name)))
        {
        }

        #endregion



        #region IAEArea Members

        /// <summary>
        /// Determines whether the node is an event source, event area, or an event root.
        /// </summary>
        [DefaultValue(AENodeKind.Area), Category("Classification"),
            Description(@"Determines whether the node is an event source, event area, or an event root."),
            DisplayName("Node Kind")]
        public virtual AENodeKind NodeKind
        {
            // Fixed for every area; subclasses that stand for another node kind must override this
            // property, as the root does.
            get { return AENodeKind.Area; }
        }

        #endregion



        #region Object overrides

        /// <summary>
        /// Creates and returns a deep copy of this object.
        /// </summary>
        /// <returns>
        /// A reference to a deep copy of this object.
        /// </returns>
        public override Object Clone()
        {
            // Clone goes through the copy constructor; a subclass that doesn't override Clone
            // would get a copy of this base type, not of itself.
            return DeepClone();
        }

        #endregion

        #region IValueEquatable members

        /// <summary>Tests whether specified instance is equal to another instance.</summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns><b>true</b> if <i>other</i> and this instance has the same value; otherwise, <b>false</b>.</returns>
        public bool ValueEquals(object other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Exact type match means an area never equals an instance of a derived type, such as a
            // server area, even with equal values.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((AEAreaFrontEnd)other);
        }
        #endregion



        #region Private, protected, internal methods

        /// <summary>Tests whether this instance is equal to another instance.</summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> has the same value as this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ValueEquals([NotNull] AEAreaFrontEnd other)
        {
            // Protected, so derived classes may call it directly; the null check guards those
            // calls since they skip the public overload's checks.
            Diagnostics.Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(other, this))
                return true;
            // The area adds no state of its own, so value equality is the base branch comparison.
            return base.ValueEquals(other);
        }


        /// <summary>Creates and returns a (deep) copy of this instance.</summary>
        /// <returns>An independent (deep) copy of this instance.</returns>
        [NotNull]
        private AEAreaFrontEnd DeepClone()
        {
            // The copy constructor is protected, so copies are made only from inside the class
            // hierarchy.
            return new AEAreaFrontEnd(this);
        }

        #endregion



        #region Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
