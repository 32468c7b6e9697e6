namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    #region Used namespaces

    using System.Runtime.InteropServices;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.EasyOpc.DataAccess.Generic;

    #endregion

    /// <summary>
    /// Represents an OPC DA server static <see cref='bool'/> leaf.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [TypeConverter(typeof(DAServerLeafConverter<DABooleanServerLeaf>))]
    [Designable]
    [ComVisible(false)]
    public class DABooleanServerLeaf : DAServerLeaf<bool, DABooleanLeafReadEventArgs, DABooleanLeafWriteEventArgs>
    {
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="DABooleanServerLeaf"/> class.
        /// Creates the object in an unitialized ("empty") state and sets to default values various properties.
        /// </summary>
        /// <remarks>
        /// This method calls <see cref="DABooleanServerLeaf(string)"/> with a default value of the <paramref name="name"/> parameter.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DABooleanServerLeaf()
            : this("")
        {
        }

        /// <overloads>Initializes a new instance of the <see cref="DABooleanServerLeaf"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="DABooleanServerLeaf"/> class.
        /// </summary>
        /// <param name="name">OPC leaf name.</param>
        /// <remarks>
        /// This method calls <see cref="DABooleanServerLeaf(string, DAAccessRight)"/> with a default value
        /// of the <paramref name="accessRights"/> parameter.
        /// </remarks>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DABooleanServerLeaf([NotNull] string name)
            : this(name, DAServerLeaf.DefaultAccessRights)
        {
            // This check runs after the chained two-argument constructor has already finished, and
            // that constructor checks the name itself. So this line never rejects anything the
            // chained constructor let through. The parameterless constructor passes an empty name,
            // which is non-null and passes both checks. An empty name is never rejected here.
            ContractUtils.RequiresNotNull(name, "name");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DABooleanServerLeaf"/> class.
        /// </summary>
        /// <param name="name">OPC leaf name.</param>
        /// <param name="accessRights">Access rights.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DABooleanServerLeaf([NotNull] string name, [NotNull] DAAccessRight accessRights)
            : base(name, accessRights)
        {
            // Both checks run only after the base constructor has already received the arguments.
            // A null name or null accessRights therefore reaches the base constructor before
            // either check throws.
            ContractUtils.RequiresNotNull(name, "name");
            // The one-argument constructor always supplies the shared default access rights here,
            // so this check can only fail when a caller calls this constructor directly with null.
            ContractUtils.RequiresNotNull(accessRights, "accessRights");
        }
        #endregion
    }
}
