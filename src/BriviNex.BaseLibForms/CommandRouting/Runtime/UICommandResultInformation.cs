using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    /// <summary>
    /// Represents a command execution result, and provides additional options related to the command route.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1036:OverrideMethodsOnComparableTypes")]
    [SuppressMessage("Microsoft.Usage", "CA2218:OverrideGetHashCodeOnOverridingEquals")]
    [Designable(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UICommandResultInformation : Object2
    {
        /// <summary>
        /// Represents the predefined command result informations.
        /// </summary>
        [NotNull]
        public static readonly UICommandResultInformation ContinueRouting =
            new UICommandResultInformation(UICommandResult.ContinueRouting);

        /// <summary>
        /// Represents the predefined command result informations.
        /// </summary>
        [NotNull]
        public static readonly UICommandResultInformation WasProcessed =
            new UICommandResultInformation(UICommandResult.WasProcessed);

        #region Methods

        /// <summary>
        /// Determines whether the specified <see cref="UICommandResultInformation"/> object is equal to this instance.
        /// </summary>
        /// <param name="other">A <see cref="UICommandResultInformation"/> object to compare with this instance.</param>
        protected bool Equals([NotNull] UICommandResultInformation other)
        {
            // The base part, CommandResult and ContinueTargetSuggestion must all match. The
            // suggestion is compared with its own Equals, and two nulls match.
            Always.RequiresNotNull(other, nameof(other));
            return (base.Equals(other) && CommandResult == other.CommandResult
                && Equals(ContinueTargetSuggestion, other.ContinueTargetSuggestion)
            );
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/>, is equal to this instance.
        /// </summary>
        /// <param name="obj">The object compared to this instance.</param>
        /// <returns>true if the specified <see cref="System.Object"/> is equal to this instance;
        /// otherwise, false.</returns>
        [SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals")]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // As in UICommandEventArgs, the types must match exactly, so a derived result never
            // equals a base one.
            if (obj.GetType() != GetType())
                return false;
            // The cast cannot fail because the type was checked just above.
            return Equals((UICommandResultInformation)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>A hash code for the instance, suitable for use in hashing algorithms and data structures
        /// like a hash table.
        /// </returns>
        [SuppressMessage("Microsoft.Usage", "CA2218:OverrideGetHashCodeOnOverridingEquals")]
        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing when the
            // build enables overflow checks.
            unchecked
            {
                // Folds in the same parts Equals compares, in a fixed order. Example: base hash 1,
                // CommandResult as 2 and no suggestion give (1*397)^2 = 399, then 399*397^0 =
                // 158403.
                int result = base.GetHashCode();
                result = (result * 397) ^ (int)CommandResult;
                // This and CommandResult are settable, so changing either after the object is
                // stored as a hash key leaves it under its old hash.
                result = (result * 397) ^ (ContinueTargetSuggestion != null ? ContinueTargetSuggestion.GetHashCode() : 0);
                return result;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UICommandResultInformation left, [CanBeNull] UICommandResultInformation right)
        {
            // The static object.Equals handles nulls and then defers to the virtual Equals,
            // without calling this operator again.
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UICommandResultInformation left, [CanBeNull] UICommandResultInformation right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public UICommandResultInformation()
        {
            // The default here is ContinueRouting, while UIExecuteCommandEventArgs starts with
            // None.
            CommandResult = UICommandResult.ContinueRouting;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="commandResult">A value that represents a <see cref="UICommandResult"/> value
        /// that indicates command execution result.</param>
        public UICommandResultInformation(UICommandResult commandResult)
        {
            // The shared ContinueRouting and WasProcessed instances are built with this
            // constructor. Their properties stay settable, so a change to either is seen by every
            // user of it.
            CommandResult = commandResult;
        }

        #region Object description and conversions

        /// <summary>
        /// Returns a string representation of the object, suitable for debugging.
        /// </summary>
        /// <returns>String representation of the object.</returns>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object)")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object,System.Object)")]
        public override string ToString()
        {
            // The enum is printed through its own ToString, normally the member name.
            string result = string.Format(CultureInfo.CurrentCulture, "{0}", CommandResult);
            // The suggestion is appended only when set, so a plain result prints as the result
            // alone.
            if (ContinueTargetSuggestion != null)
                result += string.Format(CultureInfo.CurrentCulture, ", continue to: {0}", ContinueTargetSuggestion);
            return result;
        }

        #endregion

        /// <summary>
        /// Gets or sets a value that represents a command execution result.
        /// It is a <see cref="UICommandResult"/> value that indicates command execution result.
        /// </summary>
        public UICommandResult CommandResult { get; set; }

        /// <summary>
        /// Gets or sets the command target that should continue on the routing, as suggested by the command sender.
        /// </summary>
        [CanBeNull]
        public IUICommandRoutingTarget ContinueTargetSuggestion { get; set; }

        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
