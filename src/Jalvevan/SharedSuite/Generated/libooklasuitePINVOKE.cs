/*
 * Declares the raw entry points into the native test engine that the generated wrapper classes
 * call: constructors returning pointers, deletes, methods, field getters and setters, and
 * base-class upcasts. The "__Internal" library name binds them to symbols linked into the
 * application itself. Object arguments are HandleRef, which keeps the managed wrapper alive until
 * the native call returns. The nested pending-exception store holds an error raised during a
 * native call, per thread, until the wrapper checks for it after the call and rethrows it.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Each EntryPoint is the C# method name prefixed with CSharp_. Renaming a C# method is harmless,
/// but the EntryPoint string and the parameter types must match the exported native function
/// exactly, or the call fails to bind or the native side reads arguments of the wrong width.
/// </summary>
class libooklasuitePINVOKE {

  /// <summary>
  /// Holds the routine that queues an exception on the managed side.
  /// </summary>
  class SWIGExceptionHelper {

    public delegate void SWIGExceptionDelegate(Exception message);

    /// <summary>
    /// A second error while one is pending is queued as a wrapper that carries its message and the
    /// first as inner, so neither is lost.
    /// </summary>
    static void SetPendingException(Exception e) {
      // Retrieving also empties this thread's slot, so the Set below does not take its
      // already-pending throw. Example: with A queued, a new B queues one ApplicationException
      // carrying B's message and A as inner.
      Exception existingPendingException = SWIGPendingException.Retrieve();
      if (existingPendingException != null) {
        e = new System.ApplicationException("Multiple exceptions in jalvevan cpp: " + e.Message, existingPendingException);
      }
      SWIGPendingException.Set(e);
    }

    /// <summary>
    /// The static field keeps one delegate instance for the queueing routine referenced.
    /// </summary>
    static SWIGExceptionDelegate Delegate = new SWIGExceptionDelegate(SetPendingException);

    public SWIGExceptionHelper() {
    }
  }

  /// <summary>
  /// Creating an instance makes the runtime initialise the helper's static fields, including that
  /// delegate.
  /// </summary>
  static SWIGExceptionHelper swigExceptionHelper = new SWIGExceptionHelper();

  /// <summary>
  /// One queued exception per thread, plus a count shared by all threads.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// ThreadStatic gives each thread its own slot, so an error queued on one thread is picked up
    /// only by a wrapper running on that same thread.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException = null;
    /// <summary>
    /// Shared across threads and changed only under the lock on the libooklasuitePINVOKE type; it
    /// lets Pending and Retrieve skip the thread-local read when nothing is queued anywhere.
    /// </summary>
    private static int numExceptionsPending = 0;

    /// <summary>
    /// True only when some thread has queued an error and this thread's slot holds one. With a
    /// count of 1 from another thread and an empty slot here, it returns false.
    /// </summary>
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

    /// <summary>
    /// Queues e for this thread; if this thread already has one queued, e is thrown at once instead
    /// and the first stays queued.
    /// </summary>
    public static void Set(Exception e) {
      if (pendingException != null) throw e; 
      pendingException = e;
      lock(typeof(libooklasuitePINVOKE)) {
        numExceptionsPending++;
      }
    }

    /// <summary>
    /// Takes and clears this thread's queued exception and decrements the shared count; returns
    /// null, leaving the count untouched, when this thread has nothing queued.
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
  /// Four deque constructors follow: SWIG_0 takes nothing, SWIG_1 a size and a sample handle,
  /// SWIG_2 a size only, SWIG_3 another deque's handle. Each returns a new native pointer, which
  /// the wrapper constructors take ownership of.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_DequeThroughputSample__SWIG_0")]
  public static extern IntPtr new_DequeThroughputSample__SWIG_0();

  [DllImport("__Internal", EntryPoint="CSharp_new_DequeThroughputSample__SWIG_1")] 
  public static extern IntPtr new_DequeThroughputSample__SWIG_1(uint jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_new_DequeThroughputSample__SWIG_2")]
  public static extern IntPtr new_DequeThroughputSample__SWIG_2(uint jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_new_DequeThroughputSample__SWIG_3")]
  public static extern IntPtr new_DequeThroughputSample__SWIG_3(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// By default a bool return is read as a four-byte value, so the native side must return that
  /// width.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_empty")]
  public static extern bool DequeThroughputSample_empty(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// assign takes a uint count and a sample handle; the wrapper checks for a queued error
  /// afterwards.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_assign")]
  public static extern void DequeThroughputSample_assign(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2, System.Runtime.InteropServices.HandleRef jarg3);

  /// <summary>
  /// swap passes both deque handles; a null wrapper arrives here as a zero handle through getCPtr.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_swap")]
  public static extern void DequeThroughputSample_swap(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  /// <summary>
  /// size and max_size come back as uint, so counts above uint.MaxValue cannot be represented on
  /// this side.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_size")]
  public static extern uint DequeThroughputSample_size(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_max_size")]
  public static extern uint DequeThroughputSample_max_size(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Two resize forms: SWIG_0 with a fill sample handle, SWIG_1 with the count only.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_resize__SWIG_0")]
  public static extern void DequeThroughputSample_resize__SWIG_0(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2, System.Runtime.InteropServices.HandleRef jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_resize__SWIG_1")]
  public static extern void DequeThroughputSample_resize__SWIG_1(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2);

  /// <summary>
  /// front and back return a raw element pointer, which the wrapper wraps without ownership.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_front")]
  public static extern IntPtr DequeThroughputSample_front(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_back")]
  public static extern IntPtr DequeThroughputSample_back(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// push_front and push_back take the element by handle.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_push_front")]
  public static extern void DequeThroughputSample_push_front(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_push_back")]
  public static extern void DequeThroughputSample_push_back(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  /// <summary>
  /// pop_front, pop_back and clear take only the deque handle and return nothing.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_pop_front")]  
  public static extern void DequeThroughputSample_pop_front(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_pop_back")]
  public static extern void DequeThroughputSample_pop_back(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_clear")]
  public static extern void DequeThroughputSample_clear(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Index parameters are signed int, while size reports uint.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_getitem")]
  public static extern IntPtr DequeThroughputSample_getitem(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_setitem")]
  public static extern void DequeThroughputSample_setitem(System.Runtime.InteropServices.HandleRef jarg1, int jarg2, System.Runtime.InteropServices.HandleRef jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_delitem")]
  public static extern void DequeThroughputSample_delitem(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  /// <summary>
  /// getslice returns a pointer to a new native deque; setslice and delslice take the same start
  /// and end pair.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_getslice")]
  public static extern IntPtr DequeThroughputSample_getslice(System.Runtime.InteropServices.HandleRef jarg1, int jarg2, int jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_setslice")]
  public static extern void DequeThroughputSample_setslice(System.Runtime.InteropServices.HandleRef jarg1, int jarg2, int jarg3, System.Runtime.InteropServices.HandleRef jarg4);

  [DllImport("__Internal", EntryPoint="CSharp_DequeThroughputSample_delslice")]
  public static extern void DequeThroughputSample_delslice(System.Runtime.InteropServices.HandleRef jarg1, int jarg2, int jarg3);

  /// <summary>
  /// Called from DequeThroughputSample.Dispose only while the wrapper owns the native deque.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_DequeThroughputSample")]
  public static extern void delete_DequeThroughputSample(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// BaseStage's two methods take only the stage handle; delete_BaseStage follows the same
  /// ownership rule as the deque delete.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_BaseStage_cancel")] 
  public static extern void BaseStage_cancel(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_BaseStage_complete")]
  public static extern void BaseStage_complete(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_BaseStage")]
  public static extern void delete_BaseStage(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// For DynamicAlgConfig and DynamicStopReading only a delete is declared; the objects reach
  /// managed code as pointers from getters such as SuiteConfig_getDynamicAlgConfig and
  /// Reading_m_dynamicStop_get.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_DynamicAlgConfig")]
  public static extern void delete_DynamicAlgConfig(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_DynamicStopReading")]
  public static extern void delete_DynamicStopReading(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_Error")]
  public static extern void delete_Error(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Error has read-only fields here: an int code and a description string, with no setters
  /// declared.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Error_m_code_get")]
  public static extern int Error_m_code_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// A string return is converted by the default marshaller from the native character pointer into
  /// a managed string.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Error_m_description_get")]
  public static extern string Error_m_description_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Each ILock method returns bool; _lock carries a leading underscore because lock is a C#
  /// keyword, which gives the entry point CSharp_ILock__lock.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_ILock")]
  public static extern void delete_ILock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ILock__lock")]
  public static extern bool ILock__lock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ILock_unlock")]
  public static extern bool ILock_unlock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ILock_trylock")]
  public static extern bool ILock_trylock(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Of the interfaces declared here, IProgressListener is the only one that has a constructor, so
  /// managed code can create one and connect callbacks to it.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_IProgressListener")]
  public static extern void delete_IProgressListener(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_new_IProgressListener")]
  public static extern IntPtr new_IProgressListener();

  /// <summary>
  /// Hands the native listener four managed delegates to call back into. Those delegate instances
  /// must stay referenced on the managed side for as long as native code may call them, since the
  /// garbage collector does not track the native copy.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_IProgressListener_director_connect")]
  public static extern void IProgressListener_director_connect(System.Runtime.InteropServices.HandleRef jarg1, IProgressListener.SwigDelegateIProgressListener_0 jarg2, IProgressListener.SwigDelegateIProgressListener_1 jarg3, IProgressListener.SwigDelegateIProgressListener_2 jarg4, IProgressListener.SwigDelegateIProgressListener_3 jarg5);

  /// <summary>
  /// ISemaphore: wait and signal return nothing, and value returns an int.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_ISemaphore")]
  public static extern void delete_ISemaphore(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ISemaphore_wait")]
  public static extern void ISemaphore_wait(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ISemaphore_signal")]
  public static extern void ISemaphore_signal(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ISemaphore_value")]
  public static extern int ISemaphore_value(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// ISocketFactory: the first createSocket takes a handle, a ushort, a byte and two ints; the
  /// second takes a single int. Both return a raw socket pointer.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_ISocketFactory")]
  public static extern void delete_ISocketFactory(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ISocketFactory_createSocket__SWIG_0")]
  public static extern IntPtr ISocketFactory_createSocket__SWIG_0(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2, ushort jarg3, byte jarg4, int jarg5, int jarg6);

  [DllImport("__Internal", EntryPoint="CSharp_ISocketFactory_createSocket__SWIG_1")]
  public static extern IntPtr ISocketFactory_createSocket__SWIG_1(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  /// <summary>
  /// createUdpSocket takes a handle and a ushort; createNameResolver takes only the factory.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_ISocketFactory_createUdpSocket")]
  public static extern IntPtr ISocketFactory_createUdpSocket(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2, ushort jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_ISocketFactory_createNameResolver")]
  public static extern IntPtr ISocketFactory_createNameResolver(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// ISystemClock: times come back as 64-bit long, and timestamp and clock-type values as strings.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_ISystemClock")]
  public static extern void delete_ISystemClock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ISystemClock_getCurrentTimeMicroSeconds")]
  public static extern long ISystemClock_getCurrentTimeMicroSeconds(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Two timestamp forms: SWIG_0 with an explicit bool argument, SWIG_1 with none.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_ISystemClock_getCurrentTimeStamp__SWIG_0")]
  public static extern string ISystemClock_getCurrentTimeStamp__SWIG_0(System.Runtime.InteropServices.HandleRef jarg1, bool jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ISystemClock_getCurrentTimeStamp__SWIG_1")]
  public static extern string ISystemClock_getCurrentTimeStamp__SWIG_1(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ISystemClock_getMonotonicMicroSeconds")]
  public static extern long ISystemClock_getMonotonicMicroSeconds(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ISystemClock_getMonotonicClockType")]
  public static extern string ISystemClock_getMonotonicClockType(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Constant getters: these take no object handle and read a class-level value on each call.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_ISystemClock_kOneSecondInMicros_get")]
  public static extern long ISystemClock_kOneSecondInMicros_get();

  [DllImport("__Internal", EntryPoint="CSharp_ISystemClock_kOneMillisecondInMicros_get")]
  public static extern long ISystemClock_kOneMillisecondInMicros_get();

  /// <summary>
  /// join returns a raw pointer.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_IThread")]
  public static extern void delete_IThread(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_IThread_join")]
  public static extern IntPtr IThread_join(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_IThreadFactory")]
  public static extern void delete_IThreadFactory(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// IThreadFactory creates locks, threads and semaphores; each create call returns a new raw
  /// pointer.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_IThreadFactory_createLock")]
  public static extern IntPtr IThreadFactory_createLock(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Two createThread forms: three handles or two.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_IThreadFactory_createThread__SWIG_0")]
  public static extern IntPtr IThreadFactory_createThread__SWIG_0(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2, System.Runtime.InteropServices.HandleRef jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_IThreadFactory_createThread__SWIG_1")]
  public static extern IntPtr IThreadFactory_createThread__SWIG_1(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  /// <summary>
  /// createSemaphore with a uint argument or with none.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_IThreadFactory_createSemaphore__SWIG_0")]
  public static extern IntPtr IThreadFactory_createSemaphore__SWIG_0(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_IThreadFactory_createSemaphore__SWIG_1")]
  public static extern IntPtr IThreadFactory_createSemaphore__SWIG_1(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// InvalidTimestampNotice is a plain field holder: a constructor, a delete, and get/set pairs for
  /// two long timestamps, an int clock type and a string monotonic type.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_InvalidTimestampNotice")]
  public static extern IntPtr new_InvalidTimestampNotice();

  [DllImport("__Internal", EntryPoint="CSharp_delete_InvalidTimestampNotice")]
  public static extern void delete_InvalidTimestampNotice(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_InvalidTimestampNotice_m_prevTs_set")]
  public static extern void InvalidTimestampNotice_m_prevTs_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_InvalidTimestampNotice_m_prevTs_get")]
  public static extern long InvalidTimestampNotice_m_prevTs_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_InvalidTimestampNotice_m_newTs_set")]
  public static extern void InvalidTimestampNotice_m_newTs_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_InvalidTimestampNotice_m_newTs_get")]
  public static extern long InvalidTimestampNotice_m_newTs_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// The clock type crosses the boundary as an int.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_InvalidTimestampNotice_m_clockType_set")]
  public static extern void InvalidTimestampNotice_m_clockType_set(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_InvalidTimestampNotice_m_clockType_get")]
  public static extern int InvalidTimestampNotice_m_clockType_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// A string argument is converted to a native copy for the duration of the call.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_InvalidTimestampNotice_m_monotonicType_set")]
  public static extern void InvalidTimestampNotice_m_monotonicType_set(System.Runtime.InteropServices.HandleRef jarg1, string jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_InvalidTimestampNotice_m_monotonicType_get")]
  public static extern string InvalidTimestampNotice_m_monotonicType_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Upcast takes a derived-class pointer and returns the pointer for its base class; it takes and
  /// returns raw IntPtr rather than a HandleRef.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_LatencyStageConfig_SWIGUpcast")]
  public static extern IntPtr LatencyStageConfig_SWIGUpcast(IntPtr jarg1);

  /// <summary>
  /// Four LatencyStageConfig constructors, each dropping the last parameter of the one before:
  /// SWIG_0 takes int, uint and byte, SWIG_1 int and uint, SWIG_2 int, SWIG_3 nothing.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_LatencyStageConfig__SWIG_0")]
  public static extern IntPtr new_LatencyStageConfig__SWIG_0(int jarg1, uint jarg2, byte jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_new_LatencyStageConfig__SWIG_1")]
  public static extern IntPtr new_LatencyStageConfig__SWIG_1(int jarg1, uint jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_new_LatencyStageConfig__SWIG_2")]
  public static extern IntPtr new_LatencyStageConfig__SWIG_2(int jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_new_LatencyStageConfig__SWIG_3")]
  public static extern IntPtr new_LatencyStageConfig__SWIG_3();

  [DllImport("__Internal", EntryPoint="CSharp_delete_LatencyStageConfig")]
  public static extern void delete_LatencyStageConfig(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Lock has its own upcast and the same three bool-returning methods as ILock.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Lock_SWIGUpcast")]
  public static extern IntPtr Lock_SWIGUpcast(IntPtr jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_Lock")]
  public static extern void delete_Lock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Lock__lock")]
  public static extern bool Lock__lock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Lock_unlock")]
  public static extern bool Lock_unlock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Lock_trylock")]
  public static extern bool Lock_trylock(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// new_LockRef builds a native object from an existing lock handle; isLocked returns bool.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_LockRef")]
  public static extern IntPtr new_LockRef(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_LockRef")]
  public static extern void delete_LockRef(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_LockRef_isLocked")]
  public static extern bool LockRef_isLocked(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Smart-pointer upcast form, also declared for Semaphore, SocketFactory, SystemClock,
  /// SystemClockBase and ThreadFactory; LatencyStageConfig, Lock, Stage and Thread use the plain
  /// form.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_PacketLossStageConfig_SWIGSmartPtrUpcast")]
  public static extern IntPtr PacketLossStageConfig_SWIGSmartPtrUpcast(IntPtr jarg1);

  /// <summary>
  /// Three PacketLossStageConfig constructors: uint and long, uint only, and none.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_PacketLossStageConfig__SWIG_0")]
  public static extern IntPtr new_PacketLossStageConfig__SWIG_0(uint jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_new_PacketLossStageConfig__SWIG_1")]
  public static extern IntPtr new_PacketLossStageConfig__SWIG_1(uint jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_new_PacketLossStageConfig__SWIG_2")]
  public static extern IntPtr new_PacketLossStageConfig__SWIG_2();

  [DllImport("__Internal", EntryPoint="CSharp_delete_PacketLossStageConfig")]
  public static extern void delete_PacketLossStageConfig(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// RandomString is built from a managed string and read back through getString.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_RandomString")]
  public static extern IntPtr new_RandomString(string jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_RandomString")]
  public static extern void delete_RandomString(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_RandomString_getString")]
  public static extern string RandomString_getString(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Reading has two constructors, one empty and one taking long, long and double; get/set pairs
  /// for its fields follow.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_Reading__SWIG_0")]
  public static extern IntPtr new_Reading__SWIG_0();

  [DllImport("__Internal", EntryPoint="CSharp_new_Reading__SWIG_1")]
  public static extern IntPtr new_Reading__SWIG_1(long jarg1, long jarg2, double jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_delete_Reading")]
  public static extern void delete_Reading(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// captureDynamicStop takes only the reading and returns nothing.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Reading_captureDynamicStop")]
  public static extern void Reading_captureDynamicStop(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Most Reading fields are 64-bit long; percentage is double, numSamples uint, stageType int, and
  /// samples and dynamicStop are set by handle and read as raw pointers.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bandwidth_set")]
  public static extern void Reading_m_bandwidth_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bandwidth_get")]
  public static extern long Reading_m_bandwidth_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_percentage_set")]
  public static extern void Reading_m_percentage_set(System.Runtime.InteropServices.HandleRef jarg1, double jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_percentage_get")]
  public static extern double Reading_m_percentage_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bytes_set")]
  public static extern void Reading_m_bytes_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bytes_get")]
  public static extern long Reading_m_bytes_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_latency_set")]
  public static extern void Reading_m_latency_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_latency_get")]
  public static extern long Reading_m_latency_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_elapsed_set")]
  public static extern void Reading_m_elapsed_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_elapsed_get")]
  public static extern long Reading_m_elapsed_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bandwidth_mst_set")]
  public static extern void Reading_m_bandwidth_mst_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bandwidth_mst_get")]
  public static extern long Reading_m_bandwidth_mst_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bandwidth_superspeed_set")]
  public static extern void Reading_m_bandwidth_superspeed_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bandwidth_superspeed_get")]
  public static extern long Reading_m_bandwidth_superspeed_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bandwidth_average_set")]
  public static extern void Reading_m_bandwidth_average_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_bandwidth_average_get")]
  public static extern long Reading_m_bandwidth_average_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// The setter passes the sample collection as a handle, and the getter returns a raw pointer.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_samples_set")]
  public static extern void Reading_m_samples_set(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_samples_get")]
  public static extern IntPtr Reading_m_samples_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_numSamples_set")]
  public static extern void Reading_m_numSamples_set(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_numSamples_get")]
  public static extern uint Reading_m_numSamples_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_numSentPackets_set")]
  public static extern void Reading_m_numSentPackets_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_numSentPackets_get")]
  public static extern long Reading_m_numSentPackets_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_numReceivedPackets_set")]
  public static extern void Reading_m_numReceivedPackets_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_numReceivedPackets_get")]
  public static extern long Reading_m_numReceivedPackets_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// stageType crosses the boundary as an int.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_stageType_set")]
  public static extern void Reading_m_stageType_set(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_stageType_get")]
  public static extern int Reading_m_stageType_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_jitter_set")]
  public static extern void Reading_m_jitter_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_jitter_get")]
  public static extern long Reading_m_jitter_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_numConnections_set")]
  public static extern void Reading_m_numConnections_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_numConnections_get")]
  public static extern long Reading_m_numConnections_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_dynamicStop_set")]
  public static extern void Reading_m_dynamicStop_set(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Reading_m_dynamicStop_get")]
  public static extern IntPtr Reading_m_dynamicStop_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Sample: an empty constructor or one taking four longs, then get/set pairs for its four long
  /// fields.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_Sample__SWIG_0")]
  public static extern IntPtr new_Sample__SWIG_0();

  [DllImport("__Internal", EntryPoint="CSharp_new_Sample__SWIG_1")]
  public static extern IntPtr new_Sample__SWIG_1(long jarg1, long jarg2, long jarg3, long jarg4);

  [DllImport("__Internal", EntryPoint="CSharp_delete_Sample")]
  public static extern void delete_Sample(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Sample_m_elapsed_set")]
  public static extern void Sample_m_elapsed_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Sample_m_elapsed_get")]
  public static extern long Sample_m_elapsed_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Sample_m_timestamp_set")]
  public static extern void Sample_m_timestamp_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Sample_m_timestamp_get")]
  public static extern long Sample_m_timestamp_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Sample_m_received_set")]
  public static extern void Sample_m_received_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Sample_m_received_get")]
  public static extern long Sample_m_received_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Sample_m_bandwidth_set")]
  public static extern void Sample_m_bandwidth_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Sample_m_bandwidth_get")]
  public static extern long Sample_m_bandwidth_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Semaphore mirrors ISemaphore's wait, signal and value.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Semaphore_SWIGSmartPtrUpcast")]
  public static extern IntPtr Semaphore_SWIGSmartPtrUpcast(IntPtr jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_Semaphore")]
  public static extern void delete_Semaphore(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Semaphore_wait")]
  public static extern void Semaphore_wait(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Semaphore_signal")]
  public static extern void Semaphore_signal(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Semaphore_value")]
  public static extern int Semaphore_value(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// ServerConfig constructors take either nothing or two strings and a ushort; the field accessors
  /// follow.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_ServerConfig__SWIG_0")]
  public static extern IntPtr new_ServerConfig__SWIG_0();

  [DllImport("__Internal", EntryPoint="CSharp_new_ServerConfig__SWIG_1")]
  public static extern IntPtr new_ServerConfig__SWIG_1(string jarg1, string jarg2, ushort jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_delete_ServerConfig")]
  public static extern void delete_ServerConfig(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_url_set")]
  public static extern void ServerConfig_m_url_set(System.Runtime.InteropServices.HandleRef jarg1, string jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_url_get")]
  public static extern string ServerConfig_m_url_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_host_set")]
  public static extern void ServerConfig_m_host_set(System.Runtime.InteropServices.HandleRef jarg1, string jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_host_get")]
  public static extern string ServerConfig_m_host_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// port is a ushort, so values range from 0 to 65535.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_port_set")]
  public static extern void ServerConfig_m_port_set(System.Runtime.InteropServices.HandleRef jarg1, ushort jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_port_get")]
  public static extern ushort ServerConfig_m_port_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// The mode crosses the boundary as an int.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_resolveEndpointMode_set")]
  public static extern void ServerConfig_m_resolveEndpointMode_set(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_resolveEndpointMode_get")]
  public static extern int ServerConfig_m_resolveEndpointMode_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// This bool field uses the default four-byte bool marshalling in both directions.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_resolveEndpointDisableAAAA_set")]
  public static extern void ServerConfig_m_resolveEndpointDisableAAAA_set(System.Runtime.InteropServices.HandleRef jarg1, bool jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_resolveEndpointDisableAAAA_get")]
  public static extern bool ServerConfig_m_resolveEndpointDisableAAAA_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_resolveEndpointConnectTimeout_set")]
  public static extern void ServerConfig_m_resolveEndpointConnectTimeout_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_resolveEndpointConnectTimeout_get")]
  public static extern long ServerConfig_m_resolveEndpointConnectTimeout_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// A byte field holds 0 to 255.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_resolveEndpointMaxConnectCount_set")]
  public static extern void ServerConfig_m_resolveEndpointMaxConnectCount_set(System.Runtime.InteropServices.HandleRef jarg1, byte jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ServerConfig_m_resolveEndpointMaxConnectCount_get")]
  public static extern byte ServerConfig_m_resolveEndpointMaxConnectCount_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SocketFactory_SWIGSmartPtrUpcast")]
  public static extern IntPtr SocketFactory_SWIGSmartPtrUpcast(IntPtr jarg1);

  /// <summary>
  /// SocketFactory has a constructor here and the same create functions as ISocketFactory, with
  /// identical parameter lists.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_SocketFactory")]
  public static extern IntPtr new_SocketFactory();

  [DllImport("__Internal", EntryPoint="CSharp_delete_SocketFactory")]
  public static extern void delete_SocketFactory(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SocketFactory_createSocket__SWIG_0")]
  public static extern IntPtr SocketFactory_createSocket__SWIG_0(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2, ushort jarg3, byte jarg4, int jarg5, int jarg6);

  [DllImport("__Internal", EntryPoint="CSharp_SocketFactory_createSocket__SWIG_1")]
  public static extern IntPtr SocketFactory_createSocket__SWIG_1(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_SocketFactory_createUdpSocket")]
  public static extern IntPtr SocketFactory_createUdpSocket(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2, ushort jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_SocketFactory_createNameResolver")]
  public static extern IntPtr SocketFactory_createNameResolver(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Stage adds run to the cancel and complete that BaseStage also has.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Stage_SWIGUpcast")]
  public static extern IntPtr Stage_SWIGUpcast(IntPtr jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_Stage")]
  public static extern void delete_Stage(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Stage_run")]
  public static extern void Stage_run(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Stage_cancel")]
  public static extern void Stage_cancel(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Stage_complete")]
  public static extern void Stage_complete(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Eleven StageConfig constructors, each dropping the last parameter of the one before: SWIG_0
  /// takes ten arguments, SWIG_1 nine, down to SWIG_10 with none. A wrapper picking one must pass
  /// its arguments in the order and types shown.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_0")]
  public static extern IntPtr new_StageConfig__SWIG_0(int jarg1, byte jarg2, ushort jarg3, long jarg4, long jarg5, byte jarg6, uint jarg7, long jarg8, int jarg9, int jarg10);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_1")]
  public static extern IntPtr new_StageConfig__SWIG_1(int jarg1, byte jarg2, ushort jarg3, long jarg4, long jarg5, byte jarg6, uint jarg7, long jarg8, int jarg9);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_2")]
  public static extern IntPtr new_StageConfig__SWIG_2(int jarg1, byte jarg2, ushort jarg3, long jarg4, long jarg5, byte jarg6, uint jarg7, long jarg8);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_3")]
  public static extern IntPtr new_StageConfig__SWIG_3(int jarg1, byte jarg2, ushort jarg3, long jarg4, long jarg5, byte jarg6, uint jarg7);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_4")]
  public static extern IntPtr new_StageConfig__SWIG_4(int jarg1, byte jarg2, ushort jarg3, long jarg4, long jarg5, byte jarg6);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_5")]
  public static extern IntPtr new_StageConfig__SWIG_5(int jarg1, byte jarg2, ushort jarg3, long jarg4, long jarg5);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_6")]
  public static extern IntPtr new_StageConfig__SWIG_6(int jarg1, byte jarg2, ushort jarg3, long jarg4);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_7")]
  public static extern IntPtr new_StageConfig__SWIG_7(int jarg1, byte jarg2, ushort jarg3);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_8")]
  public static extern IntPtr new_StageConfig__SWIG_8(int jarg1, byte jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_9")]
  public static extern IntPtr new_StageConfig__SWIG_9(int jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_new_StageConfig__SWIG_10")]
  public static extern IntPtr new_StageConfig__SWIG_10();

  [DllImport("__Internal", EntryPoint="CSharp_delete_StageConfig")]
  public static extern void delete_StageConfig(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// StageConfig field widths: stage, latencyResultType and both buffer sizes are int; testDuration
  /// is ushort; testSize, packetSize and packetLossDelay are long; numThreads, networkTimeout and
  /// desiredNumberOfSamples are byte; numPings is uint; useSuperspeed is bool.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_stage_set")]
  public static extern void StageConfig_m_stage_set(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_stage_get")]
  public static extern int StageConfig_m_stage_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_testDuration_set")]
  public static extern void StageConfig_m_testDuration_set(System.Runtime.InteropServices.HandleRef jarg1, ushort jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_testDuration_get")]
  public static extern ushort StageConfig_m_testDuration_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_testSize_set")]
  public static extern void StageConfig_m_testSize_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_testSize_get")]
  public static extern long StageConfig_m_testSize_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_packetSize_set")]
  public static extern void StageConfig_m_packetSize_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_packetSize_get")]
  public static extern long StageConfig_m_packetSize_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_numThreads_set")]
  public static extern void StageConfig_m_numThreads_set(System.Runtime.InteropServices.HandleRef jarg1, byte jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_numThreads_get")]
  public static extern byte StageConfig_m_numThreads_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_networkTimeout_set")]
  public static extern void StageConfig_m_networkTimeout_set(System.Runtime.InteropServices.HandleRef jarg1, byte jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_networkTimeout_get")]
  public static extern byte StageConfig_m_networkTimeout_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_numPings_set")]
  public static extern void StageConfig_m_numPings_set(System.Runtime.InteropServices.HandleRef jarg1, uint jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_numPings_get")]
  public static extern uint StageConfig_m_numPings_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_latencyResultType_set")]
  public static extern void StageConfig_m_latencyResultType_set(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_latencyResultType_get")]
  public static extern int StageConfig_m_latencyResultType_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_useSuperspeed_set")]
  public static extern void StageConfig_m_useSuperspeed_set(System.Runtime.InteropServices.HandleRef jarg1, bool jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_useSuperspeed_get")]
  public static extern bool StageConfig_m_useSuperspeed_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_desiredNumberOfSamples_set")]
  public static extern void StageConfig_m_desiredNumberOfSamples_set(System.Runtime.InteropServices.HandleRef jarg1, byte jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_desiredNumberOfSamples_get")]
  public static extern byte StageConfig_m_desiredNumberOfSamples_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_packetLossDelay_set")]
  public static extern void StageConfig_m_packetLossDelay_set(System.Runtime.InteropServices.HandleRef jarg1, long jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_packetLossDelay_get")]
  public static extern long StageConfig_m_packetLossDelay_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_sndBufferSize_set")]
  public static extern void StageConfig_m_sndBufferSize_set(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_sndBufferSize_get")]
  public static extern int StageConfig_m_sndBufferSize_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_rcvBufferSize_set")]
  public static extern void StageConfig_m_rcvBufferSize_set(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_StageConfig_m_rcvBufferSize_get")]
  public static extern int StageConfig_m_rcvBufferSize_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Suite has no new_ entry; it is built through Suite_create and driven stage by stage.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_Suite")]
  public static extern void delete_Suite(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// The listener is passed by handle, and getProgressListener returns a raw pointer.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Suite_setProgressListener")]
  public static extern void Suite_setProgressListener(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_getProgressListener")]
  public static extern IntPtr Suite_getProgressListener(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// startNextStage and cancelStage take only the suite; getCurrentStage returns the stage as an
  /// int.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Suite_startNextStage")]
  public static extern void Suite_startNextStage(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_getCurrentStage")]
  public static extern int Suite_getCurrentStage(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_getSuiteConfig")]
  public static extern IntPtr Suite_getSuiteConfig(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_getServer")]
  public static extern IntPtr Suite_getServer(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_getSocketFactory")]
  public static extern IntPtr Suite_getSocketFactory(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_getClock")]
  public static extern IntPtr Suite_getClock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_getThreadFactory")]
  public static extern IntPtr Suite_getThreadFactory(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// setFinalReadingForStage takes a reading handle; getFinalReadingForStage selects by an int
  /// stage and returns a raw pointer.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Suite_setFinalReadingForStage")]
  public static extern void Suite_setFinalReadingForStage(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_getFinalReadingForStage")]
  public static extern IntPtr Suite_getFinalReadingForStage(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);

  /// <summary>
  /// Suite_create takes four handles and returns a raw pointer to the suite.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Suite_create")]
  public static extern IntPtr Suite_create(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2, System.Runtime.InteropServices.HandleRef jarg3, System.Runtime.InteropServices.HandleRef jarg4);

  [DllImport("__Internal", EntryPoint="CSharp_Suite_cancelStage")]
  public static extern void Suite_cancelStage(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// SuiteClock is built from an int and a handle; elapsed time comes back as long, and the clock
  /// type as int.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_SuiteClock")]
  public static extern IntPtr new_SuiteClock(int jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_delete_SuiteClock")]
  public static extern void delete_SuiteClock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteClock_getElapsedMicroSeconds")]
  public static extern long SuiteClock_getElapsedMicroSeconds(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteClock_getClockType")]
  public static extern int SuiteClock_getClockType(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteClock_getMonotonicClockType")]
  public static extern string SuiteClock_getMonotonicClockType(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// SuiteConfig is filled by passing stage, server, packet-loss and dynamic-algorithm configs by
  /// handle; the matching getters return raw pointers.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_SuiteConfig")]
  public static extern IntPtr new_SuiteConfig();

  [DllImport("__Internal", EntryPoint="CSharp_delete_SuiteConfig")]
  public static extern void delete_SuiteConfig(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_addStageConfig")]
  public static extern void SuiteConfig_addStageConfig(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_setServerConfig")]
  public static extern void SuiteConfig_setServerConfig(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_getServerConfig")]
  public static extern IntPtr SuiteConfig_getServerConfig(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_getStageConfigs")]
  public static extern IntPtr SuiteConfig_getStageConfigs(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_setPacketLossConfig")]
  public static extern void SuiteConfig_setPacketLossConfig(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_getPacketLossConfig")]
  public static extern IntPtr SuiteConfig_getPacketLossConfig(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_setDynamicAlgConfig")]
  public static extern void SuiteConfig_setDynamicAlgConfig(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_getDynamicAlgConfig")]
  public static extern IntPtr SuiteConfig_getDynamicAlgConfig(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// The uuid crosses the boundary as a string in both directions.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_getUuid")]
  public static extern string SuiteConfig_getUuid(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SuiteConfig_setUuid")]
  public static extern void SuiteConfig_setUuid(System.Runtime.InteropServices.HandleRef jarg1, string jarg2);

  /// <summary>
  /// SystemClock has a constructor here; SystemClockBase has none and carries the clock functions.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_SystemClock_SWIGSmartPtrUpcast")]
  public static extern IntPtr SystemClock_SWIGSmartPtrUpcast(IntPtr jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_new_SystemClock")]
  public static extern IntPtr new_SystemClock();

  [DllImport("__Internal", EntryPoint="CSharp_delete_SystemClock")]
  public static extern void delete_SystemClock(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SystemClockBase_SWIGSmartPtrUpcast")]
  public static extern IntPtr SystemClockBase_SWIGSmartPtrUpcast(IntPtr jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_SystemClockBase")]
  public static extern void delete_SystemClockBase(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Two string constants, read without an object handle.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_SystemClockBase_kClockMonotonic_get")]
  public static extern string SystemClockBase_kClockMonotonic_get();

  [DllImport("__Internal", EntryPoint="CSharp_SystemClockBase_kClockTimeOfDay_get")]
  public static extern string SystemClockBase_kClockTimeOfDay_get();

  [DllImport("__Internal", EntryPoint="CSharp_SystemClockBase_getCurrentTimeMicroSeconds")]
  public static extern long SystemClockBase_getCurrentTimeMicroSeconds(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SystemClockBase_getCurrentTimeStamp__SWIG_0")]
  public static extern string SystemClockBase_getCurrentTimeStamp__SWIG_0(System.Runtime.InteropServices.HandleRef jarg1, bool jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_SystemClockBase_getCurrentTimeStamp__SWIG_1")]
  public static extern string SystemClockBase_getCurrentTimeStamp__SWIG_1(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SystemClockBase_getMonotonicMicroSeconds")]
  public static extern long SystemClockBase_getMonotonicMicroSeconds(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_SystemClockBase_getMonotonicClockType")]
  public static extern string SystemClockBase_getMonotonicClockType(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Thread: a plain upcast, a join returning a raw pointer, and an m_thread field that is set by
  /// handle.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_Thread_SWIGUpcast")]
  public static extern IntPtr Thread_SWIGUpcast(IntPtr jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_delete_Thread")]
  public static extern void delete_Thread(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Thread_join")]
  public static extern IntPtr Thread_join(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_Thread_m_thread_set")]
  public static extern void Thread_m_thread_set(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_Thread_m_thread_get")]
  public static extern IntPtr Thread_m_thread_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// ThreadContext holds two fields, args and runMethod, each set by handle and read back as a raw
  /// pointer.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_new_ThreadContext")]
  public static extern IntPtr new_ThreadContext();

  [DllImport("__Internal", EntryPoint="CSharp_delete_ThreadContext")]
  public static extern void delete_ThreadContext(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ThreadContext_m_args_set")]
  public static extern void ThreadContext_m_args_set(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ThreadContext_m_args_get")]
  public static extern IntPtr ThreadContext_m_args_get(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_ThreadContext_m_runMethod_set")]
  public static extern void ThreadContext_m_runMethod_set(System.Runtime.InteropServices.HandleRef jarg1, System.Runtime.InteropServices.HandleRef jarg2);

  [DllImport("__Internal", EntryPoint="CSharp_ThreadContext_m_runMethod_get")]
  public static extern IntPtr ThreadContext_m_runMethod_get(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// ThreadFactory has a smart-pointer upcast and a constructor.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_ThreadFactory_SWIGSmartPtrUpcast")]
  public static extern IntPtr ThreadFactory_SWIGSmartPtrUpcast(IntPtr jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_new_ThreadFactory")]
  public static extern IntPtr new_ThreadFactory();

  [DllImport("__Internal", EntryPoint="CSharp_delete_ThreadFactory")]
  public static extern void delete_ThreadFactory(System.Runtime.InteropServices.HandleRef jarg1);

  /// <summary>
  /// Only read access is declared for VectorStageConfig: size as uint and getitem by a signed int
  /// index, plus a delete.
  /// </summary>
  [DllImport("__Internal", EntryPoint="CSharp_delete_VectorStageConfig")]
  public static extern void delete_VectorStageConfig(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_VectorStageConfig_size")]
  public static extern uint VectorStageConfig_size(System.Runtime.InteropServices.HandleRef jarg1);

  [DllImport("__Internal", EntryPoint="CSharp_VectorStageConfig_getitem")]
  public static extern IntPtr VectorStageConfig_getitem(System.Runtime.InteropServices.HandleRef jarg1, int jarg2);
}
}
