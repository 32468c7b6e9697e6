namespace BriviNex.BaseLib.Runtime.InteropServices
{
    namespace Design
    {
    }
}
