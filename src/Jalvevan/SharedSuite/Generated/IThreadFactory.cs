/*
 * Wraps a native factory that creates locks, threads and semaphores. createLock and createThread
 * wrap the returned native shared-pointer handle as an opaque type. createSemaphore returns an
 * ISemaphore built with ownership, or null when native code returns a zero pointer. After every
 * call, a pending native exception is rethrown before the result reaches the caller. Disposal
 * deletes the factory only when this wrapper owns it.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class IThreadFactory : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal IThreadFactory(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IThreadFactory obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IThreadFactory() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          libooklasuitePINVOKE.delete_IThreadFactory(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t createLock() {
    // The native result is wrapped without a zero check, so this method returns a non-null wrapper
    // unless an exception is pending.
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__ILock_t(libooklasuitePINVOKE.IThreadFactory_createLock(swigCPtr), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SWIGTYPE_p_boost__shared_ptrT_Ralretix__IThread_t createThread(SWIGTYPE_p_f_p_void__p_void runMethod, SWIGTYPE_p_void arg) {
    // runMethod and arg are unwrapped through getCPtr, so a null for either reaches native code as
    // a zero pointer.
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__IThread_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__IThread_t(libooklasuitePINVOKE.IThreadFactory_createThread__SWIG_0(swigCPtr, SWIGTYPE_p_f_p_void__p_void.getCPtr(runMethod), SWIGTYPE_p_void.getCPtr(arg)), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SWIGTYPE_p_boost__shared_ptrT_Ralretix__IThread_t createThread(SWIGTYPE_p_f_p_void__p_void runMethod) {
    // This overload passes only the function pointer, with no argument pointer.
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__IThread_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__IThread_t(libooklasuitePINVOKE.IThreadFactory_createThread__SWIG_1(swigCPtr, SWIGTYPE_p_f_p_void__p_void.getCPtr(runMethod)), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual ISemaphore createSemaphore(uint initialValue) {
    IntPtr cPtr = libooklasuitePINVOKE.IThreadFactory_createSemaphore__SWIG_0(swigCPtr, initialValue);
    // A zero pointer gives null. Otherwise the ISemaphore is created with ownership true and
    // becomes responsible for the native semaphore.
    ISemaphore ret = (cPtr == IntPtr.Zero) ? null : new ISemaphore(cPtr, true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual ISemaphore createSemaphore() {
    // Calls the native overload that takes no initial value.
    IntPtr cPtr = libooklasuitePINVOKE.IThreadFactory_createSemaphore__SWIG_1(swigCPtr);
    ISemaphore ret = (cPtr == IntPtr.Zero) ? null : new ISemaphore(cPtr, true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
