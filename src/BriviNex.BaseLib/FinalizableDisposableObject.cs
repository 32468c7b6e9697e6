namespace BriviNex.BaseLib;

/// <summary>
/// A <see cref="DisposableObject"/> with a finalizer, for objects that hold unmanaged resources: if the object is
/// never disposed, the garbage collector still frees its unmanaged resources (<see cref="DisposableObject.FreeUnmanagedObjects"/>).
/// </summary>
/// <threadsafety static="true" instance="true"/>
[CLSCompliant(true)]
[ComVisible(false)]
public class FinalizableDisposableObject : DisposableObject
{
	/// <summary>
	/// Finalizer. It runs only when <see cref="DisposableObject.Dispose"/> was never called; managed members may then
	/// already be finalized, so only the unmanaged resources are freed.
	/// </summary>
	~FinalizableDisposableObject()
	{
		DisposeCore(false);
	}

	/// <summary>
	/// Closes the object, freeing its managed and unmanaged resources. The same as <see cref="DisposableObject.Dispose"/>.
	/// </summary>
	public void Close()
	{
		Dispose();
	}
}
