using System;
using System.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.NodeSpace
{
    using Diagnostics = BriviNex.BaseLib.Diagnostics;

    /// <summary>
    /// A source element in an OPC-A&amp;E address space on the server.
    /// </summary>
    [Serializable, DisplayName("OPC-A&E Server Source"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"),
        ToolboxItem(false)
    ]
    internal class AEServerSource : AESourceFrontEnd
    {
        #region Construction and destruction

        /// <summary>Default constructor.</summary>
        /// <remarks>
        /// This constructor is necessary for XML and binary serialization, and therefore should not be removed.
        /// </remarks>
        public AEServerSource()
            : this("")
        {
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="serverSource">The instance to create a copy of.</param>
        /// <remarks>
        /// <para>
        /// The resulting object is a (deep) copy of the original object.
        /// </para>
        /// </remarks>
        public AEServerSource([NotNull] AEServerSource serverSource)
            : base(Diagnostics.Check.PassThroughNonNull(serverSource, nameof(serverSource)))
        {
        }


        /// <summary>
        /// Creates an instance with specified name.
        /// </summary>
        /// <param name="name">
        /// Name of the source in the OPC-A&amp;E address space.
        /// </param>
        public AEServerSource([NotNull] string name)
            : base(Diagnostics.Check.PassThroughNonNull(name, nameof(name)))
        {
        }

        #endregion



        #region Public properties

        /// <summary>
        /// Back-end object for the A&amp;E server source node.
        /// </summary>
        [Browsable(false), CanBeNull, DefaultValue(null), PropertyBehavior(true)]
        public new IAESourceBackEnd LeafBackEnd
        {
            // The cast throws InvalidCastException when the base holds a back end that isn't a
            // source back end; null casts to null.
            get { return (IAESourceBackEnd)base.LeafBackEnd; }
            // Any source back end is accepted; the getter's cast then always succeeds for values
            // set here.
            set { base.LeafBackEnd = value; }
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
            // Overridden so a clone keeps the server source type.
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
            // Exact type match, so a server source never equals a plain source front end.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((AEServerSource)other);
        }
        #endregion



        #region Protected methods

        /// <summary>Tests whether this instance is equal to another instance.</summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> has the same value as this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ValueEquals([NotNull] AEServerSource other)
        {
            if (ReferenceEquals(other, this))
                return true;
            // No null check here unlike sibling classes; callers within this type pass only a
            // value already checked.
            return base.ValueEquals(other);
        }

        #endregion



        #region Private methods

        /// <summary>Creates and returns a (deep) copy of this instance.</summary>
        /// <returns>An independent (deep) copy of this instance.</returns>
        [NotNull]
        private AEServerSource DeepClone()
        {
            return new AEServerSource(this);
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
