using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
    using Diagnostics = BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// A source element in an OPC-A&amp;E address space on the server.
    /// </summary>
    /// <remarks>
    /// <para>Note that OPC Alarms&amp;Events does not provide any means
    /// for retrieving item identifiers of an alarm or event source
    /// from an OPC-A&amp;E server. For this reason only nodes pro-actively
    /// registered by the client to the address space are provided.</para>
    /// </remarks>
    [Serializable, ComVisible(false), Designable, DisplayName("OPC-A&E Source Front End"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        ToolboxItem(false)
    ]
    public class AESourceFrontEnd : LeafFrontEnd, IAESource
    {
        #region Construction and destruction

        /// <summary>Default constructor.</summary>
        /// <remarks>
        /// This constructor is necessary for XML and binary serialization, and therefore should not be removed.
        /// </remarks>
        public AESourceFrontEnd()
            : this("")
        {
        }


        /// <summary>
        /// (Protected.) Creates a copy of a specified instance.
        /// </summary>
        /// <param name="serverSource">The instance to create a copy of.</param>
        /// <remarks>
        /// <para>
        /// The resulting object is a deep copy of the original object.
        /// </para>
        /// </remarks>
        protected AESourceFrontEnd([NotNull] AESourceFrontEnd serverSource)
            : base(Diagnostics.Always.PassThroughNonNull(serverSource, nameof(serverSource)))
        {
        }


        /// <summary>
        /// (Protected.) Creates an instance with specified name.
        /// </summary>
        /// <param name="name">
        /// Name of the source in the OPC-A&amp;E address space.
        /// </param>
        protected AESourceFrontEnd([NotNull] string name)
            : base(Diagnostics.Always.PassThroughNonNull(name, nameof(name)))
        {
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
            // A derived type that doesn't override Clone gets a copy of this base type, not of
            // itself.
            return DeepClone();
        }

        #endregion

        #region IAESource Members

        /// <summary>
        /// Determines whether the node is an event source, event area, or an event root.
        /// </summary>
        [DefaultValue(AENodeKind.Source), Category("Classification"),
            Description(@"Determines whether the node is an event source, event area, or an event root."),
            DisplayName("Node Kind")]
        public virtual AENodeKind NodeKind
        {
            // Fixed for every source; it is the only node kind a leaf reports.
            get { return AENodeKind.Source; }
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
            // Exact type match keeps equality symmetric between this type and derived source
            // types.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((AESourceFrontEnd)other);
        }
        #endregion



        #region Private, protected, internal methods

        /// <summary>Creates and returns a (deep) copy of this instance.</summary>
        /// <returns>An independent (deep) copy of this instance.</returns>
        [NotNull]
        private AESourceFrontEnd DeepClone()
        {
            // Copies through the protected copy constructor, giving a deep copy of the leaf.
            return new AESourceFrontEnd(this);
        }


        /// <summary>Tests whether this instance is equal to another instance.</summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> has the same value as this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ValueEquals([NotNull] AESourceFrontEnd other)
        {
            Diagnostics.Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(other, this))
                return true;
            // A source adds no state of its own, so value equality is the base leaf comparison.
            return base.ValueEquals(other);
        }

        #endregion
    }
}
