/*
 * Wraps a native object built from a shared lock handle, and isLocked reports its state. The
 * public constructor creates the native object with ownership true, so Dispose or the finalizer
 * deletes it. Disposal follows the zero-handle check used throughout.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class LockRef : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal LockRef(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// arg0 is unwrapped through getCPtr, so null reaches native code as a zero pointer. If the
  /// native side records an exception, the wrapper already exists when it is thrown, and its
  /// finalizer will still run Dispose.
  /// </summary>
  public LockRef(SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t arg0) : this(libooklasuitePINVOKE.new_LockRef(SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t.getCPtr(arg0)), true) {
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(LockRef obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LockRef() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_LockRef(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Reads the state from native code on every call. Nothing is cached.
  /// </summary>
  public bool isLocked() {
    bool ret = libooklasuitePINVOKE.LockRef_isLocked(swigCPtr);
    return ret;
  }
}

}
