/*
 * Wraps a native thread object. join forwards to native code and returns the pointer it gets back
 * as an opaque value. Disposal follows the owned-delete pattern: the native object is deleted only
 * when ownership was given.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class IThread : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IThread(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IThread obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IThread() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_IThread(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual SWIGTYPE_p_void join() {
    IntPtr cPtr = libooklasuitePINVOKE.IThread_join(swigCPtr);
    // A zero pointer becomes null. Any other pointer is wrapped as an opaque value that the caller
    // can only pass back to native calls.
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }
}

}
