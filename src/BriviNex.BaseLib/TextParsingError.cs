using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib
{
    /// <summary>
    /// Represents an error in text parsing.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof (_TextParsingError))]
    [ComVisible(true)]
    [Description("Represents an error in text parsing.")]
    [Guid("9ABC282A-1FE5-4C9B-B09B-F77A037678EA")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [MembersFrom(typeof (_GenericError))]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    public class TextParsingError : GenericError, _TextParsingError, ITextParsingError
    {
        #region Construction

        /// <summary>
        /// Initializes the <see cref="TextParsingError"/> object.
        /// </summary>
        public TextParsingError()
            : this(NullEnum)
        { }

        /// <summary>
        /// Initializes the <see cref="TextParsingError"/> object.
        /// </summary>
        /// <param name="code">
        /// Code for the error.
        /// </param>
        public TextParsingError([NotNull] Enum code)
            : this(code, MakeDefaultMessage(code))
        {
            // This runs after the chained constructor has already used the code, so it restates
            // the precondition for the contract tools.
            ContractUtils.RequiresNotNull(code, nameof(code));
        }

        /// <summary>
        /// Initializes the <strong>TextParsingError</strong> object.
        /// </summary>
        /// <param name="code">
        /// Code for the error.
        /// </param>
        /// <param name="message">
        /// Message describing the error.
        /// </param>
        public TextParsingError([NotNull] Enum code, [NotNull] string message)
            : this(code, message, null)
        {
            ContractUtils.RequiresNotNull(code, nameof(code));
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes the <see cref="TextParsingError"/> object.
        /// </summary>
        public TextParsingError([NotNull] Enum code, [NotNull] string message, [CanBeNull] Exception innerException)
            : base(code, message, innerException)
        {
            // This is the constructor all the other overloads reach. It hands the arguments to
            // GenericError, which stores them and enforces the invariant.
            ContractUtils.RequiresNotNull(code, nameof(code));
            ContractUtils.RequiresNotNull(message, nameof(message));
        }
        #endregion

        #region Operator Methods

        /// <summary>
        /// Operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull] TextParsingError left, [CanBeNull] TextParsingError right)
        {
            // The static object.Equals covers null and the same reference before it calls the
            // virtual Equals(object).
            return Equals(left, right);
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull] TextParsingError left, [CanBeNull] TextParsingError right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Object Methods

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Null is never equal to an instance, and this check must come before GetType is
            // called on obj.
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so this class and its subclasses never compare
            // equal to one another.
            if (obj.GetType() != GetType())
                return false;
            return Equals((TextParsingError)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // The base hash is kept, so the hash depends on Code alone.
            return base.GetHashCode();
        }
        #endregion

        #region _TextParsingError

        /// <summary>
        /// This is an explicit COM member that is routed through ToString.
        /// </summary>
        string _TextParsingError.DisplayString
        {
            get { return ToString(); }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Indicates whether this object and a specified object are equal.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] TextParsingError other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return false;
        }
        #endregion

        #region COM-only methods

        /// <summary>
        /// This exposes the runtime type through the _TextParsingError interface for COM clients.
        /// </summary>
        Type _TextParsingError.GetType()
        {
            return GetType();
        }
        #endregion
    }
}
