/*
 * Holds an opaque native pointer used only to pass it back into native calls. It owns nothing and
 * has no Dispose, so dropping it frees nothing.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_Sample {
  /// <summary>
  /// A subclass built through this constructor holds a zero pointer, which getCPtr passes on
  /// unchanged.
  /// </summary>
  protected SWIGTYPE_p_Sample() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal SWIGTYPE_p_Sample(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_Sample obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  private HandleRef swigCPtr;
}

}
