/*
 * Lets C# code receive progress events from the native suite. The public constructor creates a
 * native listener and registers four delegates with it. When the native side fires an event, the
 * matching private forwarder wraps the raw pointers in non-owning Suite, Reading, Error or
 * InvalidTimestampNotice objects and calls the virtual method, which does nothing unless a
 * subclass overrides it. The delegates are kept in fields, so they are not collected while this
 * wrapper lives and the native side can still call them.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class IProgressListener : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal IProgressListener(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(IProgressListener obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~IProgressListener() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_IProgressListener(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Empty by default, so a subclass overrides only the events it needs.
  /// </summary>
  public virtual void progress(Suite suite, Reading reading) {
  }

  public virtual void complete(Suite suite, Reading reading) {
  }

  public virtual void error(Suite suite, Error error) {
  }

  public virtual void invalidTimestamp(Suite suite, InvalidTimestampNotice notice) {
  }

  /// <summary>
  /// Delegates are registered only after the native object exists, because director_connect needs
  /// its pointer.
  /// </summary>
  public IProgressListener() : this(libooklasuitePINVOKE.new_IProgressListener(), true) {
    SwigDirectorConnect();
  }

  private void SwigDirectorConnect() {
    swigDelegate0 = new SwigDelegateIProgressListener_0(SwigDirectorprogress);
    swigDelegate1 = new SwigDelegateIProgressListener_1(SwigDirectorcomplete);
    swigDelegate2 = new SwigDelegateIProgressListener_2(SwigDirectorerror);
    swigDelegate3 = new SwigDelegateIProgressListener_3(SwigDirectorinvalidTimestamp);
    libooklasuitePINVOKE.IProgressListener_director_connect(swigCPtr, swigDelegate0, swigDelegate1, swigDelegate2, swigDelegate3);
  }

  private void SwigDirectorprogress(IntPtr suite, IntPtr reading) {
    // Passing false keeps these wrappers from deleting objects the native side still owns when
    // they are disposed or finalized.
    progress(new Suite(suite, false), new Reading(reading, false));
  }

  private void SwigDirectorcomplete(IntPtr suite, IntPtr reading) {
    complete(new Suite(suite, false), new Reading(reading, false));
  }

  private void SwigDirectorerror(IntPtr suite, IntPtr error) {
    // this. tells the method apart from the parameter named error.
    this.error(new Suite(suite, false), new Error(error, false));
  }

  private void SwigDirectorinvalidTimestamp(IntPtr suite, IntPtr notice) {
    invalidTimestamp(new Suite(suite, false), new InvalidTimestampNotice(notice, false));
  }

  public delegate void SwigDelegateIProgressListener_0(IntPtr suite, IntPtr reading);
  public delegate void SwigDelegateIProgressListener_1(IntPtr suite, IntPtr reading);
  public delegate void SwigDelegateIProgressListener_2(IntPtr suite, IntPtr error);
  public delegate void SwigDelegateIProgressListener_3(IntPtr suite, IntPtr notice);

  private SwigDelegateIProgressListener_0 swigDelegate0;
  private SwigDelegateIProgressListener_1 swigDelegate1;
  private SwigDelegateIProgressListener_2 swigDelegate2;
  private SwigDelegateIProgressListener_3 swigDelegate3;
}

}
