/*
 * Code Contracts class for the _AENodeDescriptor interface, linked by ContractClassFor. Match
 * requires a non-null object to compare against, and Clone promises a non-null descriptor. Every
 * property, including QualifiedName, BrowsePath and NodePath, is left abstract and therefore
 * carries no contract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Navigation;
// ReSharper disable InconsistentNaming
// ReSharper disable StyleCop.SA1306

namespace BriviNex.EasyOpc.AlarmsAndEvents.ComTypes
{
    // ==================================================

    [ContractClassFor(typeof(_AENodeDescriptor))]
    internal abstract class AENodeDescriptorContract : _AENodeDescriptor
    {
        #region _AENodeDescriptor Members

        public bool Match(object other)
        {
            // Precondition only: nothing is promised about the boolean outcome of the match.
            ContractUtils.RequiresNotNull(other, "other");

            return default(bool);
        }

        public abstract string QualifiedName
        {
            get;
            set;
        }

        public AENodeDescriptor Clone()
        {
            // The cloned descriptor must never be null.
            ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();

            return default(AENodeDescriptor);
        }

        #endregion

        public abstract string DisplayString
        {
            get;
        }

        public abstract string ArgumentString
        {
            get;
        }

        public abstract BrowsePath BrowsePath
        {
            get;
            set;
        }

        public abstract bool IsNull
        {
            get;
        }

        public abstract bool IsRoot
        {
            get;
        }

        public abstract string NodeId
        {
            get;
        }

        public abstract string NodePath
        {
            get;
            set;
        }

        #region _AENodeDescriptor Members

        /// <summary>
        /// Forwards to System.Object.GetType. The explicit implementation is not reachable through
        /// this, so the call does not recurse.
        /// </summary>
        System.Type _AENodeDescriptor.GetType()
        {
            return this.GetType();
        }

        #endregion
    }
}
