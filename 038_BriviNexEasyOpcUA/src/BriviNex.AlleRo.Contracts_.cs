#region Using directives

#endregion
