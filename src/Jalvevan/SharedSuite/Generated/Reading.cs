/*
 * Wraps a native measurement record holding bandwidth figures, byte and packet counts, latency,
 * jitter, elapsed time, a percentage, a stage type, a sample deque and a nested dynamic-stop
 * record. Every property reads or writes native memory on each access, with nothing cached in
 * managed code. The two composite properties return wrappers built with ownership false, so
 * discarding them frees nothing. captureDynamicStop is a separate native call on the same object.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class Reading : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal Reading(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Calls the native default constructor, and the resulting wrapper owns the object.
  /// </summary>
  public Reading() : this(libooklasuitePINVOKE.new_Reading__SWIG_0(), true) {
  }

  /// <summary>
  /// Only latency, jitter and percentage are passed in. Every other field gets whatever the native
  /// constructor assigns.
  /// </summary>
  public Reading(long latency, long jitter, double percentage) : this(libooklasuitePINVOKE.new_Reading__SWIG_1(latency, jitter, percentage), true) {
  }

  internal static HandleRef getCPtr(Reading obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Reading() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_Reading(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Takes no arguments and returns nothing. Any effect is on the native object behind swigCPtr.
  /// </summary>
  public void captureDynamicStop() {
    libooklasuitePINVOKE.Reading_captureDynamicStop(swigCPtr);
  }

  /// <summary>
  /// Like every scalar property here, this is a direct native get or set with no validation on the
  /// managed side.
  /// </summary>
  public long m_bandwidth {
    set {
      libooklasuitePINVOKE.Reading_m_bandwidth_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_bandwidth_get(swigCPtr);
      return ret;
    } 
  }

  public double m_percentage {
    set {
      libooklasuitePINVOKE.Reading_m_percentage_set(swigCPtr,value);
    } 
    get {
      double ret = libooklasuitePINVOKE.Reading_m_percentage_get(swigCPtr);
      return ret;
    } 
  }

  public long m_bytes {
    set {
      libooklasuitePINVOKE.Reading_m_bytes_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_bytes_get(swigCPtr);
      return ret;
    } 
  }

  public long m_latency {
    set {
      libooklasuitePINVOKE.Reading_m_latency_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_latency_get(swigCPtr);
      return ret;
    } 
  }

  public long m_elapsed {
    set {
      libooklasuitePINVOKE.Reading_m_elapsed_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_elapsed_get(swigCPtr);
      return ret;
    } 
  }

  public long m_bandwidth_mst {
    set {
      libooklasuitePINVOKE.Reading_m_bandwidth_mst_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_bandwidth_mst_get(swigCPtr);
      return ret;
    } 
  }

  public long m_bandwidth_superspeed {
    set {
      libooklasuitePINVOKE.Reading_m_bandwidth_superspeed_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_bandwidth_superspeed_get(swigCPtr);
      return ret;
    } 
  }

  public long m_bandwidth_average {
    set {
      libooklasuitePINVOKE.Reading_m_bandwidth_average_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_bandwidth_average_get(swigCPtr);
      return ret;
    } 
  }

  public SWIGTYPE_p_std__dequeT_Ralretix__Sample_t m_samples {
    set {
      // The value's pointer is passed to native code, so a null value arrives as a zero pointer.
      libooklasuitePINVOKE.Reading_m_samples_set(swigCPtr, SWIGTYPE_p_std__dequeT_Ralretix__Sample_t.getCPtr(value));
    } 
    get {
      IntPtr cPtr = libooklasuitePINVOKE.Reading_m_samples_get(swigCPtr);
      // A zero pointer gives null. Otherwise the wrapper is built with ownership false and never
      // frees the deque, so it is valid only as long as the native memory it points to.
      SWIGTYPE_p_std__dequeT_Ralretix__Sample_t ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_std__dequeT_Ralretix__Sample_t(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The setter writes only this field. Nothing in this class keeps it in step with m_samples.
  /// </summary>
  public uint m_numSamples {
    set {
      libooklasuitePINVOKE.Reading_m_numSamples_set(swigCPtr,value);
    } 
    get {
      uint ret = libooklasuitePINVOKE.Reading_m_numSamples_get(swigCPtr);
      return ret;
    } 
  }

  public long m_numSentPackets {
    set {
      libooklasuitePINVOKE.Reading_m_numSentPackets_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_numSentPackets_get(swigCPtr);
      return ret;
    } 
  }

  public long m_numReceivedPackets {
    set {
      libooklasuitePINVOKE.Reading_m_numReceivedPackets_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_numReceivedPackets_get(swigCPtr);
      return ret;
    } 
  }

  public StageType m_stageType {
    set {
      // StageType crosses as its int value, and the cast keeps integers that match no member.
      libooklasuitePINVOKE.Reading_m_stageType_set(swigCPtr,(int)value);
    } 
    get {
      StageType ret = (StageType)libooklasuitePINVOKE.Reading_m_stageType_get(swigCPtr);
      return ret;
    } 
  }

  public long m_jitter {
    set {
      libooklasuitePINVOKE.Reading_m_jitter_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_jitter_get(swigCPtr);
      return ret;
    } 
  }

  public long m_numConnections {
    set {
      libooklasuitePINVOKE.Reading_m_numConnections_set(swigCPtr,value);
    } 
    get {
      long ret = libooklasuitePINVOKE.Reading_m_numConnections_get(swigCPtr);
      return ret;
    } 
  }

  public DynamicStopReading m_dynamicStop {
    set {
      // DynamicStopReading.getCPtr turns a null value into a zero pointer.
      libooklasuitePINVOKE.Reading_m_dynamicStop_set(swigCPtr, DynamicStopReading.getCPtr(value));
    } 
    get {
      IntPtr cPtr = libooklasuitePINVOKE.Reading_m_dynamicStop_get(swigCPtr);
      // The wrapper is built with ownership false, so the native record stays under the control of
      // whatever holds it.
      DynamicStopReading ret = (cPtr == IntPtr.Zero) ? null : new DynamicStopReading(cPtr, false);
      return ret;
    } 
  }

}

}
