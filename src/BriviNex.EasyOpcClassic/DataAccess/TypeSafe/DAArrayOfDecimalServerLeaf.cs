namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.Generic;


/// <summary>
/// Provides a node in the Browser tree rendered as a leaf at the design time.
/// </summary>
/// <remarks>
/// <para>
/// <see cref="DAServerLeaf"/> is a specialization of <see cref="DAServerBrowserItem"/> for a leaf.
/// The leaves rendered in the Browser tree are represented in the program
/// as instances of type <b>DAServerLeaf</b>.
/// </para>
/// </remarks>
/// <seealso cref="DAServerBrowserItem"/>
/// <seealso cref="DAServerBrowserBranch"/>
/// <seealso cref="DAServerBrowser"/>
/// <seealso cref="DAArrayOfDecimalServer"/>
[ComVisible(false)]
[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
[TypeConverter(typeof(DAServerLeafConverter<DAArrayOfDecimalServerLeaf>))]
[Designable]
public class DAArrayOfDecimalServerLeaf :
    DAServerLeaf<decimal[], DAArrayOfDecimalLeafReadEventArgs, DAArrayOfDecimalLeafWriteEventArgs>
{
    /// <summary>
    /// Parameterless constructor for the visual editor. It chains with an empty name, so the null
    /// checks further down always pass on this path.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfDecimalServerLeaf()
        : this("")
    {
    }

    /// <summary>
    /// Uses the inherited DefaultAccessRights and goes through the two-argument constructor, whose
    /// checks have already run by the time this body executes.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfDecimalServerLeaf([NotNull] string name)
        : this(name, DefaultAccessRights)
    {
        ContractUtils.RequiresNotNull(name, "name");
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DAArrayOfDecimalServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
        : base(name, accessRights)
    {
        // These checks run only after the base constructor has finished, so a null argument
        // reaches the base before any exception is raised here.
        ContractUtils.RequiresNotNull(name, "name");
        ContractUtils.RequiresNotNull(accessRights, "accessRights");
    }
}
}
