namespace BriviNex.BaseLib.LiveBinding;

using Annotations;

using Diagnostics;

using JetBrains.Annotations;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

/// <summary>
/// Extends components by giving them live binding capabilities.
/// </summary>
[Serializable]
[ComVisible(false)]
[CLSCompliant(true)]
[Category("Extender Providers")]
[Designable]
[Designer("BriviNex.BaseLib.Forms.Design.BindingExtenderDesigner, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Description("Extends components by giving them live binding capabilities.")]
[DisplayName("Binding Extender")]
[global::BriviNex.BaseLib.Testing.InheritTestersAttribute(false)]
[global::BriviNex.BaseLib.Testing.InstancesAttribute(@"BriviNex.BaseLibFactory.LiveBinding.BindingExtenderInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[global::BriviNex.BaseLib.Testing.TesterAttribute("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxBitmap(typeof(BindingExtender))]
[ProvideProperty("Binding", typeof(IComponent))]
[ProvideProperty("BindingBag", typeof(IComponent))]
public sealed class BindingExtender : BindingExtenderCore
{
    #region Constructor(s)

    /// <summary>
    /// Constructor.
    /// </summary>
    public BindingExtender()
    {
    }

    /// <summary>
    /// Constructor. Initializes a new instance by copying the settings from the passed one.
    /// <para>
    /// Signature is required by
    /// <a href="@baselib_ms_serialization_copyctor">serialization basics recommended pattern</a>.
    /// </para>
    /// </summary>
    /// <param name="bindingExtender"></param>
    public BindingExtender([NotNull] BindingExtender bindingExtender)
        : base(Always.PassThroughNonNull(bindingExtender))
    {
    }

    /// <summary>
    /// Constructor. Adds this instance to a container.
    /// </summary>
    /// <param name="container"></param>
    public BindingExtender([NotNull] IContainer container)
        : base(Always.PassThroughNonNull(container))
    {
    }

    /// <summary>
    /// Deserialization constructor.
    /// Signature is required by serialization pattern.
    /// </summary>
    private BindingExtender([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info), context)
    {
    }

    #endregion

    #region ICloneable methods

    /// <summary>
    ///  Creates an exact copy of this instance.
    /// </summary>
    /// <returns></returns>
    public override object Clone()
    {
        // Clone delegates to DeepClone so there is one copy path, the copy constructor, and the
        // result is always a new instance, never this. Because the class is sealed, the object
        // returned is always exactly a BindingExtender, so callers may cast it back without a type
        // check.
        return DeepClone();
    }

    #endregion

    #region Other members

    /// <summary>
    /// Creates a new instance of this instance, which is an exact copy of it - using the copy constructor.
    /// </summary>
    /// <returns></returns>
    [NotNull]
    private BindingExtender DeepClone()
    {
        // The clone holds only what the copy constructor chain copies. A new field or provided
        // property added to this class or its base must be copied there as well, or Clone, and
        // anything relying on it, will silently drop that value. The deserialization constructor
        // is a separate path, so such a field also needs handling there to survive serialization.
        // Passing this always satisfies the non-null check in the copy constructor, so that check
        // never fires here. The copy constructor takes no container, so this call adds nothing to
        // any container itself.
        return new BindingExtender(this);
    }

    #endregion
}
