using System.ComponentModel;

using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Testing
{
///<summary>
/// A very dynamic object :-)
///</summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
internal class StaticObject : DynamicProperties
{
}
}
