using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.NodeSpace
{
    #region Class DAServerRoot

    /// <summary>
    /// Represents a root node in OPC Data Access (OPC-DA) address space of the OPC server.
    /// </summary>
    // The Default Value tester checks that you did specify (or did not specify, as required) default values.
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [Description("Represents a root node in OPC Data Access (OPC-DA) address space of the OPC server.")]
    [DisplayName("OPC-DA Server Root")]
    public class DAServerRoot : DAServerBranch
    {
        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DAServerRoot()
        {
        }

        /// <summary>
        /// Copy constructor. Creates this object as a deep copy of another object.
        /// </summary>
        /// <param name="serverRoot">The object to be copied to this object.</param>
        /// <seealso cref="IDeepCloneable{T}.DeepClone">IDeepCloneable.DeepClone</seealso>
        public DAServerRoot([NotNull] DAServerRoot serverRoot)
            : base(Always.PassThroughNonNull(serverRoot, nameof(serverRoot)))
        {
        }

        #endregion

        #region Public Properties (Common)

        /// <summary>
        /// Determines whether the node is a root.
        /// </summary>
        public override bool IsRoot => true;

        #endregion

        #region Public Properties (Server)

        /// <summary>
        /// The name of the node relative to the parent.
        /// </summary>
        public override string Name
        {
            // A root always has an empty name; the setter below enforces this.
            get => base.Name;
            set
            {
                // A null name is rejected as an argument error before the empty-string rule is
                // checked.
                Always.RequiresNotNull(value, nameof(value));
                // Any non-empty name throws, so the only value accepted is the empty string.
                Always.Requires(string.IsNullOrEmpty(value), "The name of an OPC Data Access root node must be an empty string.");
                // Setting the empty string again still reaches the base setter.
                base.Name = value;
            }
        }

        #endregion

        #region Category: Classification

        #region Property NodeKind

        /// <summary>
        /// Determines whether the node is a leaf, branch, or a root.
        /// </summary>
        /// <remarks>
        /// This <see cref="DAServerRoot"/> implementation returns <see cref="DANodeKind.Root"/>.
        /// </remarks>
        [Category("Classification")]
        [DefaultValue(DANodeKind.Root)]
        [Description("Determines whether the node is a leaf, branch, or a root.")]
        [DisplayName("Node Kind")]
        public override DANodeKind NodeKind => DANodeKind.Root;

        #endregion

        #endregion

        #region Implementation of ICloneable

        /// <summary>
        /// Creates a new object that is a deep copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a deep copy of this instance.
        /// </returns>
        public override object Clone()
        {
            // Always returns a DAServerRoot built by the copy constructor.
            return DeepClone();
        }

        #endregion

        #region Protected Functions

        /// <summary>
        /// Determines whether the specified object is value-equal to the current object.
        /// </summary>
        /// <param name="other">
        /// The object to compare with the current object. Might be a null reference.
        /// </param>
        /// <remarks>
        /// This method determines the value equality by checking individual properties.
        /// If an implementation uses a different method to compare the contents
        /// of the object, it must provide its own implementation of this method.
        /// </remarks>
        /// <returns>
        /// True if the specified object is value-equal to this object, false otherwise.
        /// </returns>
        /// <seealso href="https://msdn.microsoft.com/en-us/library/ms182326.aspx">Implementing Equals and the Equality Operator (==) (Value Types)</seealso>
        protected bool ValueEquals([NotNull] DAServerRoot other)
        {
            Always.RequiresNotNull(other, nameof(other));

            // Comparing an instance with itself short-circuits; otherwise a root adds no state of
            // its own to compare.
            if (ReferenceEquals(other, this))
                return true;
            return
                base.ValueEquals(other);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Deep copy constructor.
        /// </summary>
        [NotNull]
        private DAServerRoot DeepClone()
        {
            return new DAServerRoot(this);
        }

        #endregion
    }

    #endregion
}
