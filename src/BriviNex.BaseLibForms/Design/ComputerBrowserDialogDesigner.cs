using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Designer for <see cref="ComputerBrowserDialog"/>.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ComputerBrowserDialogDesigner : ConcreteCommonDialogDesigner
    {
    }
}
