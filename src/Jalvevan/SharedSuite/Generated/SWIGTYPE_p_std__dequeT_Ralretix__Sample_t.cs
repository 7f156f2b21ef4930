/*
 * Holds a native pointer as an opaque handle; callers cannot read or change what it points to from
 * here, only pass it to native calls via getCPtr.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_std__dequeT_Ralretix__Sample_t {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_std__dequeT_Ralretix__Sample_t(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_std__dequeT_Ralretix__Sample_t() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_std__dequeT_Ralretix__Sample_t obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}

}
