/*
 * Wraps a native clock object behind a managed handle. It exposes wall-clock microseconds, two
 * formatted timestamp overloads, a monotonic microsecond counter and a string naming the monotonic
 * clock kind. Each method hands the stored pointer to the P/Invoke layer and, after the call
 * returns, rethrows any exception the native side recorded. Dispose and the finalizer share one
 * path, which deletes the native object only when this wrapper owns it.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class ISystemClock : IDisposable {
  /// <summary>
  /// HandleRef keeps this wrapper reachable for the length of each native call, so the finalizer
  /// cannot delete the object while a call is still using the pointer.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native object. It is set to false before the delete so that a
  /// repeated Dispose cannot delete the object twice.
  /// </summary>
  private bool swigCMemOwnBase;

  internal ISystemClock(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ISystemClock obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISystemClock() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // A zero handle marks a wrapper that is already disposed, so later calls skip straight to
      // SuppressFinalize.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          libooklasuitePINVOKE.delete_ISystemClock(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public virtual long getCurrentTimeMicroSeconds() {
    long ret = libooklasuitePINVOKE.ISystemClock_getCurrentTimeMicroSeconds(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The overloads call separate native entry points. This one passes the millisecond choice
  /// through unchanged.
  /// </summary>
  public virtual string getCurrentTimeStamp(bool includeMilliSecs) {
    string ret = libooklasuitePINVOKE.ISystemClock_getCurrentTimeStamp__SWIG_0(swigCPtr, includeMilliSecs);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string getCurrentTimeStamp() {
    string ret = libooklasuitePINVOKE.ISystemClock_getCurrentTimeStamp__SWIG_1(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual long getMonotonicMicroSeconds() {
    long ret = libooklasuitePINVOKE.ISystemClock_getMonotonicMicroSeconds(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual string getMonotonicClockType() {
    string ret = libooklasuitePINVOKE.ISystemClock_getMonotonicClockType(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Read once from the native library during type initialization, so these constants always match
  /// the native definitions.
  /// </summary>
  public static readonly long kOneSecondInMicros = libooklasuitePINVOKE.ISystemClock_kOneSecondInMicros_get();
  public static readonly long kOneMillisecondInMicros = libooklasuitePINVOKE.ISystemClock_kOneMillisecondInMicros_get();
}

}
