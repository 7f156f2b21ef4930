/*
 * Wraps the native concrete system clock and inherits its time queries from SystemClockBase. The
 * constructor passes an upcast of the native pointer to the base, so the base and derived wrappers
 * each hold their own handle to the same native object.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SystemClock : SystemClockBase {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  internal SystemClock(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.SystemClock_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public SystemClock() : this(libooklasuitePINVOKE.new_SystemClock(), true) {
  }

  internal static HandleRef getCPtr(SystemClock obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SystemClock() {
    Dispose();
  }

  /// <summary>
  /// Releases this wrapper's handle first, then calls base.Dispose so the base handle is released
  /// as well.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          libooklasuitePINVOKE.delete_SystemClock(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
}

}
