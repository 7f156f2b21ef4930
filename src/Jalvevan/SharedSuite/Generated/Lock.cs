/*
 * Wraps a native lock as an implementation of ILock. _lock, unlock and trylock each forward the
 * stored pointer to native code and return its bool unchanged. Disposal deletes this level's
 * object and then continues into ILock's Dispose.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class Lock : ILock {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base gets the upcast pointer, and this class keeps the original for the lock calls below.
  /// </summary>
  internal Lock(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.Lock_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Lock obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Lock() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_Lock(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// The leading underscore is needed because lock is a C# keyword.
  /// </summary>
  public override bool _lock() {
    bool ret = libooklasuitePINVOKE.Lock__lock(swigCPtr);
    return ret;
  }

  public override bool unlock() {
    bool ret = libooklasuitePINVOKE.Lock_unlock(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The meaning of true or false comes entirely from the native trylock.
  /// </summary>
  public override bool trylock() {
    bool ret = libooklasuitePINVOKE.Lock_trylock(swigCPtr);
    return ret;
  }
}

}
