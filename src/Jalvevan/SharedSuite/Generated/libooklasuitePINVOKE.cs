namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// P/Invoke entry points into the statically linked native suite, plus per-thread pending exception
/// state.
/// </summary>
class libooklasuitePINVOKE {

  class SWIGExceptionHelper {

    public delegate void SWIGExceptionDelegate(Exception message);

    /// <summary>
    /// A second error while one is pending is wrapped with the first as inner, so neither is lost.
    /// </summary>
    static void SetPendingException(Exception e) {
      Exception existingPendingException = SWIGPendingException.Retrieve();
      if (existingPendingException != null) {
        SWIGPendingException.Set(new System.ApplicationException("Multiple exceptions in jalvevan cpp", existingPendingException));
      }
      SWIGPendingException.Set(e);
    }

    static SWIGExceptionDelegate Delegate = new SWIGExceptionDelegate(SetPendingException);

    public SWIGExceptionHelper() {
    }
  }

  static SWIGExceptionHelper swigExceptionHelper = new SWIGExceptionHelper();

  public class SWIGPendingException {
    /// <summary>
    /// Each thread has its own pending exception, while the counter is shared so Pending stays
    /// cheap when nothing is queued.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;
    private static int numExceptionsPending = 0;

    public static bool Pending {
      get {
        bool pending = false;
        if (numExceptionsPending > 0) {
          if (pendingException != null) {
            pending = true;
          }
        }
        return pending;
      }
    }

    public static void Set(Exception e) {
      // If one is already pending on this thread, the new exception is thrown at once instead of
      // overwriting it.
      if (pendingException != null) throw e; 
      pendingException = e;
      lock(typeof(libooklasuitePINVOKE)) {
        numExceptionsPending++;
      }
    }

    /// <summary>
    /// Returns null when nothing is pending and clears the slot, so each exception is raised only
    /// once.
    /// </summary>
    public static Exception Retrieve() {
      Exception e = null;
      if (numExceptionsPending > 0) {
        if (pendingException != null) {
          e = pendingException;
          pendingException = null;
          lock(typeof(libooklasuitePINVOKE)) {
            numExceptionsPending--;
          }
        }
      }
      return e;
    }

  }

  /// <summary>
  /// "__Internal" binds to symbols linked into the app binary, as on iOS, instead of a separate
  /// library.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_DequeThroughputSample__SWIG_0")]
  public static extern IntPtr new_DequeThroughputSample__SWIG_0();

  [DllImport("__Internal", EntryPoint="CSharp_new_DequeThroughputSample__SWIG_1")] 
  public static extern IntPtr new_DequeThroughputSample__SWIG_1(uint jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_new_DequeThroughputSample__SWIG_2")]
  public static extern IntPtr new_DequeThroughputSample__SWIG_2(uint jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_new_DequeThroughputSample__SWIG_3")]
  public static extern IntPtr new_DequeThroughputSample__SWIG_3(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_empty")]
  public static extern bool DequeThroughputSample_empty(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_assign")]
  public static extern void DequeThroughputSample_assign(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2, System.Runtime.InteropServices.HandleRef jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_swap")]
  public static extern void DequeThroughputSample_swap(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_size")]
  public static extern uint DequeThroughputSample_size(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_max_size")]
  public static extern uint DequeThroughputSample_max_size(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_resize__SWIG_0")]
  public static extern void DequeThroughputSample_resize__SWIG_0(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2, System.Runtime.InteropServices.HandleRef jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_resize__SWIG_1")]
  public static extern void DequeThroughputSample_resize__SWIG_1(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_front")]
  public static extern IntPtr DequeThroughputSample_front(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_back")]
  public static extern IntPtr DequeThroughputSample_back(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_push_front")]
  public static extern void DequeThroughputSample_push_front(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_push_back")]
  public static extern void DequeThroughputSample_push_back(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_pop_front")]  
  public static extern void DequeThroughputSample_pop_front(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_pop_back")]
  public static extern void DequeThroughputSample_pop_back(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_clear")]
  public static extern void DequeThroughputSample_clear(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_getitem")]
  public static extern IntPtr DequeThroughputSample_getitem(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_setitem")]
  public static extern void DequeThroughputSample_setitem(System.Runtime.InteropServices.HandleRef jarg1, int jarg2, System.Runtime.InteropServices.HandleRef jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_delitem")]
  public static extern void DequeThroughputSample_delitem(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_getslice")]
  public static extern IntPtr DequeThroughputSample_getslice(System.Runtime.InteropServices.HandleRef jarg1, int jarg2, int jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_setslice")]
  public static extern void DequeThroughputSample_setslice(System.Runtime.InteropServices.HandleRef jarg1, int jarg2, int jarg3, System.Runtime.InteropServices.HandleRef jarg4);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_delslice")]
  public static extern void DequeThroughputSample_delslice(System.Runtime.InteropServices.HandleRef jarg1, int jarg2, int jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_delete_DequeThroughputSample")]
  public static extern void delete_DequeThroughputSample(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_BaseStage_cancel")] 
  public static extern void BaseStage_cancel(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_BaseStage_complete")]
  public static extern void BaseStage_complete(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_BaseStage")]
  public static extern void delete_BaseStage(System.Runtime.InteropServices.HandleRef jarg1);
}
}
