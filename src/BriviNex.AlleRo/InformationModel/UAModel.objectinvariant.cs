namespace BriviNex.EasyOpc.UA.InformationModel;

// ObjectInvariant for disabled contracts.
#if (!CONTRACTS_FULL)

partial class UAModel
{
    [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
        "CA1811:AvoidUncalledPrivateCode", Justification = "UsedImplicitlyAttribute")]
    [global::JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}

#endif // (!CONTRACTS_FULL)
