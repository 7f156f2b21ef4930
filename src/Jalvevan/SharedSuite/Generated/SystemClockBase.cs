/*
 * Wraps a native clock base type and exposes it through the ISystemClock wrapper it derives from.
 * It reads wall-clock time as microseconds or as a timestamp string, monotonic time in
 * microseconds, and the name of the monotonic clock in use. Two static properties read native
 * string constants that name clock kinds. Each instance query rethrows any pending native
 * exception.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SystemClockBase : ISystemClock {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base receives an upcast pointer with ownership true. This class keeps its own pointer and
  /// ownership flag for its part of the object.
  /// </summary>
  internal SystemClockBase(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.SystemClockBase_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(SystemClockBase obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SystemClockBase() {
    Dispose();
  }

  /// <summary>
  /// The derived handle is released first and base.Dispose runs after it, both inside the same lock
  /// on this.
  /// </summary>
  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          libooklasuitePINVOKE.delete_SystemClockBase(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Read from native code on each access and not cached.
  /// </summary>
  public static string kClockMonotonic {
    get {
      string ret = libooklasuitePINVOKE.SystemClockBase_kClockMonotonic_get();
      return ret;
    } 
  }

  public static string kClockTimeOfDay {
    get {
      string ret = libooklasuitePINVOKE.SystemClockBase_kClockTimeOfDay_get();
      return ret;
    } 
  }

  public override long getCurrentTimeMicroSeconds() {
    long ret = libooklasuitePINVOKE.SystemClockBase_getCurrentTimeMicroSeconds(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// includeMilliSecs decides whether the native timestamp includes a milliseconds part. The
  /// parameterless overload leaves that choice to its native counterpart.
  /// </summary>
  public override string getCurrentTimeStamp(bool includeMilliSecs) {
    string ret = libooklasuitePINVOKE.SystemClockBase_getCurrentTimeStamp__SWIG_0(swigCPtr, includeMilliSecs);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string getCurrentTimeStamp() {
    string ret = libooklasuitePINVOKE.SystemClockBase_getCurrentTimeStamp__SWIG_1(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Monotonic microseconds come from a separate native call from getCurrentTimeMicroSeconds, so
  /// the two values are not on the same scale.
  /// </summary>
  public override long getMonotonicMicroSeconds() {
    long ret = libooklasuitePINVOKE.SystemClockBase_getMonotonicMicroSeconds(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public override string getMonotonicClockType() {
    string ret = libooklasuitePINVOKE.SystemClockBase_getMonotonicClockType(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
