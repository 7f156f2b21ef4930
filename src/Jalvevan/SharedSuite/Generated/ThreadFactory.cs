/*
 * Wraps a native thread factory under IThreadFactory, with each level holding its own pointer: the
 * base gets an upcast pointer it owns, and this class keeps the original. Dispose deletes the
 * derived pointer first, then the base releases its own.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class ThreadFactory : IThreadFactory {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The upcast runs before this constructor's body, so the base exists before swigCPtr is set.
  /// </summary>
  internal ThreadFactory(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.ThreadFactory_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public ThreadFactory() : this(libooklasuitePINVOKE.new_ThreadFactory(), true) {
  }

  internal static HandleRef getCPtr(ThreadFactory obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ThreadFactory() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          libooklasuitePINVOKE.delete_ThreadFactory(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
}

}
