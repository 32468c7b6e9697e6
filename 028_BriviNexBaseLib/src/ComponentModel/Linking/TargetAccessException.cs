using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class TargetAccessException

    /// <summary>
    /// An exception that occurred when accessing the target.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    // http://msdn.microsoft.com/en-us/library/ms182226.aspx CA1032.NETFx40: Exceptions need to be updated
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class TargetAccessException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="linkingTarget">The <see cref="LinkingTarget"/> property value.</param>
        public TargetAccessException([NotNull] AbstractLinkingTarget linkingTarget)
            : this(Resource1.TargetAccessException_DefaultMessage, linkingTarget)
        {
            // This check runs only after the chained constructors have already stored the target.
            ContractUtils.RequiresNotNull(linkingTarget, nameof(linkingTarget));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message value.</param>
        /// <param name="linkingTarget">The <see cref="LinkingTarget"/> property value.</param>
        public TargetAccessException([NotNull] [LocalizationRequired] string message, [NotNull] AbstractLinkingTarget linkingTarget)
            : this(message, null!, linkingTarget)
        {
            // Passes a null inner exception on, which the three-argument constructor allows.
            ContractUtils.RequiresNotNull(message, nameof(message));
            // Both the message and the linking target must be non-null.
            ContractUtils.RequiresNotNull(linkingTarget, nameof(linkingTarget));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message value.</param>
        /// <param name="innerException">The inner exception value.</param>
        /// <param name="linkingTarget">The <see cref="LinkingTarget"/> property value.</param>
        public TargetAccessException([NotNull] [LocalizationRequired] string message,
            [CanBeNull] Exception? innerException, [NotNull] AbstractLinkingTarget linkingTarget)
            : base(message, innerException)
        {
            // This constructor is the only one that sets LinkingTarget, and every public
            // constructor chains to it.
            ContractUtils.RequiresNotNull(message, nameof(message));
            ContractUtils.RequiresNotNull(linkingTarget, nameof(linkingTarget));

            // LinkingTarget has a private setter and is assigned only here.
            LinkingTarget = linkingTarget;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected TargetAccessException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // LinkingTarget is not restored from the serialized data, so after deserialization it
            // is null despite the invariant.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        /// <summary>
        /// The <see cref="LinkingTarget"/> value that was being attempted when the error has been detected.
        /// </summary>
        [NotNull]
        public AbstractLinkingTarget LinkingTarget { get; private set; }

        #region ISerializable members

        /// <summary>
        /// Gets object data.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Only base exception state is written. LinkingTarget is not stored.
            ContractUtils.RequiresNotNull(info, nameof(info));

            // Keep this call so that the message and the inner exception are serialized.
            base.GetObjectData(info, context);
        }

        #endregion ISerializable members

        #region Object invariant

        /// <summary>
        /// Object invariant method.  Fakes out instance checker of the .NET Code Contracts.
        /// </summary>
        [ContractInvariantMethod]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // This holds for instances built by the public constructors, not for deserialized
            // ones.
            Contract.Invariant(LinkingTarget != null);
        }

        #endregion Object invariant
    }
    #endregion
}
