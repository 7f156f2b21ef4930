/*
 * Managed wrapper around a native record of four long fields. Each public constructor allocates
 * the native object and marks it owned, every property reads or writes the native field directly
 * on each access, and Dispose or the finalizer frees the native object once.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class Sample : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// True when this wrapper must free the native object; it is cleared before the delete so a
  /// second Dispose cannot free it again.
  /// </summary>
  protected bool swigCMemOwn;

  internal Sample(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public Sample() : this(libooklasuitePINVOKE.new_Sample__SWIG_0(), true) {
  }

  public Sample(long elapsed, long timestamp, long received, long bandwidth) : this(libooklasuitePINVOKE.new_Sample__SWIG_1(elapsed, timestamp, received, bandwidth), true) {
  }

  internal static HandleRef getCPtr(Sample obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Sample() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // After disposal the handle is zero, so a repeated call, including the finalizer's, skips
      // straight to SuppressFinalize.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_Sample(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The properties keep no managed copy of the values; after Dispose they pass a zero handle to
  /// native code.
  /// </summary>
  public long m_elapsed {
    set {
      libooklasuitePINVOKE.Sample_m_elapsed_set(swigCPtr, value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Sample_m_elapsed_get(swigCPtr);
      return ret;
    } 
  }

  public long m_timestamp {
    set {
      libooklasuitePINVOKE.Sample_m_timestamp_set(swigCPtr, value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Sample_m_timestamp_get(swigCPtr);
      return ret;
    } 
  }

  public long m_received {
    set {
      libooklasuitePINVOKE.Sample_m_received_set(swigCPtr, value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Sample_m_received_get(swigCPtr);
      return ret;
    } 
  }

  public long m_bandwidth {
    set {
      libooklasuitePINVOKE.Sample_m_bandwidth_set(swigCPtr, value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Sample_m_bandwidth_get(swigCPtr);
      return ret;
    } 
  }

}

}
