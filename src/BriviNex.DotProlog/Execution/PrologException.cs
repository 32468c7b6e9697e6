using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.DotProlog.Terms;
using System;
using System.Runtime.Serialization;
using System.Security;

namespace BriviNex.DotProlog.Execution
{
    /// <summary>
    /// Exception representing a Prolog exception.
    /// </summary>
    [Serializable]
    public class PrologException : Exception
    {
	    #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">A message string.</param>
        /// <param name="ball">A Prolog term representing the message. See ISO/IEC 13211-1:1995 for more information
        /// about the ball.</param>
        public PrologException([NotNull, LocalizationRequired] string message, [NotNull] Term ball)
            : this(Always.PassThroughNonNull(message, nameof(message)), null, Always.PassThroughNonNull(ball, nameof(ball)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">A message string.</param>
        /// <param name="innerException">An exception that caused this one to be thrown.</param>
        /// <param name="ball">A Prolog term representing the message. See ISO/IEC 13211-1:1995 for more information
        /// about the ball.</param>
        public PrologException([NotNull, LocalizationRequired] string message, [CanBeNull] Exception innerException, [NotNull] Term ball)
            : base(Always.PassThroughNonNull(message, nameof(message)), innerException)
        {
            // Contract
            Always.RequiresNotNull(ball, nameof(ball));

            // Main
            Ball = ball;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ball">A Prolog term representing the message. See ISO/IEC 13211-1:1995 for more information
        /// about the ball.</param>
        public PrologException([NotNull] Term ball)
            : this((Exception)null, Always.PassThroughNonNull(ball, nameof(ball)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerException">An exception that caused this one to be thrown.</param>
        /// <param name="ball">A Prolog term representing the message. See ISO/IEC 13211-1:1995 for more information
        /// about the ball.</param>
        public PrologException([CanBeNull] Exception innerException, [NotNull] Term ball)
            : this(string.Format("A Prolog exception has been thrown. Ball: {0}.", Always.PassThroughNonNull(ball, nameof(ball))), innerException, Always.PassThroughNonNull(ball, nameof(ball)))
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Serialization context.</param>
        protected PrologException([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            // The base constructor has already restored the message and inner exception. Ball is
            // read under the same "Ball" key that GetObjectData writes, and a missing or null
            // entry fails here, which keeps Ball non-null after deserialization.
            Ball = info.GetObjectNotNull<Term>("Ball");
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A Prolog term representing the message. See ISO/IEC 13211-1:1995 for more information
        /// about the ball.
        /// </summary>
        [NotNull]
        public Term Ball { get; }

		#endregion

        #region Overrides of Exception

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="info"/> parameter is a null reference (<see langword="Nothing"/> in Visual Basic).</exception>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission.
        /// </exception>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Contract
            Always.RequiresNotNull(info, nameof(info));

            // Main
            base.GetObjectData(info, context);
            // The key must stay identical to the one read by the serialization constructor, or
            // data written by one side cannot be read by the other. The Term stored here has to be
            // serializable for the whole exception to serialize.
            info.AddValue("Ball", Ball);
        }

        #endregion
    }
}
