namespace BriviNex.BaseLibComponents
{
    /// <summary>
    /// Assembly-qualified names of the testers that <c>[Tester]</c> attributes name (the tester library is not
    /// part of the product; the names are only recorded).
    /// </summary>
    internal static class TestHelper
    {
        private const string TesterAssemblySuffix = ", BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff";

        public const string BinarySerializationTesterTypeName = "BriviNex.UnitTestLib.Testers.BinarySerializationTester" + TesterAssemblySuffix;
        public const string DataContractSerializationTesterTypeName = "BriviNex.UnitTestLib.Testers.DataContractSerializationTester" + TesterAssemblySuffix;
        public const string DefaultCtorTesterTypeName = "BriviNex.UnitTestLib.Testers.DefaultCtorTester" + TesterAssemblySuffix;
        public const string DefaultValueDataMemberTesterTypeName = "BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester" + TesterAssemblySuffix;
        public const string XamlSerializationTesterTypeName = "BriviNex.UnitTestLib.Testers.XamlSerializationTester" + TesterAssemblySuffix;
        public const string XmlSerializationTesterTypeName = "BriviNex.UnitTestLib.Testers.XmlSerializationTester" + TesterAssemblySuffix;
    }
}
