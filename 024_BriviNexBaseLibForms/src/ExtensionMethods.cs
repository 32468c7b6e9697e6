#region Using directives

using Diag=System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.IandA;

#endregion


namespace BriviNex.BaseLib.Forms
{
}
