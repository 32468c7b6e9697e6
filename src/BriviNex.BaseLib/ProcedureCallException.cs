/*
 * Plain exception type with no state of its own: each constructor forwards to the matching
 * Exception constructor, and COM clients see it through the standard _Exception interface.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib
{
    /// <summary>
    ///     An exception in procedure call infrastructure.
    /// </summary>
    [Serializable]
    [Description("An exception in procedure call infrastructure.")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("C64E17B8-3F4D-4985-9EAE-76BFDA878AA7")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(System.Runtime.InteropServices._Exception))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1409:NewComVisibleInterface")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ProcedureCallException : Exception
    {
        public ProcedureCallException()
        {
        }

        /// <summary>
        /// The null check runs after base(message), because a constructor initializer always runs
        /// first.
        /// </summary>
        public ProcedureCallException([NotNull] string message)
            : base(message)
        {
            ContractUtils.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// The inner exception may be null; only the message is required.
        /// </summary>
        public ProcedureCallException([NotNull] string message, [CanBeNull] Exception inner)
            : base(message, inner)
        {
            ContractUtils.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// Used by binary deserialization; the base restores the message, inner exception and other
        /// Exception fields.
        /// </summary>
        protected ProcedureCallException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }
    }
}
