namespace BriviNex.CommandLine
{
    /// <summary>
    /// This class serves only as documentation anchor for the namespace. This class is never actually used.
    /// </summary>
    class NamespaceDoc // StyleCop.CSharp.ReadabilityRules,SA1649
    {
        /// <summary>This method serves only as a marker to make code coverage tools think that the namespace is "executed".</summary>
        public NamespaceDoc() { } // StyleCop.CSharp.ReadabilityRules,SA1642
    }
}
