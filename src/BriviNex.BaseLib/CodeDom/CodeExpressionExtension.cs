using JetBrains.Annotations;

namespace BriviNex.BaseLib.CodeDom
{
    /// <summary>
    /// Contains extension members for the <see cref="System.CodeDom.CodeExpression"/> class.
    /// </summary>
    internal static class CodeExpressionExtension
    {
        /// <summary>
        /// Determines whether the specified CodeDOM expression is a reference which is rooted in a base object.
        /// </summary>
        /// <remarks>
        /// If the expression is a reference, we can perform operations on it with no additional evaluation effect
        /// such as when checking for <c>null</c>. If it is not a reference, we must watch out to only evaluate it once,
        /// such as by introducing a temporary variable.
        /// </remarks>
        [MustUseReturnValue]
        [Pure]
        public static bool IsRootedReference([NotNull] this System.CodeDom.CodeExpression codeExpression)
        {
            // Argument and base references name a value directly, so reading them again never
            // re-runs anything and they count as rooted.
            if (codeExpression is System.CodeDom.CodeArgumentReferenceExpression ||
                codeExpression is System.CodeDom.CodeBaseReferenceExpression)
                return (true);
            // A cast, event, field, indexer, method or property reference is rooted only if its
            // target is, so the check recurses down the target chain.
            if (codeExpression is System.CodeDom.CodeCastExpression codeCastExpression)
                return (IsRootedReference(codeCastExpression.Expression));
            if (codeExpression is System.CodeDom.CodeEventReferenceExpression codeEventReferenceExpression)
                return (IsRootedReference(codeEventReferenceExpression.TargetObject));
            if (codeExpression is System.CodeDom.CodeFieldReferenceExpression codeFieldReferenceExpression)
                return (IsRootedReference(codeFieldReferenceExpression.TargetObject));
            if (codeExpression is System.CodeDom.CodeIndexerExpression codeIndexerExpression)
                return (IsRootedReference(codeIndexerExpression.TargetObject));
            if (codeExpression is System.CodeDom.CodeMethodReferenceExpression codeMethodReferenceExpression)
                return (IsRootedReference(codeMethodReferenceExpression.TargetObject));
            if (codeExpression is System.CodeDom.CodePropertyReferenceExpression codePropertyReferenceExpression)
                return (IsRootedReference(codePropertyReferenceExpression.TargetObject));
            // The set-value, this and variable references are the other leaves that end the chain
            // as rooted.
            if (codeExpression is System.CodeDom.CodePropertySetValueReferenceExpression ||
                codeExpression is System.CodeDom.CodeThisReferenceExpression ||
                codeExpression is System.CodeDom.CodeVariableReferenceExpression)
                return (true);
            // Anything else, such as a method invocation or an object creation, may have effects
            // on each evaluation, so it is never treated as rooted.
            return (false);
        }
    }
}
