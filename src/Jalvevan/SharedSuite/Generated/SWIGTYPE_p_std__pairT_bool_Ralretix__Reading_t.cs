/*
 * Keeps an opaque native pointer in a HandleRef; an instance built with the protected constructor
 * carries a zero handle, which getCPtr also returns for null.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_std__pairT_bool_Ralretix__Reading_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__pairT_bool_Ralretix__Reading_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__pairT_bool_Ralretix__Reading_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__pairT_bool_Ralretix__Reading_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
