/*
 * Immutable lexical token: a type plus at most one payload, filled in by a static factory that
 * matches the type. The constructor is private and the payload properties are private-init, so the
 * factories are the only way to build a token. Value equality and the hash code cover the type and
 * all four payloads, and ToString chooses which payload to print from the token type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.DotProlog.Parsing;

/// <summary>
/// Lexical token.
/// </summary>
[PublicAPI]
public class Token
{
    /// <summary>
    /// Assigned only in the constructor, so a token's type never changes after creation.
    /// </summary>
    private readonly TokenType TokenTypeField;

    /// <summary>
    /// Only the type is set here; each factory then sets its one payload in an object initializer,
    /// which the private init accessors allow.
    /// </summary>
    private Token(TokenType tokenType)
    {
        this.TokenTypeField = tokenType;
    }

    /// <summary>
    /// Double parameter.
    /// </summary>
    [PublicAPI]
    public double DoubleParameter { [Pure] get; private init; }

    /// <summary>
    /// Error parameter.
    /// </summary>
    [CanBeNull]
    [PublicAPI]
    public TextParsingError ErrorParameter { [Pure] get; private init; }

    /// <summary>
    /// UInt64 parameter.
    /// </summary>
    [CLSCompliant(false)]
    [PublicAPI]
    public ulong UInt64Parameter { [Pure] get; private init; }

    /// <summary>
    /// String parameter.
    /// </summary>
    [CanBeNull]
    [PublicAPI]
    public string StringParameter { [Pure] get; private init; }

    /// <summary>
    /// Token type.
    /// </summary>
    [PublicAPI]
    public TokenType TokenType
    {
        [Pure]
        get => this.TokenTypeField;
    }

    /// <summary>
    /// Creates a token that does not have any parameter.
    /// </summary>
    [NotNull]
    [PublicAPI]
    public static Token Create(TokenType tokenType)
    {
        // No payload is set, so DoubleParameter and UInt64Parameter stay 0 and both reference
        // parameters stay null; such tokens compare equal whenever their types match.
        return new Token(tokenType);
    }

    /// <summary>
    /// Creates a name token.
    /// </summary>
    /// <param name="name">Name.</param>
    /// <returns>Name token.</returns>
    [NotNull]
    [PublicAPI]
    [SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
    public static Token CreateName([NotNull] string name)
    {
        // Rejects a null name before the token is built, so a Name token made here always has a
        // non-null StringParameter.
        Always.RequiresNotNull(name);

        return new Token(TokenType.Name)
        {
            StringParameter = name,
        };
    }

    /// <summary>
    /// Creates a double-quoted list token.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Double-quoted list token.</returns>
    [NotNull]
    [PublicAPI]
    [SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
    public static Token CreateDoubleQuotedList([NotNull] string value)
    {
        Always.RequiresNotNull(value);

        return new Token(TokenType.DoubleQuotedList)
        {
            StringParameter = value,
        };
    }

    /// <summary>
    /// Creates an error token.
    /// </summary>
    /// <param name="error">Error.</param>
    /// <returns>Error token.</returns>
    [NotNull]
    [PublicAPI]
    [SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
    public static Token CreateError([NotNull] TextParsingError error)
    {
        Always.RequiresNotNull(error);

        return new Token(TokenType.Error)
        {
            ErrorParameter = error,
        };
    }

    /// <summary>
    /// Creates a float number token.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Float number token.</returns>
    [NotNull]
    [PublicAPI]
    public static Token CreateFloatNumber(double value)
    {
        // Only DoubleParameter is set; equality and hashing still read the other payloads, which
        // stay at their defaults.
        return new Token(TokenType.FloatNumber)
        {
            DoubleParameter = value,
        };
    }

    /// <summary>
    /// Creates an integer token.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Integer token.</returns>
    [NotNull]
    [CLSCompliant(false)]
    [PublicAPI]
    public static Token CreateInteger(ulong value)
    {
        // The value is unsigned, so an Integer token carries no sign of its own.
        return new Token(TokenType.Integer)
        {
            UInt64Parameter = value,
        };
    }

    /// <summary>
    /// Creates a back-quoted string token.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <returns>Back-quoted string token.</returns>
    [NotNull]
    [PublicAPI]
    [SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
    public static Token CreateString([NotNull] string value)
    {
        Always.RequiresNotNull(value);

        // Note the type is BackQuotedString, not a type named after the method.
        return new Token(TokenType.BackQuotedString)
        {
            StringParameter = value,
        };
    }

    /// <summary>
    /// Creates a variable token.
    /// </summary>
    /// <param name="name">Variable name.</param>
    /// <returns>Variable token.</returns>
    [NotNull]
    [PublicAPI]
    [SuppressMessage("ReSharper", "HeuristicUnreachableCode")]
    public static Token CreateVariable([NotNull] string name)
    {
        Always.RequiresNotNull(name);

        return new Token(TokenType.Variable)
        {
            StringParameter = name,
        };
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static bool operator ==([CanBeNull] Token left, [CanBeNull] Token right)
    {
        // Object.Equals returns true for two nulls and false for exactly one null, and otherwise
        // defers to the virtual Equals(object) below.
        return Object.Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static bool operator !=([CanBeNull] Token left, [CanBeNull] Token right)
    {
        return !Object.Equals(left, right);
    }

    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Exact runtime type match: an instance of a derived class never equals a plain Token,
        // even when every field matches.
        if (obj.GetType() != this.GetType()) return false;
        // The cast picks the protected field-by-field overload rather than recursing into this
        // method.
        return this.Equals((Token) obj);
    }

    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Folds the five fields together with multiply-by-397 and XOR; the fields match those
        // compared in Equals, so equal tokens hash equally, and a null reference payload
        // contributes 0.
        return ((((this.DoubleParameter.GetHashCode() * 397) ^ (this.ErrorParameter == null ? 0 : this.ErrorParameter.GetHashCode())) * 397 ^ this.UInt64Parameter.GetHashCode()) * 397 ^ (this.StringParameter == null ? 0 : this.StringParameter.GetHashCode())) * 397 ^ (int) this.TokenType;
    }

    [MustUseReturnValue]
    public override string ToString()
    {
        switch (this.TokenType)
        {
            case TokenType.Error:
                // An Error token without an error is only possible through
                // Create(TokenType.Error); it prints as the bare type name.
                if (this.ErrorParameter is null)
                {
                    return this.TokenType.ToString();
                }
                // Prints the error's code type and code, giving text of the form
                // Error(CodeType.Code).
                return String.Format(CultureInfo.CurrentCulture, "{0}({1}.{2})", this.TokenType, this.ErrorParameter.CodeType, this.ErrorParameter.Code);
            case TokenType.Name:
            case TokenType.Variable:
            case TokenType.DoubleQuotedList:
            case TokenType.BackQuotedString:
                // For example, a Name token holding foo prints as Name("foo"); quotes inside the
                // value are not escaped.
                return String.Format(CultureInfo.CurrentCulture, "{0}(\"{1}\")", this.TokenType, this.StringParameter);
            case TokenType.Integer:
                return String.Format(CultureInfo.CurrentCulture, "{0}({1})", this.TokenType, this.UInt64Parameter);
            case TokenType.FloatNumber:
                // Formatted with the current culture, so 1.5 can print as FloatNumber(1,5) under a
                // culture that uses a comma.
                return String.Format(CultureInfo.CurrentCulture, "{0}({1})", this.TokenType, this.DoubleParameter);
            default:
                // The remaining types carry no payload, so only the type name is printed.
                return this.TokenType.ToString();
        }
    }

    protected bool Equals([NotNull] Token other)
    {
        Always.RequiresNotNull(other);

        // double.Equals treats NaN as equal to NaN, so two FloatNumber tokens holding NaN compare
        // equal; strings are compared ordinally.
        return this.DoubleParameter.Equals(other.DoubleParameter) && Object.Equals(this.ErrorParameter, other.ErrorParameter) && this.UInt64Parameter == other.UInt64Parameter && String.Equals(this.StringParameter, other.StringParameter) && this.TokenType == other.TokenType;
    }
}
