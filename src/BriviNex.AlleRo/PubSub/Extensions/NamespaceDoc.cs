namespace BriviNex.EasyOpc.UA.PubSub.Extensions
{
    ////**
    ////* This is just for documentation.
    ////**
    [System.Runtime.CompilerServices.CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
