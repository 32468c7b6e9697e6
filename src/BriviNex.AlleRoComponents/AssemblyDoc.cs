using System.Runtime.InteropServices;

[assembly: ComVisible(true)]
