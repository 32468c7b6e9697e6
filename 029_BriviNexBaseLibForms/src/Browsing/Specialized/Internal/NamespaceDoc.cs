namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{

/// <summary>
/// This namespace provides internal classes for browsing specialization.
/// </summary>
// ncrunch: no coverage start
internal class NamespaceDoc
{
}

// ncrunch: no coverage end

}
