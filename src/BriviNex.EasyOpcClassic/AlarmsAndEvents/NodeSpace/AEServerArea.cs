using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.NodeSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
    using Diagnostics = BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// An OPC-A&amp;E area used as a node in OPC Alarms&amp;Events server's address space in EasyOPC.
    /// </summary>
    /// <overloads>
    /// <summary>
    /// A Constructor is overloaded to allow initialization of newly created instance
    /// with following parameter values:
    /// </summary>
    /// <list type="Table">
    /// <listheader>
    /// <term>Overload</term>
    /// <description>Value</description>
    /// </listheader>
    /// <item>
    /// <term>(none)</term>
    /// <description>Initializes a new instance with default name (empty string). The <b>Name</b> property must
    /// be eventually changed to a non-empty string before the instance is used.</description>
    /// </item>
    /// <item>
    /// <term><i>name</i></term>
    /// <description>Name of the area in the node space.</description>
    /// </item>
    /// </list>
    /// <para>Furthermore, a copy-constructor is provided to allow execution
    /// of deep copy operation.</para>
    /// </overloads>
    [Serializable, ComVisible(false), DisplayName("OPC-A&E Server Area"),
        ToolboxItem(false)
    ]
    public class AEServerArea : AEAreaFrontEnd
    {
        #region Construction and destruction

        /// <summary>Default constructor.</summary>
        /// <remarks>
        /// This constructor is necessary for XML and binary serialization, and therefore should not be removed.
        /// </remarks>
        public AEServerArea()
            : this("")
        {
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="serverArea">The instance to create a copy of.</param>
        /// <remarks>
        /// <para>The resulting object is a deep copy of the original object.</para>  
        /// </remarks>
        public AEServerArea([NotNull] AEServerArea serverArea)
            : base(Diagnostics.Always.PassThroughNonNull(serverArea, nameof(serverArea)))
        {
        }


        /// <summary>
        /// Creates an instance with specified name.
        /// </summary>
        /// <param name="name">
        /// Name of the area in the node space.
        /// </param>
        public AEServerArea([NotNull] string name)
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
            // Overridden so a clone of a server area stays a server area rather than falling back
            // to the base area type.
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
            // Exact type match: a server area and a server root never compare equal, even with
            // identical names and children.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((AEServerArea)other);
        }
        #endregion



        #region Private, protected, internal methods

        /// <summary>Tests whether this instance is equal to another instance.</summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> has the same value as this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ValueEquals([NotNull] AEServerArea other)
        {
            Diagnostics.Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(other, this))
                return true;
            // Adds no state, so the comparison is whatever the area base class compares.
            return base.ValueEquals(other);
        }


        /// <summary>Creates and returns a (deep) copy of this instance.</summary>
        /// <returns>An independent (deep) copy of this instance.</returns>
        [NotNull]
        private AEServerArea DeepClone()
        {
            // Goes through the public copy constructor, which gives a deep copy of the branch.
            return new AEServerArea(this);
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
