/*
 * Managed wrapper over a native semaphore object that is only constructed from an existing native
 * pointer. It keeps two handles: the base class gets an upcast pointer with ownership always set
 * to true, while this class tracks ownership of the original pointer separately, and Dispose
 * releases the derived side before calling base.Dispose.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class Semaphore : ISemaphore {
  private HandleRef swigCPtr;
  /// <summary>
  /// Follows cMemoryOwn, unlike the base flag, which the constructor always sets to true.
  /// </summary>
  private bool swigCMemOwnDerived;

  internal Semaphore(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.Semaphore_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Semaphore obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Semaphore() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          libooklasuitePINVOKE.delete_Semaphore(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override void wait() {
    libooklasuitePINVOKE.Semaphore_wait(swigCPtr);
    // Any exception left pending by the native call is rethrown here, after the call has returned.
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public override void signal() {
    libooklasuitePINVOKE.Semaphore_signal(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public override int value() {
    int ret = libooklasuitePINVOKE.Semaphore_value(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
