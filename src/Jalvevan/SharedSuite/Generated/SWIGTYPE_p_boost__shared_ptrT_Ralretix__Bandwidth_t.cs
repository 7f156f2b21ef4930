/*
 * Holds the native pointer to a shared-pointer handle as an opaque value. The only operation is
 * converting it back to a HandleRef for native calls. It has no Dispose or finalizer, so nothing
 * is released when it is dropped.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_boost__shared_ptrT_Ralretix__Bandwidth_t {
  protected SWIGTYPE_p_boost__shared_ptrT_Ralretix__Bandwidth_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal SWIGTYPE_p_boost__shared_ptrT_Ralretix__Bandwidth_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Null turns into a zero HandleRef, so native code receives a null pointer.
  /// </summary>
  internal static HandleRef getCPtr(SWIGTYPE_p_boost__shared_ptrT_Ralretix__Bandwidth_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  private HandleRef swigCPtr;
}

}
