/*
 * Holds an opaque native pointer that can only be passed back to native calls. It owns nothing and
 * has no Dispose or finalizer.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p___int64 {
  protected SWIGTYPE_p___int64() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// The second argument is ignored, and only the pointer is stored.
  /// </summary>
  internal SWIGTYPE_p___int64(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p___int64 obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  private HandleRef swigCPtr;
}

}
