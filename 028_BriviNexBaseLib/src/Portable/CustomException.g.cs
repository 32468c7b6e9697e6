using System.Runtime.Serialization;
using BriviNex.BaseLib.Diagnostics.Contracts;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Portable
{
    /// <summary>
    /// This is the base class for all custom exception classes.
    /// </summary>
    [global::System.Serializable]
    [global::System.CLSCompliant(true)]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1058:TypesShouldNotExtendCertainBaseTypes")]
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    [Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class CustomException : global::System.ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomException" /> class.
        /// </summary>
        public CustomException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomException" /> class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public CustomException([global::JetBrains.Annotations.LocalizationRequired(true)] [global::JetBrains.Annotations.NotNull] string message)
            : base(message)
        {
            ContractUtils.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomException" /> class with a specified error message and
        /// a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or <c>null</c>.</param>
        public CustomException([global::JetBrains.Annotations.LocalizationRequired(true)] [global::JetBrains.Annotations.NotNull] string message,
            [global::JetBrains.Annotations.CanBeNull] global::System.Exception innerException)
            : base(message, innerException)
        {
            ContractUtils.RequiresNotNull(message, "message");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomException" /> class with serialized data.
        /// </summary>
        /// <param name="info">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected CustomException([global::JetBrains.Annotations.NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");
        }
    }
}
