using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.DotProlog.Syntax.Extensions
{
    /// <summary>
    /// Provides extension methods to operate on the <see cref="OperatorSpecifier" /> enumerated type.
    /// </summary>
    public static class OperatorSpecifierExtension
    {
        /// <summary>
        /// Translates a specifier into an operator class.
        /// </summary>
        /// <param name="specifier">An operator specifier.</param>
        /// <returns>
        /// An <see cref="OperatorClass" /> enumerated type value that corresponds to the given
        /// operator specifier.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="specifier" /> is invalid.
        /// </exception>
        public static OperatorClass GetClass(
            this OperatorSpecifier specifier)
        {
            // Body
            switch (specifier)
            {
                // The f comes first with one argument, which makes these prefix forms.
                case OperatorSpecifier.Fx:
                case OperatorSpecifier.Fy:
                    return OperatorClass.Prefix;
                // The f comes last, which makes these postfix forms.
                case OperatorSpecifier.Xf:
                case OperatorSpecifier.Yf:
                    return OperatorClass.Postfix;
                // The f sits between two arguments, which makes these infix forms.
                case OperatorSpecifier.Xfx:
                case OperatorSpecifier.Xfy:
                case OperatorSpecifier.Yfx:
                    return OperatorClass.Infix;
                default:
                    // Values cast from integers outside the enumeration reach this branch.
                    throw new ArgumentException("Invalid operator specifier.").SetErrorId("BriviNex.{266E0B36}");
            }
        }
    }
}
