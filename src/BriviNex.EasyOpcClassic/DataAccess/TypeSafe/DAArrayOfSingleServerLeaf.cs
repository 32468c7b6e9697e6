using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    // ReSharper disable CheckNamespace

    /// <summary>
    /// Represents an OPC-DA server leaf that holds<br/>
    /// the value of type Array of Float.
    /// </summary>
    /// <seealso cref="TypeSafe" />
    [BriviNex.BaseLib.Annotations.Designable]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [System.ComponentModel.TypeConverter(typeof(BriviNex.EasyOpc.DataAccess.Generic.DAServerLeafConverter<DAArrayOfSingleServerLeaf>))]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DAArrayOfSingleServerLeaf: BriviNex.EasyOpc.DataAccess.Generic.DAServerLeaf<float[], DAArrayOfSingleLeafReadEventArgs, DAArrayOfSingleLeafWriteEventArgs>
    {
        #region // Constructors
        /// <summary>Creates an instance of the <see cref="DAArrayOfSingleServerLeaf"/> class.</summary>
        /// <remarks>
        /// Constructs an object of the class with the following defaults:
        /// <list type="bullet">
        ///   <item><description><tt>Name</tt> property is set to empty string.</description></item>
        ///   <item><description><tt>AccessRights</tt> property is set to <see cref="P:BriviNex.EasyOpc.DataAccess.Generic.DAServerLeaf.DefaultAccessRights"/>.</description></item>
        /// </list>
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfSingleServerLeaf()
            : this("")
        {
        }


        /// <summary>Creates an instance of the <see cref="DAArrayOfSingleServerLeaf"/> class with the specified parameters.</summary>
        /// <param name="name">
        /// The value used to initialize the <see cref="P:BriviNex.BaseLib.ObjectSpace.Node.Name">Name</see> property.
        /// </param>
        /// <remarks>
        /// Constructs an object of the class with the specified mandatory properties.
        /// Other properties are initialized with the following defaults:
        /// <list type="bullet">
        ///   <item><description><tt>AccessRights</tt> property is set to <see cref="P:BriviNex.EasyOpc.DataAccess.Generic.DAServerLeaf.DefaultAccessRights"/>.</description></item>
        /// </list>
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="name"/> is null.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfSingleServerLeaf([NotNull] string name)
            : this(name, DAServerLeaf.DefaultAccessRights)
        {
            // The two-argument constructor has already run by the time this line is reached, and
            // it checks the name itself. This check restates the non-null precondition for this
            // overload so that the contract tools see it here as well. An empty name passes, which
            // is what the parameterless constructor relies on.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, "name");
        }


        /// <summary>Creates an instance of the <see cref="DAArrayOfSingleServerLeaf"/> class with the specified parameters.</summary>
        /// <param name="name">
        /// The value used to initialize the <see cref="P:BriviNex.BaseLib.ObjectSpace.Node.Name">Name</see> property.
        /// </param>
        /// <param name="accessRights">
        /// The value used to initialize the <see cref="DAServerLeaf.AccessRights">AccessRights</see> property.
        /// </param>
        /// <remarks>
        /// Constructs an object of the class with the specified mandatory properties.
        /// </remarks>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="name"/> is null.
        /// -or-
        /// <paramref name="accessRights"/> is null.</exception>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAArrayOfSingleServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
            : base(name, accessRights)
        {
            // The base constructor is given the name before this body runs. This check records the
            // precondition at this class's level. An empty string is allowed; only null is
            // rejected.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(name, "name");
            // Access rights is a reference type here, and null is rejected. Code that omits the
            // rights should go through the one-argument constructor, which supplies
            // DAServerLeaf.DefaultAccessRights.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(accessRights, "accessRights");
        }
        #endregion // Constructors

    }
}
