namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// <para>For internal use. Allows compilation of the feature, that utilises attribute compatible with .NET 2.0 while targeting earlier frameworks.</para>
    /// <para>Do not remove the attribute. Do not rename the attribute. The compiler looks for this exact name.</para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    // ReSharper disable once UnusedType.Global
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// The compiler constructs this attribute on the module and passes the ref safety rules
        /// version as its argument. The constructor signature has to stay exactly as it is, because
        /// the compiler looks for it.
        /// </summary>
        public RefSafetyRulesAttribute(int o)
        {
            this.Version = o;
        }
    }
}
