/*
 * Exception for a queue that cannot accept more elements. Because it derives from
 * OutOfMemoryException, any handler catching OutOfMemoryException also catches it. Each
 * constructor forwards to the base; the parameterless one takes its text from a resource string.
 * GetObjectData only checks its argument before delegating, so the serialized form is the base
 * one.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib
{
    /// <summary>
    ///     <Title lang="en">An exception thrown when it was not possible to en-queue more elements into the queue.</Title>
    ///     <DevelopmentStatus lang="en">Unstable</DevelopmentStatus>
    /// 
    /// </summary>
    [Serializable]
    [Description("An exception thrown when it was not possible to enqueue more elements into the queue.")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("E65C688E-8B70-44FD-8648-B433DD1D3E84")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(System.Runtime.InteropServices._Exception))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1409:NewComVisibleInterface")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class QueueOverflowException : OutOfMemoryException
    {
        /// <summary>
        /// Chains to the message constructor, so the resource text goes through the same null check
        /// as any caller's message.
        /// </summary>
        public QueueOverflowException()
            : this(Resource1.QueueOverflowException_DefaultMessage)
        {
        }

        /// <summary>
        /// The message is marked as text that should be localized; null is rejected only after the
        /// base constructor has run.
        /// </summary>
        public QueueOverflowException(
            [JetBrains.Annotations.LocalizationRequired(true)] [JetBrains.Annotations.NotNull] string message)
            : base(message)
        {
            ContractUtils.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// The inner exception may be null; only the message is required.
        /// </summary>
        public QueueOverflowException(
            [JetBrains.Annotations.LocalizationRequired(true)] [JetBrains.Annotations.NotNull] string message, [JetBrains.Annotations.CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            ContractUtils.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// Reads back only what the base type wrote, since GetObjectData adds nothing of its own.
        /// </summary>
        protected QueueOverflowException([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [System.Security.SecurityCritical]
        public override void GetObjectData([JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            base.GetObjectData(info, context);
        }
    }
}
