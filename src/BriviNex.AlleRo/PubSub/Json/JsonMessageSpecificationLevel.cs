/*
 * Lists the JSON message specification revisions in release order, numbered 0 to 5, with
 * LastReleasedVersion naming the newest.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Json
{
#pragma warning disable 1591 // Missing XML comment

[ComVisible(false)]
[Designable(true)]
[DisplayName2("JSON Message Specification Level")]
public enum JsonMessageSpecificationLevel
{
	[DisplayName2("Version 1.04")]
	Version_1_04 = 0,

	[DisplayName2("Version 1.04.2")]
	Version_1_04_2,

	[DisplayName2("Version 1.04.10")]
	Version_1_04_10,

	[DisplayName2("Version 1.05.01")]
	Version_1_05_01,

	[DisplayName2("Version 1.05.03")]
	Version_1_05_03,

	[DisplayName2("Version 1.05.04")]
	Version_1_05_04,

	/// <summary>
	/// Shares value 5 with Version_1_05_04, so it is hidden from property browsers to avoid a
	/// duplicate entry, and converting 5 to a name may return either.
	/// </summary>
	[Browsable(false)]
	[DisplayName2("Last Released Version")]
	LastReleasedVersion = Version_1_05_04,
}

#pragma warning restore 1591 // Missing XML comment

}
