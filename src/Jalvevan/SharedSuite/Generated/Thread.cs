/*
 * Wraps a native thread object behind the IThread wrapper type. The base receives an upcast
 * pointer and the caller's ownership flag, and this class uses the inherited swigCMemOwn to decide
 * whether its own Dispose deletes the native thread. join returns the thread's result as an
 * untyped native pointer, and m_thread exposes the native thread handle.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class Thread : IThread {
  private HandleRef swigCPtr;

  internal Thread(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.Thread_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Thread obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Thread() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_Thread(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public override SWIGTYPE_p_void join() {
    IntPtr cPtr = libooklasuitePINVOKE.Thread_join(swigCPtr);
    // A zero result becomes null. Otherwise the result pointer is wrapped without ownership, so
    // disposing the wrapper frees nothing.
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  public SWIGTYPE_p_HANDLE m_thread {
    set {
      libooklasuitePINVOKE.Thread_m_thread_set(swigCPtr, SWIGTYPE_p_HANDLE.getCPtr(value));
      if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      // Each get wraps the returned handle in a new wrapper that has ownership set.
      SWIGTYPE_p_HANDLE ret = new SWIGTYPE_p_HANDLE(libooklasuitePINVOKE.Thread_m_thread_get(swigCPtr), true);
      if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}

}
