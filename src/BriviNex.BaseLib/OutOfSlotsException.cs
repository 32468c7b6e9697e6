using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// An exception thrown when there is not enough empty slots in the allocation table.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof (_Exception))]
    [ComVisible(true)]
    [Description("An exception thrown when there is not enough empty slots in the allocation table.")]
    [Guid("C8579CB6-4C61-45A0-9B7E-2EEE732C6E31")]
    [Serializable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.Interoperability", "CX1409:NewComVisibleInterface")]
    public class OutOfSlotsException : OutOfMemoryException
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a <strong>OutOfSlotsException</strong> object.
        /// </summary>
        public OutOfSlotsException()
            : this(Resource1.OutOfSlotsException_DefaultMessage)
        { }

        /// <summary>
        /// Initializes a <strong>OutOfSlotsException</strong> object with the specified <paramref name="message"/>.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error.
        /// </param>
        public OutOfSlotsException([NotNull] [LocalizationRequired] string message)
            : base(message)
        {
            // This runs after base(message), so it restates the non-null message precondition for
            // the contract tools.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes a <strong>OutOfSlotsException</strong> object with a specified <paramref name="message"/>
        /// and the <paramref name="innerException"/> exception.
        /// </summary>
        public OutOfSlotsException([NotNull] [LocalizationRequired] string message, [CanBeNull] Exception innerException)
            : base(message, innerException)
        {
            // innerException may be null, but message may not.
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutOfSlotsException"/> class with serialized data.
        /// </summary>
        protected OutOfSlotsException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // OutOfMemoryException's serialization constructor restores the message and the inner
            // exception.
            ContractUtils.RequiresNotNull(info, nameof(info));
        }
        #endregion

        #region Public Methods, Overrides

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="SerializationInfo"/>
        /// with information about the exception.
        /// </summary>
        /// <param name="info">
        /// The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown. 
        /// </param>
        /// <param name="context">
        /// The <see cref="StreamingContext"/> that contains contextual information about the source or destination. 
        /// </param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // info is checked here before the base call writes the standard exception fields into
            // it.
            ContractUtils.RequiresNotNull(info, nameof(info));
            // This class adds no fields, so the base data alone is enough to round-trip it.
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
