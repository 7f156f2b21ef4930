/*
 * Wraps a native clock that a suite takes in create, built from a throughput clock type and an
 * inner system clock. The public constructor owns the native clock it creates. Each query reads
 * from native code and rethrows any pending native exception.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SuiteClock : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal SuiteClock(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The inner clock is passed as a native pointer only, and a null innerClock becomes a zero
  /// pointer.
  /// </summary>
  public SuiteClock(ThroughputClockType clockType, ISystemClock innerClock) : this(libooklasuitePINVOKE.new_SuiteClock((int)clockType, ISystemClock.getCPtr(innerClock)), true) {
  }

  internal static HandleRef getCPtr(SuiteClock obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SuiteClock() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          libooklasuitePINVOKE.delete_SuiteClock(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The result is in microseconds, so 1500000 means one and a half seconds.
  /// </summary>
  public long getElapsedMicroSeconds() {
    long ret = libooklasuitePINVOKE.SuiteClock_getElapsedMicroSeconds(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public ThroughputClockType getClockType() {
    // The native int is cast to the enum without a range check.
    ThroughputClockType ret = (ThroughputClockType)libooklasuitePINVOKE.SuiteClock_getClockType(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getMonotonicClockType() {
    string ret = libooklasuitePINVOKE.SuiteClock_getMonotonicClockType(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
