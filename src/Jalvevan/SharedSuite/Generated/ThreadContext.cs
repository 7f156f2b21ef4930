/*
 * Wraps a native record that pairs a function pointer with an untyped argument pointer. Both
 * fields are read and written directly on the native object. The getters return null for a zero
 * pointer and otherwise wrap the pointer without ownership. The public constructor owns the native
 * record it creates and deletes it on Dispose or finalization.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class ThreadContext : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ThreadContext(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public ThreadContext() : this(libooklasuitePINVOKE.new_ThreadContext(), true) {
  }

  internal static HandleRef getCPtr(ThreadContext obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ThreadContext() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_ThreadContext(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Setting null stores a zero pointer. The returned wrapper does not own the pointer, so
  /// disposing it frees none of the argument memory.
  /// </summary>
  public SWIGTYPE_p_void m_args {
    set {
      libooklasuitePINVOKE.ThreadContext_m_args_set(swigCPtr, SWIGTYPE_p_void.getCPtr(value));
    } 
    get {
      IntPtr cPtr = libooklasuitePINVOKE.ThreadContext_m_args_get(swigCPtr);
      SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Holds a native function pointer that takes and returns an untyped pointer. It is stored by
  /// pointer only, and reading it takes no ownership.
  /// </summary>
  public SWIGTYPE_p_f_p_void__p_void m_runMethod {
    set {
      libooklasuitePINVOKE.ThreadContext_m_runMethod_set(swigCPtr, SWIGTYPE_p_f_p_void__p_void.getCPtr(value));
    } 
    get {
      IntPtr cPtr = libooklasuitePINVOKE.ThreadContext_m_runMethod_get(swigCPtr);
      SWIGTYPE_p_f_p_void__p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_f_p_void__p_void(cPtr, false);
      return ret;
    } 
  }

}

}
