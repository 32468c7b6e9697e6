namespace BriviNex.BaseLib.LiveBinding
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.InteropServices;

    using JetBrains.Annotations;

    using Annotations;
    using Collections.Generic.Extensions;
    using Diagnostics.Contracts;
    using LiveBinding.Internal;
    using Testing;
    using Utilities;
    using Utilities.Internal;

    #endregion

    /// <summary>
    /// A set of abstract bindings.
    /// </summary>
    /// <seealso cref="IAbstractBinding"/>
    /// <seealso cref="AbstractBinding"/>
    [CLSCompliant(true)]
    [Serializable]
    [ComVisible(false)]
    [Designable]
    [TypeConverter(typeof (BindingBagConverter))]
    [Editor("BriviNex.BaseLib.Design.BindingBagEditor, BriviNex.BaseLibVSDesign, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances("BriviNex.BaseLibFactory.LiveBinding.BindingBagInstances, BriviNex.BaseLibFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed partial class BindingBag : ICloneable, IValueEquatable
    {
        #region Private Fields

        // Never null: every constructor and the Bindings setter supply an array, and an empty bag
        // holds a zero-length one.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IAbstractBinding[] _bindings;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingBag"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingBag()
            : this(null, new IAbstractBinding[0])
        {
            // Nothing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingBag"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingBag([NotNull] BindingBag bindingBag)
            : this(bindingBag.BindingProvider, bindingBag.Bindings.Select(binding => (IAbstractBinding) ObjectUtilities.WeakClone(binding)).ToArray())
        {
            // These checks run only after the chained constructor has already read bindingBag, so
            // a null argument fails there first.
            ContractUtils.RequiresNotNull(bindingBag, "bindingBag");
            Contract.Requires(bindingBag.Bindings != null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingBag"/> class.
        /// </summary>
        /// <param name="bindingProvider">The binding provider.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public BindingBag([CanBeNull] IBindingProvider bindingProvider)
            : this(bindingProvider, new IAbstractBinding[0])
        {
            // Nothing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingBag"/> class that holds a single binding.
        /// </summary>
        /// <param name="binding">The binding.</param>
        public BindingBag([NotNull] IAbstractBinding binding)
            : this(null, new[] { binding })
        {
            // Nothing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingBag"/> class that holds the specified bindings.
        /// </summary>
        /// <param name="bindings">The bindings.</param>
        public BindingBag([NotNull] IAbstractBinding[] bindings)
            : this(null, bindings)
        {
            // Nothing
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BindingBag"/> class.
        /// </summary>
        /// <param name="bindingProvider">The binding provider.</param>
        /// <param name="bindings">The bindings held in the bag; the array itself is stored.</param>
        public BindingBag([CanBeNull] IBindingProvider bindingProvider, [NotNull] IAbstractBinding[] bindings)
        {
            ContractUtils.RequiresNotNull(bindings, "bindings");

            BindingProvider = bindingProvider;
            _bindings = bindings;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the binding provider.
        /// </summary>
        /// <value>
        /// The binding provider.
        /// </value>
        /// <seealso cref="IBindingProvider"/>
        /// <seealso cref="BindingController"/>
        [Browsable(false)]
        [CanBeNull]
        [DefaultValue(null)]
        [PropertyBehavior(true)]
        public IBindingProvider BindingProvider { get; set; }

        /// <summary>
        /// Gets or sets an array of bindings held in this binding bag.
        /// </summary>
        /// <seealso cref="IAbstractBinding"/>
        /// <seealso cref="AbstractBinding"/>
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Description("Internal. An array of bindings held in this binding bag.")]
        [PropertyBehavior(true)]
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public IAbstractBinding[] Bindings
        {
            // Returns the stored array itself, so changing its elements changes this bag.
            get
            {
                ContractUtils.EnsuresNotNullResult<IAbstractBinding[]>();

                return _bindings;
            }
            set
            {
                // Null is refused so IsEmpty, GetHashCode and serialization can read Length
                // without checking; the InvalidValue attribute declares the same
                // ArgumentNullException.
                ContractUtils.RequiresNotNull(value, "value");

                _bindings = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are no bindings in this binding bag.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is empty; otherwise, <c>false</c>.
        /// </value>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Indicates whether there are no bindings in this binding bag.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEmpty
        {
            // A bag with zero bindings is empty, which matches the DefaultValue of true.
            get { return Bindings.Length == 0; }
        }

        #endregion

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // The hash is built from the elements, so two bags holding equal bindings in the same
            // order hash alike.
            return Bindings.HashCodeOfElements();
        }

        /// <inheritdoc/>
        public object Clone()
        {
            // Clone always goes through the copy constructor, so each binding is cloned and the
            // copy shares no array with the original.
            return DeepClone();
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // Null is never equal, and the same reference always is.
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Exact runtime types must match before the cast below, so the cast cannot fail.
            if (!Equals(other.GetType(), GetType()))
                return false;
            return ValueEquals((BindingBag) other);
        }

        /// <summary>
        /// Performs a deep clone (on all contained items) of the current object.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000")]
        private BindingBag DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<BindingBag>();
            // The copy constructor keeps the same provider reference but clones each binding.
            return new BindingBag(this);
        }

        /// <summary>
        /// Resets the <see cref="Bindings"/> property.
        /// </summary>
        private void ResetBindings()
        {
            // Resetting assigns a new empty array instead of null, which keeps the Bindings rule
            // in place for the designer.
            Bindings = new IAbstractBinding[0];
        }

        /// <summary>
        /// Returns a value indicating whether the value of the <see cref="Bindings"/> property
        /// should be serialized.
        /// </summary>
        private bool ShouldSerializeBindings()
        {
            // An empty bag is left out of designer serialization, so only bags that hold bindings
            // appear in generated code.
            return !IsEmpty;
        }

        // The public overload calls this only after checking that other is a non-null BindingBag
        // of the same type.
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        private bool ValueEquals([NotNull] BindingBag other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // The same provider, and equivalent bindings in the same order.
            return Equals(BindingProvider, other.BindingProvider) &&
                   Bindings.Length == other.Bindings.Length &&
                   Bindings.Zip(other.Bindings, ObjectUtilities.ValueEquals).All(equal => equal);
        }
    }
}
