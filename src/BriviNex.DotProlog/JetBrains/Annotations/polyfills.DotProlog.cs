// The JetBrains annotations as the DotProlog sources use them: [Pure] on properties and
// [return: NotNull] on methods, which the attribute targets of the JetBrains.Annotations package do
// not allow. These definitions take precedence over the package's within this assembly.

using System;

namespace JetBrains.Annotations
{
    /// <summary>Indicates that a method or property does not make any observable state changes.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    internal sealed class PureAttribute : Attribute
    {
    }

    /// <summary>Indicates that the value of the marked element can never be <c>null</c>.</summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class NotNullAttribute : Attribute
    {
    }
}
