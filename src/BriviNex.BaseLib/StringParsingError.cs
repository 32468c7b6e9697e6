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
    /// Represents an error in string parsing.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof (_StringParsingError))]
    [ComVisible(true)]
    [Description("Represents an error in string parsing.")]
    [Guid("C71A621B-BDC2-4631-921F-77D3E489BDD6")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [MembersFrom(typeof (_TextParsingError))]
    [SuppressMessage("Microsoft.Contracts", "CC1080")]
    public class StringParsingError : TextParsingError, _StringParsingError, IStringParsingError
    {
        #region Construction

        /// <summary>
        /// Initializes the <strong>StringParsingError</strong> object.
        /// </summary>
        public StringParsingError()
            : this(NullEnum)
        { }

        /// <summary>
        /// Initializes the <strong>StringParsingError</strong> object.
        /// </summary>
        /// <param name="code">
        /// Code for the error.
        /// </param>
        public StringParsingError([NotNull] Enum code)
            : this(code, MakeDefaultMessage(code))
        {
            // This runs after the chained constructor, so it restates the precondition for the
            // contract tools.
            ContractUtils.RequiresNotNull(code, nameof(code));
        }

        /// <summary>
        /// Initializes the <strong>StringParsingError</strong> object.
        /// </summary>
        /// <param name="code">
        /// Code for the error.
        /// </param>
        /// <param name="message">
        /// Message describing the error.
        /// </param>
        public StringParsingError([NotNull] Enum code, [NotNull] string message)
            : this(code, message, null)
        {
            ContractUtils.RequiresNotNull(code, nameof(code));
            ContractUtils.RequiresNotNull(message, nameof(message));
        }

        /// <summary>
        /// Initializes the <see cref="StringParsingError"/> object.
        /// </summary>
        public StringParsingError([NotNull] Enum code, [NotNull] string message, [CanBeNull] Exception innerException)
            : base(code, message, innerException)
        {
            // This is the constructor all the other overloads reach. It passes the arguments to
            // TextParsingError and keeps the same non-null rules.
            ContractUtils.RequiresNotNull(code, nameof(code));
            ContractUtils.RequiresNotNull(message, nameof(message));
        }
        #endregion

        #region Operator Methods

        /// <summary>
        /// Operator ==.
        /// </summary>
        public static bool operator ==([CanBeNull] StringParsingError left, [CanBeNull] StringParsingError right)
        {
            // The static object.Equals handles null and the same reference, then calls the virtual
            // Equals(object) below.
            return Equals(left, right);
        }

        /// <summary>
        /// Operator !=.
        /// </summary>
        public static bool operator !=([CanBeNull] StringParsingError left, [CanBeNull] StringParsingError right)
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
            // Null is never equal to an instance, and this check prevents a call to GetType on
            // null.
            if (ReferenceEquals(obj, null))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The runtime types must match exactly, so a StringParsingError never equals a
            // TextParsingError or a GenericError with the same code.
            if (obj.GetType() != GetType())
                return false;
            return Equals((StringParsingError)obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // The base hash is kept, so the hash still depends on Code alone as in GenericError.
            return base.GetHashCode();
        }
        #endregion

        #region _StringParsingError

        /// <summary>
        /// This is an explicit COM member that is routed through ToString, so the Message text is
        /// shown.
        /// </summary>
        string _StringParsingError.DisplayString
        {
            get { return ToString(); }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Indicates whether this object and a specified object are equal.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        protected bool Equals([NotNull] StringParsingError other)
        {
            ContractUtils.RequiresNotNull(other, nameof(other));
            return false;
        }
        #endregion

        #region COM-only methods

        /// <summary>
        /// This exposes the runtime type through the _StringParsingError interface for COM clients.
        /// </summary>
        Type _StringParsingError.GetType()
        {
            return GetType();
        }
        #endregion
    }
}
