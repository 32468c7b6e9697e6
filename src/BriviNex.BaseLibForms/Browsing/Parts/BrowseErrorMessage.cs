/*
 * Holds one browse error as plain settable data: its kind and level, the optional sender and the
 * node with parent it concerns, a message in RTF, a plain-text view of that message and an
 * optional exception.
 */
using System;

using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Parts;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class BrowseErrorMessage
{
public BrowseErrorKind Kind { get; set; }

public BrowseErrorLevel Level { get; set; }

[CanBeNull]
public object Sender { get; set; }

[CanBeNull]
internal BrowseNodeWithParent Parent { get; set; }

[LocalizationRequired(true)]
[CanBeNull]
public string Message { get; set; }

[LocalizationRequired(true)]
[CanBeNull]
public string MessageText => Message.ConvertRtfToText();

[CanBeNull]
public Exception Exception { get; set; }
}
