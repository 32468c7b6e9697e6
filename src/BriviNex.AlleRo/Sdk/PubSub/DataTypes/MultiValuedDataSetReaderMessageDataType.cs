using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.DataTypes;

/// <summary>
/// Server can support different encodings for PubSub messages. 
/// Example to sendcombined JSON and UA Binary based messages
/// </summary>
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class MultiValuedDataSetReaderMessageDataType(
    [ItemNotNull, NotNull] List<DataSetReaderMessageDataType> elementList)
    : DataSetReaderMessageDataType
{
    /// <summary>
    /// Shallow copy: the clone shares the same element list instance, so changes to the list show
    /// through both.
    /// </summary>
    public override object Clone() => MemberwiseClone();

    /// <summary>
    /// Every element is checked for null at construction; later additions to the list are not
    /// checked.
    /// </summary>
    [ItemNotNull, NotNull]
    public List<DataSetReaderMessageDataType> ElementList { get; } =
        elementList.PassThroughAllNonNull(nameof(elementList));
}
