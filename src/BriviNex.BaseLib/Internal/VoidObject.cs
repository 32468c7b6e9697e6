using System.Diagnostics;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Internal;

/// <summary>
/// Implements type for which there is exactly one instance equal to <c>null</c>,
/// but which does not behave like <c>Nullable&lt;T&gt;</c>.
/// </summary>
/// <remarks>
/// <para>
/// Instance of <see cref="VoidObject"/> should be used as an "uninteresting" value of an argument that
/// is interpreted as being of a generic type. For example, <c>EventHandler&lt;VoidObject&gt;</c>
/// serves no purpose compared to <see cref="EventHandler"/>.
/// </para>
/// <para>
/// The type implements a "null" object, because its <see cref="ToString">ToString</see>
/// method returns an empty string. This way, everything else behaves normally when
/// converting generic values to strings.
/// </para>
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class VoidObject: ICloneable
{
    #region Construction

    // Prevents other classes from instantiating
    private VoidObject()
    {
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Returns an empty string.
    /// </summary>
    /// <returns>
    /// An empty string (<see cref="String.Empty"/>).
    /// </returns>
    /// <remarks>
    /// This method behaves similarly to <see cref="Nullable.ToString"/>.
    /// </remarks>
    [MustUseReturnValue]
    public override string ToString()
    {
        // Returning an empty string rather than a type name keeps formatted output unchanged when
        // a generic value happens to be the single instance, so string concatenation and
        // interpolation show nothing for it.
        return String.Empty;
    }

    /// <summary>
    /// Clones this instance.
    /// </summary>
    /// <returns>
    /// Returns the <b>same instance</b> (class <see cref="VoidObject"/> is immutable).
    /// </returns>
    public object Clone()
    {
        // Returning this keeps Instance the only object of the type; since the only constructor is
        // private, identity comparison with Instance stays valid after cloning.
        return this;
    }

    #endregion

    #region Private fields

    /// <summary>
    /// Gets the one and only instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly VoidObject Instance = new VoidObject();

    #endregion
}
