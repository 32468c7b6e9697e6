using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ObjectSpace;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// An <b>OPC</b> component (Data Access) that represents read and write capabilities with a particular OPC server
    /// or other data source.
    /// </summary>
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [TestOption("UnequalTest", false)]
    [Designable]
    [Serializable]
    [ComVisible(false)]
    [ToolboxItem(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class DAComponent : Widget
    {
        #region Equality

        /// <summary>
        /// Returns a value indicating whether two objects are equal in value.
        /// </summary>
        /// <param name="left">
        /// A reference to the first object to compare. This object can be a null reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <param name="right">
        /// A reference to the second object to compare. This object can be a null reference (<b>Nothing</b> in Visual Basic).
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects refer to the same instance or are both null references (<b>Nothing</b>
        /// in Visual Basic) or if their actual <b>Equals</b> methods
        /// return <b>true</b> when passed (left, right) or (right, left), respectively; 
        /// otherwise <b>false</b>.
        /// </returns>
        public static bool operator ==([CanBeNull] DAComponent left, [CanBeNull] DAComponent right)
        {
            var result = Equals(left, right);
            return result;
        }

        /// <summary>
        /// Returns a value indicating whether two objects are not equal in value.
        /// </summary>
        /// <param name="left">
        /// A reference to the first object to compare. This object can be a null reference (<b>Nothing</b>
        /// in Visual Basic).
        /// </param>
        /// <param name="right">
        /// A reference to the second object to compare. This object can be a null reference (<b>Nothing</b>
        /// in Visual Basic).
        /// </param>
        /// <returns>
        /// <b>true</b> if the objects can not be considered equal.
        /// </returns>
        public static bool operator !=([CanBeNull] DAComponent left, [CanBeNull] DAComponent right)
        {
            var result = !Equals(left, right);
            return result;
        }

#pragma warning disable 3005
        /// <summary>
        /// This type has no fields of its own to compare, so any two instances of the same runtime
        /// type count as equal. Equals2 has already done the null, identity and type checks.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        protected bool Equals([NotNull] DAComponent other)
#pragma warning restore 3005
        {
            Contract.Requires<ArgumentNullException>(other != null);

            // NOT MEMBER SPECIFIC

            var result = true;

            return result;
        }

        protected override bool Equals2(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type must match, so a derived component is never equal to a base
            // instance. This keeps equality symmetric.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            var result = Equals((DAComponent) obj);
            return result;
        }

        #endregion Equality

        private DAServerBranch _root;

#pragma warning disable 3005
        [JetBrains.Annotations.CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
#pragma warning restore 3005
        private IDAComponentBackEnd _componentBackEnd;

        private bool _disposed;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected bool _invariantSuspended;

        /// <summary>
        /// If CreateRoot succeeds but assigning Root throws, the new root is disposed before the
        /// exception is rethrown, so a half-built root is not left behind. The null-conditional
        /// call covers the case where CreateRoot itself threw.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private void Construct()
        {
            DAServerRoot root = null;
            try
            {
                root = CreateRoot();
                Root = root;
            }
            catch
            {
                root?.Dispose();
                throw;
            }

            Contract.Assert(Root != null);
        }

        /// <summary>
        /// The replaced back-end is disposed here, so this component owns whatever back-end is
        /// assigned to it. The root branch is then rewired to the new back-end's root, or to null
        /// when the back-end was cleared.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnComponentBackEndChange([CanBeNull] IDAComponentBackEnd oldValue)
        {
            if (oldValue != null)
            {
                oldValue.Dispose();
            }

            IDABranchBackEnd rootBackEnd = null;
            if (ComponentBackEnd != null)
            {
                rootBackEnd = ComponentBackEnd.RootBackEnd;
                // A non-null component back-end must always supply a root back-end. A null root
                // back-end is only allowed when there is no component back-end at all.
                Contract.Assert(rootBackEnd != null);
            }

            Root.BranchBackEnd = rootBackEnd;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="IDAComponentBackEnd"/> providing communication services for the component.
        /// </summary>
        /// <returns>
        /// An <see cref="IDAComponentBackEnd"/> object.
        /// </returns>
#pragma warning disable 3005
        [Browsable(false)]
        [DefaultValue(null)]
        [CanBeNull]
        [Description("The OPC-DA component back-end serving this component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        public IDAComponentBackEnd ComponentBackEnd
#pragma warning restore 3005
        {
            get
            {
                var result = this._componentBackEnd;
                return result;
            }
            // The change handler runs only when the reference actually differs. Assigning the same
            // back-end twice therefore does not dispose the back-end that is still in use.
            set
            {
                var oldState = this._invariantSuspended;
                this._invariantSuspended = true;

                var oldValue = this._componentBackEnd;
                this._componentBackEnd = value;
                if (this._componentBackEnd != oldValue)
                {
                    OnComponentBackEndChange(oldValue);
                }

                this._invariantSuspended = oldState;
                __n0b645b34a53a190514324bd4();
            }
        }

        /// <summary>
        /// Gets the collection of address space nodes.
        /// </summary>
        /// <returns>
        /// A <see cref="NodeCollection"/> object.
        /// </returns>
        [NotNull]
        [Description("The OPC-DA address space nodes, starting from the root level.")]
#pragma warning disable 3005
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor("BriviNex.EasyOpc.Design.DataAccess.DANodeCollectionEditor, BriviNex.EasyOpcClassicDesign, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        public NodeCollection Nodes
#pragma warning restore 3005
        {
            get
            {
                Contract.Ensures(Contract.Result<NodeCollection>() != null);
                var result = this.Root.Nodes;
                return result;
            }
        }

        /// <summary>
        /// Designer serialization of Nodes is skipped when the collection is empty.
        /// </summary>
        protected bool ShouldSerializeNodes()
        {
            var result = this.Nodes.Count != 0;
            return result;
        }

        #region Implementation of IObjectSpace

        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        [Browsable(false)]
        [NotNull]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DAServerBranch Root
        {
            // This ensures the backing field is never null. It relies on Construct having assigned
            // the root before any read.
            get
            {
                Contract.Ensures(this._root != null);
                var result = this._root;
                return result;
            }
            private set
            {
                Contract.Requires(value != null);
                this._root = value;
            }
        }

        #endregion Implementation of IObjectSpace

        /// <summary>
        /// Clearing ComponentBackEnd goes through its setter, which disposes the old back-end and
        /// detaches the root. The disposed flag makes this happen at most once, even when Dispose
        /// runs again.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                ComponentBackEnd = null; // To close the back-end connection
                this._disposed = true;
            }

            base.Dispose(disposing);
        }

        #endregion Public Properties

        #region Protected Methods

        /// <summary>
        /// Derived components can override this to supply their own root. The override must not
        /// return null, because Construct stores the result as Root.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual DAServerRoot CreateRoot()
        {
            Contract.Ensures(Contract.Result<DAServerRoot>() != null);
            var result = new DAServerRoot();
            return result;
        }

        #endregion Protected Methods

        #region Object Invariant

        [ContractInvariantMethod]
        protected override void __n0b645b34a53a190514324bd4()
        {
            if (!this._invariantSuspended)
            {
                this._invariantSuspended = true;
                try
                {
                    Contract.Invariant(
                        this._root != null);
                }
                finally
                {
                    this._invariantSuspended = false;
                }
            }
        }

        #endregion
    }
}
