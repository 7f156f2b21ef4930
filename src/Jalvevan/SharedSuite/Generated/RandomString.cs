/*
 * Wraps a native string generator created from a seed string. getString returns the native result
 * marshalled as a managed string. The public constructor's wrapper owns the native object, which
 * Dispose or the finalizer deletes once.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class RandomString : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal RandomString(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// If the native side records an exception, the wrapper already exists when it is thrown, and its
  /// finalizer will still run Dispose.
  /// </summary>
  public RandomString(string seed) : this(libooklasuitePINVOKE.new_RandomString(seed), true) {
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(RandomString obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~RandomString() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_RandomString(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// There is no pending-exception check, so the native result is returned as received.
  /// </summary>
  public string getString() {
    string ret = libooklasuitePINVOKE.RandomString_getString(swigCPtr);
    return ret;
  }
}

}
