/*
 * Abstract base for the items of ComponentBag.Extensions; each subclass must define what happens
 * in BeginInit and EndInit.
 */
using System;
using System.ComponentModel;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Presentation.ComponentModel
{
[Serializable]
[Designable]
public abstract class ComponentExtension : ISupportInitialize
{
    #region ISupportInitialize interface methods

    public abstract void BeginInit();
    public abstract void EndInit();

    #endregion
}
}
