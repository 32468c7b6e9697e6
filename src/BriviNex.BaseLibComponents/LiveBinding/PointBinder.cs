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
/// Provides binding to connectivity points.
/// </summary>
[Serializable]
[ComVisible(false)]
[CLSCompliant(true)]
[Designable]
[Designer("BriviNex.BaseLib.Forms.Design.PointBinderDesigner, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Description("Provides binding to connectivity points.")]
[DisplayName("Point Binder")]
[global::BriviNex.BaseLib.Testing.InheritTestersAttribute(false)]
[global::BriviNex.BaseLib.Testing.InstancesAttribute(@"BriviNex.BaseLibFactory.LiveBinding.PointBinderInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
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
[ToolboxBitmap(typeof(PointBinder))]
public sealed class PointBinder : PointBinderCore
{
    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public PointBinder()
    {
    }

    /// <summary>
    /// Constructor. Adds this instance to a container.
    /// </summary>
    /// <param name="container"></param>
    public PointBinder([NotNull] IContainer container)
        : base(Always.PassThroughNonNull(container))
    {
    }

    /// <summary>
    /// Constructor. Initializes a new instance by copying the settings from the passed one.
    /// <para>
    /// Signature is required by
    /// <a href="@baselib_ms_serialization_copyctor">serialization basics recommended pattern</a>.
    /// </para>
    /// </summary>
    /// <param name="pointBinder"></param>
    public PointBinder([NotNull] PointBinder pointBinder)
        : base(Always.PassThroughNonNull(pointBinder))
    {
    }

    /// <summary>
    /// Deserialization constructor.
    /// Signature is required by serialization pattern.
    /// </summary>
    private PointBinder([NotNull] SerializationInfo info, StreamingContext context)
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
        // Clone goes through DeepClone so that copying has a single path, the copy constructor. It
        // always returns a new instance, never this, and because PointBinder is sealed the runtime
        // type is always exactly PointBinder.
        return DeepClone();
    }

    #endregion

    #region Other members

    /// <summary>
    /// Creates a new instance of this instance, which is an exact copy of it - using the copy constructor.
    /// </summary>
    /// <returns></returns>
    [NotNull]
    private PointBinder DeepClone()
    {
        // Only state copied by the copy constructor chain ends up in the clone. Any setting added
        // to this class or its base has to be copied there, and handled in the deserialization
        // constructor too, or Clone and serialization lose it without error. Passing this means
        // the constructor's non-null check always passes on this path. No container is passed to
        // the copy constructor here.
        return new PointBinder(this);
    }

    #endregion
}
