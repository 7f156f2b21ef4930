/*
 * Managed wrappers over native objects. Each instance holds a native pointer plus an ownership
 * flag and forwards calls through libooklasuitePINVOKE. It deletes the native object on Dispose or
 * finalization only when it owns it. BaseStage exposes cancel and complete, and
 * DequeThroughputSample mirrors a native deque of samples, rethrowing any error the native side
 * queued during a call.
 */
namespace Jalvevan.SharedSuite.Generated {
using System;
using System.Runtime.InteropServices;

public class BaseStage : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must delete the native object; it is cleared on the first delete, so a
  /// second Dispose or the finalizer does not delete again.
  /// </summary>
  protected bool swigCMemOwn;

  internal BaseStage(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper becomes a zero handle, so the native call receives a null pointer instead of
  /// this method throwing.
  /// </summary>
  internal static HandleRef getCPtr(BaseStage obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Finalizer path for wrappers that were never disposed; it runs the same Dispose.
  /// </summary>
  ~BaseStage() {
    Dispose();
  }

  /// <summary>
  /// Repeatable: the handle is zeroed after the first call, so later calls skip the delete, and
  /// SuppressFinalize keeps the finalizer from running it again.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_BaseStage(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual void cancel() {
    libooklasuitePINVOKE.BaseStage_cancel(swigCPtr);
  }

  public virtual void complete() {
    libooklasuitePINVOKE.BaseStage_complete(swigCPtr);
  }
}

public class DequeThroughputSample : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal DequeThroughputSample(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Public constructors pass true, taking ownership of the native deque they create.
  /// </summary>
  public DequeThroughputSample() : this(libooklasuitePINVOKE.new_DequeThroughputSample__SWIG_0(), true) {
  }

  public DequeThroughputSample(uint size, SWIGTYPE_p_Sample value) : this(libooklasuitePINVOKE.new_DequeThroughputSample__SWIG_1(size, SWIGTYPE_p_Sample.getCPtr(value)), true) {
    // Native errors are queued rather than thrown across the boundary; this check turns a queued
    // one into a managed exception once the native constructor has returned.
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public DequeThroughputSample(uint size) : this(libooklasuitePINVOKE.new_DequeThroughputSample__SWIG_2(size), true) {
  }

  /// <summary>
  /// Copy constructor: a separate native deque is built from arg0's pointer and owned by the new
  /// wrapper.
  /// </summary>
  public DequeThroughputSample(DequeThroughputSample arg0) : this(libooklasuitePINVOKE.new_DequeThroughputSample__SWIG_3(getCPtr(arg0)), true) {
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(DequeThroughputSample obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~DequeThroughputSample() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_DequeThroughputSample(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public bool empty() {
    bool ret = libooklasuitePINVOKE.DequeThroughputSample_empty(swigCPtr);
    return ret;
  }

  public void assign(uint n, SWIGTYPE_p_Sample value) {
    libooklasuitePINVOKE.DequeThroughputSample_assign(swigCPtr, n, SWIGTYPE_p_Sample.getCPtr(value));
    // The same queued-error check follows each call here that passes a sample or another deque.
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public void swap(DequeThroughputSample x) {
    libooklasuitePINVOKE.DequeThroughputSample_swap(swigCPtr, getCPtr(x));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public uint size() {
    uint ret = libooklasuitePINVOKE.DequeThroughputSample_size(swigCPtr);
    return ret;
  }

  public uint max_size() {
    uint ret = libooklasuitePINVOKE.DequeThroughputSample_max_size(swigCPtr);
    return ret;
  }

  public void resize(uint n, SWIGTYPE_p_Sample c) {
    libooklasuitePINVOKE.DequeThroughputSample_resize__SWIG_0(swigCPtr, n, SWIGTYPE_p_Sample.getCPtr(c));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public void resize(uint n) {
    libooklasuitePINVOKE.DequeThroughputSample_resize__SWIG_1(swigCPtr, n);
  }

  public SWIGTYPE_p_Sample front() {
    // Passing false as the ownership flag, the same flag this file's constructors use, marks the
    // returned element wrapper as not owning its native memory.
    SWIGTYPE_p_Sample ret = new SWIGTYPE_p_Sample(libooklasuitePINVOKE.DequeThroughputSample_front(swigCPtr), false);
    return ret;
  }

  public SWIGTYPE_p_Sample back() {
    SWIGTYPE_p_Sample ret = new SWIGTYPE_p_Sample(libooklasuitePINVOKE.DequeThroughputSample_back(swigCPtr), false);
    return ret;
  }

  public void push_front(SWIGTYPE_p_Sample x) {
    libooklasuitePINVOKE.DequeThroughputSample_push_front(swigCPtr, SWIGTYPE_p_Sample.getCPtr(x));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public void push_back(SWIGTYPE_p_Sample x) {
    libooklasuitePINVOKE.DequeThroughputSample_push_back(swigCPtr, SWIGTYPE_p_Sample.getCPtr(x));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public void pop_front() {
    libooklasuitePINVOKE.DequeThroughputSample_pop_front(swigCPtr);
  }

  public void pop_back() {
    libooklasuitePINVOKE.DequeThroughputSample_pop_back(swigCPtr);
  }

  public void clear() {
    libooklasuitePINVOKE.DequeThroughputSample_clear(swigCPtr);
  }

  public SWIGTYPE_p_Sample getitem(int i) {
    // Element access by signed int index checks for a queued native error before returning.
    SWIGTYPE_p_Sample ret = new SWIGTYPE_p_Sample(libooklasuitePINVOKE.DequeThroughputSample_getitem(swigCPtr, i), false);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setitem(int i, SWIGTYPE_p_Sample x) {
    libooklasuitePINVOKE.DequeThroughputSample_setitem(swigCPtr, i, SWIGTYPE_p_Sample.getCPtr(x));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public void delitem(int i) {
    libooklasuitePINVOKE.DequeThroughputSample_delitem(swigCPtr, i);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public DequeThroughputSample getslice(int i, int j) {
    // getslice wraps its result as owned (true), so the slice is a separate native deque deleted
    // when the slice is disposed.
    DequeThroughputSample ret = new DequeThroughputSample(libooklasuitePINVOKE.DequeThroughputSample_getslice(swigCPtr, i, j), true);
    return ret;
  }

  public void setslice(int i, int j, DequeThroughputSample v) {
    libooklasuitePINVOKE.DequeThroughputSample_setslice(swigCPtr, i, j, getCPtr(v));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public void delslice(int i, int j) {
    libooklasuitePINVOKE.DequeThroughputSample_delslice(swigCPtr, i, j);
  }
}
}
