using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Markup;

using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Presentation.ComponentModel;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Presentation.LiveBinding
{
    /// <summary>
    /// Sets the binding bag.
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ContentProperty(nameof(Value))]
    [TypeConverter(typeof(ExpandableObjectConverterWpf))]
    [DisplayName(@"Set Binding Bag")]
    public class SetBindingBag : SetExtendedProperty
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SetBindingBag"/> class.
        /// </summary>
        public SetBindingBag()
        {
            // The extender property name is derived from the class name:
            // "SetBindingBag".Substring(3) gives "BindingBag".
            base.PropertyName = nameof(SetBindingBag).Substring(3);
            // Starting with an empty BindingCollection means the Value getter takes its fast path
            // with no conversion.
            base.Value = new BindingCollection();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SetBindingBag"/> class.
        /// </summary>
        /// <param name="setBindingBag">The source object.</param>
        public SetBindingBag([NotNull] SetBindingBag setBindingBag)
            : base(Always.PassThroughNonNull(setBindingBag, nameof(setBindingBag)))
        {
        }

        internal SetBindingBag([NotNull] SetExtendedProperty setExtendedProperty, bool resetExtendee)
            : base(Check.PassThroughNonNull(setExtendedProperty, nameof(setExtendedProperty)), resetExtendee)
        {
        }

        #region Public Properties

        /// <summary>
        /// Gets a string that names the property on the extender object that's getting set by this action.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new string PropertyName => base.PropertyName;

        /// <summary>
        /// Gets a value indicating whether the value is a reference to a shared object.
        /// </summary>
        [Browsable(false)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new bool IsReference => base.IsReference;

        /// <summary>
        /// Gets the binding collection.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [DisplayName(@"Bindings")]
        [Description("Gets a collection of bindings held in this binding bag.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new BindingCollection Value
        {
            get
            {
                // The base value can also hold a BindingBag or another object, for example one
                // copied from another action. It is converted once here.
                BindingCollection typedValue = base.Value as BindingCollection;
                if (typedValue == null)
                {
                    BindingBag bindingBag = base.Value as BindingBag;
                    // If the base value is null or of another type, this yields an empty
                    // collection that replaces it.
                    typedValue = new BindingCollection();
                    IAbstractBinding[] bindings = bindingBag?.Bindings.ToArray();
                    // An empty bag adds nothing, so AddRange is skipped.
                    if ((bindings != null) && bindings.Any())
                    {
                        typedValue.AddRange(bindings);
                    }
                    // Stored back so later calls return the same instance, and edits made through
                    // Bindings are kept.
                    base.Value = typedValue;
                }
                return typedValue;
            }
        }

        /// <summary>
        /// Gets a collection of bindings held in this binding bag.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        [Browsable(false)]
        [Description("Gets a collection of bindings held in this binding bag.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BindingCollection Bindings => this.Value;

        /// <summary>
        /// Gets a value indicating whether there are no bindings in this binding bag.
        /// </summary>
        [Category("Classification")]
        [DefaultValue(true)]
        [Description("Indicates whether there are no bindings in this binding bag.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName(@"Is Empty")]
        public bool IsEmpty => this.Bindings.Count <= 0;


        #endregion

        #region Nonpublic Methods

        internal override bool ShouldSerialize()
        {
            // Only a non-empty bag is serialized, which matches IsEmpty's default value of true.
            return this.ShouldSerializeBindings();
        }

        #endregion

        #region Public Methods

        #region ICloneable

        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        public override object Clone()
        {
            return this.DeepClone();
        }

        #endregion

        #endregion

        #region Core Method

        /// <summary>
        /// Sets the parent/container value.
        /// </summary>
        protected override void SetPropertyCore()
        {
            // Each missing prerequisite throws its own error id before the provider is touched.
            if (this.Provider == null)
            {
                throw new InvalidOperationException(Resource1.SetBindingBag_ProviderCannotBeNullText).SetErrorId(@"BriviNex.{B1676B12}");
            }
            if (this.PropertyName == null)
            {
                throw new InvalidOperationException(Resource1.SetBindingBag_PropertyNameCannotBeNullText).SetErrorId(@"BriviNex.{505A20D9}");
            }
            if (this.Extendee == null)
            {
                throw new InvalidOperationException(Resource1.SetBindingBag_ExtendeeCannotBeNullText).SetErrorId(@"BriviNex.{2CBB9E98}");
            }
            // Only a BindingExtender can take a binding bag; any other provider is rejected.
            if (!(this.Provider is BindingExtender typedProvider))
            {
                throw new InvalidOperationException(Resource1.SetBindingBag_ProviderMustBeBindingExtender).SetErrorId(@"BriviNex.{6CF94C0F}");
            }
            // The set runs between BeginInit and EndInit on the extender.
            typedProvider.BeginInit();
            // The bag is built from a snapshot array, so later changes to Bindings do not reach
            // the extender until this action runs again.
            typedProvider.SetBindingBag(this.Extendee, new BindingBag(null, this.Bindings.ToArray()));
            typedProvider.EndInit();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Deep clones this instance to a new instance of <see cref="SetBindingBag"/>.
        /// </summary>
        /// <returns>A new instance of <see cref="SetBindingBag"/>.</returns>
        [NotNull]
        private SetBindingBag DeepClone()
        {
            return new SetBindingBag(this);
        }

        #endregion

        private bool ShouldSerializeBindings()
        {
            return !this.IsEmpty;
        }

        /// <summary>
        /// The designer serializer looks up ShouldSerialize plus the property name, so an empty
        /// Value is left out of the serialized output.
        /// </summary>
        private bool ShouldSerializeValue()
        {
            return !this.IsEmpty;
        }
    }
}
