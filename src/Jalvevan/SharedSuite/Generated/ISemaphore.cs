/*
 * Wraps a native semaphore. wait, signal and value each forward to the native side and then
 * rethrow any exception the call left pending. Its ownership flag is private, unlike the protected
 * one in the sibling wrappers.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class ISemaphore : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal ISemaphore(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ISemaphore obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISemaphore() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          libooklasuitePINVOKE.delete_ISemaphore(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// A native failure surfaces as a C# exception right after the call returns, so callers handle it
  /// with try/catch.
  /// </summary>
  public virtual void wait() {
    libooklasuitePINVOKE.ISemaphore_wait(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void signal() {
    libooklasuitePINVOKE.ISemaphore_signal(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The count is read before the pending check and is returned only if no exception was recorded.
  /// </summary>
  public virtual int value() {
    int ret = libooklasuitePINVOKE.ISemaphore_value(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
