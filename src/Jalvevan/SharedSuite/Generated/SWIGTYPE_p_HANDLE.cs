/*
 * Holds an opaque native pointer with no behaviour beyond handing it back as a HandleRef. It has
 * no Dispose or finalizer, so it never frees what it points to.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_HANDLE {
  protected SWIGTYPE_p_HANDLE() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  /// <summary>
  /// The futureUse argument is ignored, and only the pointer is stored.
  /// </summary>
  internal SWIGTYPE_p_HANDLE(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_HANDLE obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  private HandleRef swigCPtr;
}

}
