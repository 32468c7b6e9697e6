using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// A COM exception that has been simulated internally.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_Exception))]
    [ComVisible(true)]
    [Description("A COM exception that has been simulated internally.")]
    [Guid("8C5F7DDD-E66C-4EBB-827B-EBFF74E4CA1B")]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "COM")]
    [SuppressMessage("BriviNex.Interoperability", "CX1409:NewComVisibleInterface")]
    public class SimulatedCOMException : COMException
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a <strong>SimulatedCOMException</strong> object.
        /// </summary>
        public SimulatedCOMException()
        { }

        /// <summary>
        /// Initializes a <strong>SimulatedCOMException</strong> object with a specified <paramref name="message"/>.
        /// </summary>
        public SimulatedCOMException([NotNull] string message)
            : base(message)
        {
            // This runs after base(message), so it restates the non-null message precondition.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes a <strong>SimulatedCOMException</strong> object with a specified <paramref name="message"/>
        /// and the <paramref name="inner"/> exception.
        /// </summary>
        public SimulatedCOMException([NotNull] string message, [CanBeNull] Exception inner)
            : base(message, inner)
        {
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes a <strong>SimulatedCOMException</strong> object with a specified <paramref name="message"/>
        /// and <paramref name="errorCode"/>.
        /// </summary>
        public SimulatedCOMException([NotNull] string message, int errorCode)
            : base(message, errorCode)
        {
            // errorCode is passed to COMException, which exposes it as the HResult of this
            // exception.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulatedCOMException"/> class with serialized data.
        /// </summary>
        /// <param name="info">
        /// The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="info"/> is a null reference.
        /// <para>-or-</para>
        /// <paramref name="context"/> is a null reference.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="info"/> contains inconsistent or invalid data.
        /// </exception>
        protected SimulatedCOMException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // COMException's serialization constructor restores the message, the inner exception
            // and the HResult.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }
        #endregion
    }
}
