/*
 * Holds a pointer to a native object and deletes it on Dispose or finalization when it owns it; it
 * exposes nothing else, so it only travels as a handle between native calls.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class DynamicAlgConfig : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal DynamicAlgConfig(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(DynamicAlgConfig obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~DynamicAlgConfig() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // The handle is zeroed after the first pass, so later calls, including the finalizer after
      // an explicit Dispose, do nothing.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_DynamicAlgConfig(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }
}

}
