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
    /// An entity representing the root area in OPC-A&amp;E address space used in EasyOPC.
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
    /// <description>Default constructor.</description>
    /// </item>
    /// </list>
    /// <para>Furthermore, a copy-constructor is provided to allow execution
    /// of deep copy operation.</para>
    /// </overloads>
    [Serializable, ComVisible(false), Designable, DisplayName("OPC-A&E Server Root"),
        Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.64.0.5, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")
    ]
    public class AEServerRoot : AEServerArea
    {
        #region Construction and destruction

        /// <summary>Default constructor.</summary>
        /// <remarks>
        /// This constructor is necessary for XML and binary serialization, and therefore should not be removed.
        /// </remarks>
        public AEServerRoot()
        {
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="serverRoot">The instance to create a copy of.</param>
        /// <remarks>
        /// <para>The resulting object is a (deep) copy of the original object.</para>
        /// </remarks>
        public AEServerRoot([NotNull] AEServerRoot serverRoot)
            : base(Diagnostics.Always.PassThroughNonNull(serverRoot, nameof(serverRoot)))
        {
        }


        #endregion



        #region Node override

        /// <summary>
        /// Determines whether the node is a root node.
        /// </summary>
        /// <remarks>In this case always returns <b>true</b>.</remarks>
        public override bool IsRoot
        {
            // Fixed true for every root, so root-specific handling need not check the name.
            get { return true; }
        }


        /// <summary>
        /// Gets or sets the name of the area in the space of this node's siblings.
        /// </summary>
        /// <remarks>
        /// <para>In this class the value must always be an empty string.
        /// Passing in an argument of different value is a precondition violation and throws.</para>
        /// </remarks>
        public override string Name
        {
            // Reads the stored name; the setter below keeps it empty for any root.
            get { return base.Name; }
            set
            {
                // A null name fails here, before the emptiness test below, which would otherwise
                // let null through.
                Diagnostics.Always.RequiresNotNull(value, nameof(value));
                // A root has no name among siblings, so only an empty string is accepted; any
                // other value throws.
                Diagnostics.Always.Requires(string.IsNullOrEmpty(value),
                    "The name of an OPC Alarms&amp;Events root node must be an empty string.");

                base.Name = value;
            }
        }
        #endregion

        #region IAEArea Members

        /// <summary>
        /// Determines whether the node is an event source, event area, or an event root.
        /// </summary>
        [DefaultValue(AENodeKind.Root), Category("Classification"),
            Description(@"Determines whether the node is an event source, event area, or an event root."),
        ]
        public override AENodeKind NodeKind
        {
            // Overrides the area kind so the root is told apart from an ordinary area.
            get { return AENodeKind.Root; }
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
            // Overridden so a clone of a root stays a root; the inherited clone would produce a
            // plain server area.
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
            // Exact type match: a root equals only another root, never a plain server area.
            if (other.GetType() != GetType())
                return false;
            return ValueEquals((AEServerRoot)other);
        }
        #endregion



        #region Protected methods

        /// <summary>Tests whether this instance is equal to another instance.</summary>
        /// <param name="other">An object to compare to this instance.</param>
        /// <returns>
        /// <b>true</b> if <paramref name="other"/> has the same value as this instance;
        /// otherwise, <b>false</b>.
        /// </returns>
        protected bool ValueEquals([NotNull] AEServerRoot other)
        {
            Diagnostics.Always.RequiresNotNull(other, nameof(other));

            if (ReferenceEquals(other, this))
                return true;
            // The root adds no state, so equal roots are those whose area base compares equal.
            return base.ValueEquals(other);
        }
        #endregion


        #region Private, protected, internal methods

        /// <summary>Creates and returns a (deep) copy of this instance.</summary>
        /// <returns>An independent (deep) copy of this instance.</returns>
        [NotNull]
        private AEServerRoot DeepClone()
        {
            return new AEServerRoot(this);
        }

        #endregion
    }
}
