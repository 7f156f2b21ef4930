/*
 * Holds the native pointer to a shared lock handle as an opaque value, such as the one
 * IThreadFactory.createLock returns and the LockRef constructor accepts. It owns nothing and has
 * no Dispose.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t {
  protected SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null turns into a zero HandleRef, which is how LockRef receives a null lock.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  private HandleRef swigCPtr;
}

}
