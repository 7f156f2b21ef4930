/*
 * Wraps a native stage object on top of BaseStage, forwarding run, cancel and complete to native
 * code without checking for pending native exceptions.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class Stage : BaseStage {
  private HandleRef swigCPtr;

  internal Stage(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.Stage_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(Stage obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Stage() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // The ownership flag is inherited from BaseStage; clearing it here means base.Dispose
        // later sees it as false for this object.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_Stage(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// Unlike cancel and complete, run is declared here rather than overriding a base member.
  /// </summary>
  public virtual void run() {
    libooklasuitePINVOKE.Stage_run(swigCPtr);
  }

  public override void cancel() {
    libooklasuitePINVOKE.Stage_cancel(swigCPtr);
  }

  public override void complete() {
    libooklasuitePINVOKE.Stage_complete(swigCPtr);
  }

}

}
