/*
 * Defines a serializable exception for failures while linking members; it adds no state of its own
 * beyond what Exception holds. The parameterless constructor chains into the message constructor
 * with a default message from resources, so that form also passes through the message null check.
 * The serialization constructor and GetObjectData hand all work to Exception, so serializing and
 * restoring carries only the base fields.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.ComponentModel.Linking
{
    #region Class MemberLinkingException

    /// <summary>
    /// The exception that is thrown when an error occurs during linking of members.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public class MemberLinkingException : Exception
    {
        /// <summary>
        /// Creates a new <see cref="MemberLinkingException"/> instance.
        /// </summary>
        public MemberLinkingException() : this(Resource1.MemberLinkingException_DefaultMessage)
        {
        }

        /// <summary>
        /// Creates a new <see cref="MemberLinkingException"/> instance.
        /// </summary>
        public MemberLinkingException([LocalizationRequired]
            [NotNull] string message)
            : base(message)
        {
            // The base constructor has already run with the message when this check executes, so a
            // null message is rejected only after Exception has been handed it.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Creates a new <see cref="MemberLinkingException"/> instance.
        /// </summary>
        public MemberLinkingException([LocalizationRequired]
            [NotNull] string message, [CanBeNull] Exception? innerException)
            : base(message, innerException)
        {
            // Same order as above: the check follows the base call. A null innerException is
            // allowed and leaves InnerException null.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected MemberLinkingException(
            [NotNull] SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            // The check runs after the base constructor has already been given info.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }

        #region ISerializable members

        /// <summary>
        /// Gets object data.
        /// </summary>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // Checks info before the base call writes the standard exception fields into it.
            ContractUtils.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
        }

        #endregion ISerializable members
    }
    #endregion
}
