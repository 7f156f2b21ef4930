/*
 * Holds a native record of two 64-bit timestamps, a clock-type enum and a monotonic-type string.
 * Each property reads or writes native memory directly, and no value is cached on the managed
 * side. The public constructor allocates a fresh native instance that this wrapper owns and
 * deletes on Dispose or finalization.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class InvalidTimestampNotice : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal InvalidTimestampNotice(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The native constructor's pointer is passed with ownership true, so this wrapper is the one
  /// that deletes it.
  /// </summary>
  public InvalidTimestampNotice() : this(libooklasuitePINVOKE.new_InvalidTimestampNotice(), true) {
  }

  internal static HandleRef getCPtr(InvalidTimestampNotice obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~InvalidTimestampNotice() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_InvalidTimestampNotice(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Every get and set crosses into native code. Two reads can therefore differ if native code
  /// changes the field in between.
  /// </summary>
  public long m_prevTs {
    set {
      libooklasuitePINVOKE.InvalidTimestampNotice_m_prevTs_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.InvalidTimestampNotice_m_prevTs_get(swigCPtr);
      return ret;
    } 
  }

  public long m_newTs {
    set {
      libooklasuitePINVOKE.InvalidTimestampNotice_m_newTs_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.InvalidTimestampNotice_m_newTs_get(swigCPtr);
      return ret;
    } 
  }

  public ThroughputClockType m_clockType {
    set {
      // The enum crosses as its int value. The cast in either direction keeps integers that match
      // no ThroughputClockType member.
      libooklasuitePINVOKE.InvalidTimestampNotice_m_clockType_set(swigCPtr,(int)value);
    } 
    get {
      ThroughputClockType ret = (ThroughputClockType)libooklasuitePINVOKE.InvalidTimestampNotice_m_clockType_get(swigCPtr);
      return ret;
    } 
  }

  public string m_monotonicType {
    set {
      libooklasuitePINVOKE.InvalidTimestampNotice_m_monotonicType_set(swigCPtr,value);
      // Unlike the numeric fields, the string accessors rethrow any exception the native side
      // recorded while copying the text.
      if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = libooklasuitePINVOKE.InvalidTimestampNotice_m_monotonicType_get(swigCPtr);
      if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

}

}
