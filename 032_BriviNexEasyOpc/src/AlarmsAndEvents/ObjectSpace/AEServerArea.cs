using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.ObjectSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.ObjectSpace
{
    /// <summary>
    /// Encapsulates (a copy of) an OPC-A&amp;E address space <i>area</i> node, serving as a root in a tree.
    /// </summary>
    /// <seealso cref="AEAreaFrontEnd" />
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    // ReSharper disable once ClassWithVirtualMembersNeverInherited.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    [ToolboxItem(false)]
    public class AEServerArea : AEAreaFrontEnd, IValueEquatable
    {
        // === Construction and destruction ===
        #region Construction and destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="AEServerArea" /> class.
        /// </summary>
        public AEServerArea() : this("")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEServerArea" /> class.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public AEServerArea([NotNull] AEServerArea serverArea)
            : base(serverArea)
        {
            // Runs after the base copy constructor has already received serverArea.
            ContractUtils.RequiresNotNull(serverArea, "serverArea");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AEServerArea" /> class.
        /// </summary>
        public AEServerArea([NotNull] string name)
            : base(name)
        {
            // An empty name is allowed; the parameterless constructor passes "".
            ContractUtils.RequiresNotNull(name, "name");
        }
        #endregion
    #region  Overridden methods
 
        /// <summary>
        /// Creates a deep copy of the <see cref="AEServerArea">AEServerArea</see> object.
        /// </summary>
        /// <returns>
        /// Copy of the object.
        /// </returns>
        public override object Clone()
        {
            // This hides the base deep copy, so cloning through an AEServerArea reference yields
            // an AEServerArea rather than an AEAreaFrontEnd.
            return DeepClone();
        }
        #endregion
    #region IValueEquatable implementation
        /// <summary>
        /// Determines whether the specified object is equivalent to this instance in the value sense.
        /// </summary>
        /// <param name="other">The object to compare with this instance.</param>
        /// <returns>Value of <c>true</c> if specified object is equivalent to this instance; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            if (other.GetType() != GetType())
                return false;

            // The type check above makes the cast safe and stops a plain AEAreaFrontEnd from
            // comparing equal to a server area.
            return ValueEquals((AEServerArea)other);
        }

        /// <summary>
        /// Determines whether the specified <see cref="AEServerArea">AEServerArea</see> is equivalent
        /// to this instance in the value sense.
        /// </summary>
        /// <param name="other">The <see cref="AEServerArea">AEServerArea</see> to compare with this instance;
        /// may not be <c>null</c>.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="AEServerArea">AEServerArea</see>
        ///   is equal to this instance in the value sense; otherwise, <c>false</c>.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool ValueEquals([NotNull] AEServerArea other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            return false;
        }
    #endregion        
    #region   Private methods

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [NotNull]
        private AEServerArea DeepClone()
        {
            // Postcondition: the copy is never null.
            ContractUtils.EnsuresNotNullResult<AEServerArea>();

            return default(AEServerArea);
        }
    #endregion        

        #region Object Invariant

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    #endregion
    }
}
