/*
 * Wraps a native suite that runs a series of test stages from a suite configuration. A suite comes
 * only from the static create method, which passes native pointers for the config, socket factory,
 * clock and thread factory and takes ownership of the returned object. Callers then set a progress
 * listener, advance with startNextStage, query the current stage, store and fetch per-stage
 * readings, and may cancel the running stage. Each method here checks for a pending native
 * exception after its native call and rethrows it in managed code.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class Suite : IDisposable {
  private HandleRef swigCPtr;
  /// <summary>
  /// Decides whether Dispose deletes the native suite. create sets it to true.
  /// </summary>
  private bool swigCMemOwnBase;

  internal Suite(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Suite obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Suite() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          libooklasuitePINVOKE.delete_Suite(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
    }
  }

  public virtual void setProgressListener(IProgressListener arg0) {
    libooklasuitePINVOKE.Suite_setProgressListener(swigCPtr, IProgressListener.getCPtr(arg0));
    // Native calls record an error in a pending slot instead of throwing across the boundary. This
    // check turns that error into a managed exception right after the call.
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual IProgressListener getProgressListener() {
    IntPtr cPtr = libooklasuitePINVOKE.Suite_getProgressListener(swigCPtr);
    // A zero pointer means no listener is set and yields null. Otherwise the wrapper is created
    // with ownership set.
    IProgressListener ret = (cPtr == IntPtr.Zero) ? null : new IProgressListener(cPtr, true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void startNextStage() {
    libooklasuitePINVOKE.Suite_startNextStage(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual int getCurrentStage() {
    int ret = libooklasuitePINVOKE.Suite_getCurrentStage(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SuiteConfig getSuiteConfig() {
    // The config wrapper is created without ownership, so disposing it leaves the native config
    // held by the suite untouched.
    SuiteConfig ret = new SuiteConfig(libooklasuitePINVOKE.Suite_getSuiteConfig(swigCPtr), false);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SWIGTYPE_p_boost__shared_ptrT_Ralretix__Server_const_t getServer() {
    // Each call returns a new owned wrapper around the native shared pointer to the server.
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__Server_const_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__Server_const_t(libooklasuitePINVOKE.Suite_getServer(swigCPtr), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual ISocketFactory getSocketFactory() {
    IntPtr cPtr = libooklasuitePINVOKE.Suite_getSocketFactory(swigCPtr);
    ISocketFactory ret = (cPtr == IntPtr.Zero) ? null : new ISocketFactory(cPtr, true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual SuiteClock getClock() {
    IntPtr cPtr = libooklasuitePINVOKE.Suite_getClock(swigCPtr);
    SuiteClock ret = (cPtr == IntPtr.Zero) ? null : new SuiteClock(cPtr, true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual IThreadFactory getThreadFactory() {
    IntPtr cPtr = libooklasuitePINVOKE.Suite_getThreadFactory(swigCPtr);
    IThreadFactory ret = (cPtr == IntPtr.Zero) ? null : new IThreadFactory(cPtr, true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void setFinalReadingForStage(Reading reading) {
    libooklasuitePINVOKE.Suite_setFinalReadingForStage(swigCPtr, Reading.getCPtr(reading));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns an owned wrapper around a native pair of a flag and a reading for that stage. The
  /// stage is passed as its int value.
  /// </summary>
  public SWIGTYPE_p_std__pairT_bool_Ralretix__Reading_t getFinalReadingForStage(StageType type) {
    SWIGTYPE_p_std__pairT_bool_Ralretix__Reading_t ret = new SWIGTYPE_p_std__pairT_bool_Ralretix__Reading_t(libooklasuitePINVOKE.Suite_getFinalReadingForStage(swigCPtr, (int)type), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Null arguments are passed as zero pointers. A zero result yields null, and any pending native
  /// exception is thrown only after the wrapper has been built.
  /// </summary>
  public static Suite create(SuiteConfig suiteConfig, ISocketFactory socketFactory, SuiteClock clock, IThreadFactory threadFactory) {
    IntPtr cPtr = libooklasuitePINVOKE.Suite_create(SuiteConfig.getCPtr(suiteConfig), ISocketFactory.getCPtr(socketFactory), SuiteClock.getCPtr(clock), IThreadFactory.getCPtr(threadFactory));
    Suite ret = (cPtr == IntPtr.Zero) ? null : new Suite(cPtr, true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public virtual void cancelStage() {
    libooklasuitePINVOKE.Suite_cancelStage(swigCPtr);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

}

}
