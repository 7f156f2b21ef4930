/*
 * Exposes a native lock, with _lock, unlock and trylock each forwarding straight to the native
 * side and returning its boolean; unlike Error's description, these calls make no
 * pending-exception check.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class ILock : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ILock(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ILock obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ILock() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_ILock(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The leading underscore is needed because lock is a C# keyword and cannot name a method as
  /// written.
  /// </summary>
  public virtual bool _lock() {
    bool ret = libooklasuitePINVOKE.ILock__lock(swigCPtr);
    return ret;
  }

  public virtual bool unlock() {
    bool ret = libooklasuitePINVOKE.ILock_unlock(swigCPtr);
    return ret;
  }

  /// <summary>
  /// Forwards to the native trylock and passes its boolean back unchanged.
  /// </summary>
  public virtual bool trylock() {
    bool ret = libooklasuitePINVOKE.ILock_trylock(swigCPtr);
    return ret;
  }
}

}
