/*
 * Carries several DataSetReaderMessageDataType elements inside one instance of that same type, so
 * a list of reader message settings can be passed where a single one is expected.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Sdk.PubSub.DataTypes
{
    [Tester(@"BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=" + BriviNex.EasyOpc.ProductInfo.VersionText + @", Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class MultiValuedDataSetReaderMessageDataType : Opc.Ua.DataSetReaderMessageDataType
    {
        public MultiValuedDataSetReaderMessageDataType([NotNull, ItemNotNull] List<Opc.Ua.DataSetReaderMessageDataType> elementList)
        {
            ElementList = elementList.PassThroughAllNonNull(nameof(elementList));
        }

        public override object Clone()
        {
            // MemberwiseClone makes a shallow copy, so the clone shares the same ElementList list
            // object with this instance.
            return MemberwiseClone();
        }

        [NotNull, ItemNotNull]
        public List<Opc.Ua.DataSetReaderMessageDataType> ElementList { get; }
    }
}
