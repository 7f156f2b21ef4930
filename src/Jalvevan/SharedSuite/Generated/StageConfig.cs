/*
 * Wraps a native stage configuration record so managed code can build one and read or write its
 * fields. Each public constructor calls a native constructor and passes the returned pointer to
 * the internal constructor with ownership set. The managed object therefore deletes the native one
 * on Dispose or finalization. Each property accessor crosses into native code on every access and
 * reads or writes the native field directly, with no managed copy kept. Enum values cross the
 * boundary as int and are cast back on return.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class StageConfig : IDisposable {
  /// <summary>
  /// Pointer to the native object, paired with this wrapper so the wrapper stays reachable during a
  /// native call. It is set to a zero handle once disposed.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper must delete the native object. It is protected, so subclasses can
  /// read or clear it.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Adopts an existing native pointer. Pass false for cMemoryOwn when another object owns the
  /// memory; Dispose then drops the handle without deleting anything.
  /// </summary>
  internal StageConfig(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// The public constructors form a chain of overloads, each dropping the last parameter of the one
  /// before. Omitted trailing values are left to the native constructor overload that is called,
  /// and stage is sent as its int value.
  /// </summary>
  public StageConfig(StageType stage, byte networkTimeout, ushort testDuration, long testSize, long packetSize, byte numThreads, uint numPings, long packetLossDelay, int sndBufferSize, int rcvBufferSize) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_0((int)stage, networkTimeout, testDuration, testSize, packetSize, numThreads, numPings, packetLossDelay, sndBufferSize, rcvBufferSize), true) {
  }

  public StageConfig(StageType stage, byte networkTimeout, ushort testDuration, long testSize, long packetSize, byte numThreads, uint numPings, long packetLossDelay, int sndBufferSize) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_1((int)stage, networkTimeout, testDuration, testSize, packetSize, numThreads, numPings, packetLossDelay, sndBufferSize), true) {
  }

  public StageConfig(StageType stage, byte networkTimeout, ushort testDuration, long testSize, long packetSize, byte numThreads, uint numPings, long packetLossDelay) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_2((int)stage, networkTimeout, testDuration, testSize, packetSize, numThreads, numPings, packetLossDelay), true) {
  }

  public StageConfig(StageType stage, byte networkTimeout, ushort testDuration, long testSize, long packetSize, byte numThreads, uint numPings) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_3((int)stage, networkTimeout, testDuration, testSize, packetSize, numThreads, numPings), true) {
  }

  public StageConfig(StageType stage, byte networkTimeout, ushort testDuration, long testSize, long packetSize, byte numThreads) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_4((int)stage, networkTimeout, testDuration, testSize, packetSize, numThreads), true) {
  }

  public StageConfig(StageType stage, byte networkTimeout, ushort testDuration, long testSize, long packetSize) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_5((int)stage, networkTimeout, testDuration, testSize, packetSize), true) {
  }

  public StageConfig(StageType stage, byte networkTimeout, ushort testDuration, long testSize) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_6((int)stage, networkTimeout, testDuration, testSize), true) {
  }

  public StageConfig(StageType stage, byte networkTimeout, ushort testDuration) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_7((int)stage, networkTimeout, testDuration), true) {
  }

  public StageConfig(StageType stage, byte networkTimeout) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_8((int)stage, networkTimeout), true) {
  }

  public StageConfig(StageType stage) : this(libooklasuitePINVOKE.new_StageConfig__SWIG_9((int)stage), true) {
  }

  /// <summary>
  /// Takes no arguments and leaves every value to the native side.
  /// </summary>
  public StageConfig() : this(libooklasuitePINVOKE.new_StageConfig__SWIG_10(), true) {
  }

  /// <summary>
  /// Used when passing a config into native calls. A null wrapper becomes a zero pointer instead of
  /// throwing.
  /// </summary>
  internal static HandleRef getCPtr(StageConfig obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// The finalizer runs the same Dispose path, so a wrapper that was never disposed still releases
  /// owned native memory when it is collected.
  /// </summary>
  ~StageConfig() {
    Dispose();
  }

  /// <summary>
  /// The first call deletes the native object only if it is owned, clearing ownership before the
  /// delete, and then zeroes the handle. Later calls find a zero handle and do nothing. Locking on
  /// this serializes a user call with the finalizer.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_StageConfig(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      // After an explicit Dispose, the finalizer will not run Dispose a second time.
      System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The enum travels as int and is cast back. C# does not check that cast, so an int the enum does
  /// not define comes back as an unnamed value.
  /// </summary>
  public StageType m_stage {
    set {
      libooklasuitePINVOKE.StageConfig_m_stage_set(swigCPtr, (int)value);
    } 
    get {
      StageType ret = (StageType)libooklasuitePINVOKE.StageConfig_m_stage_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// A ushort, so only 0 to 65535 can be set from managed code.
  /// </summary>
  public ushort m_testDuration {
    set {
      libooklasuitePINVOKE.StageConfig_m_testDuration_set(swigCPtr, value);
    } 
    get {
      ushort ret = libooklasuitePINVOKE.StageConfig_m_testDuration_get(swigCPtr);
      return ret;
    } 
  }

  public long m_testSize {
    set {
      libooklasuitePINVOKE.StageConfig_m_testSize_set(swigCPtr, value);
    } 
    get {
      long ret = libooklasuitePINVOKE.StageConfig_m_testSize_get(swigCPtr);
      return ret;
    } 
  }

  public long m_packetSize {
    set {
      libooklasuitePINVOKE.StageConfig_m_packetSize_set(swigCPtr, value);
    } 
    get {
      long ret = libooklasuitePINVOKE.StageConfig_m_packetSize_get(swigCPtr);
      return ret;
    } 
  }

  public byte m_numThreads {
    set {
      libooklasuitePINVOKE.StageConfig_m_numThreads_set(swigCPtr, value);
    } 
    get {
      byte ret = libooklasuitePINVOKE.StageConfig_m_numThreads_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// A byte, limited to 0 to 255, the same as in the constructors.
  /// </summary>
  public byte m_networkTimeout {
    set {
      libooklasuitePINVOKE.StageConfig_m_networkTimeout_set(swigCPtr, value);
    } 
    get {
      byte ret = libooklasuitePINVOKE.StageConfig_m_networkTimeout_get(swigCPtr);
      return ret;
    } 
  }

  public uint m_numPings {
    set {
      libooklasuitePINVOKE.StageConfig_m_numPings_set(swigCPtr, value);
    } 
    get {
      uint ret = libooklasuitePINVOKE.StageConfig_m_numPings_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// No constructor overload takes this value, nor m_useSuperspeed or m_desiredNumberOfSamples, so
  /// set them through their properties after construction.
  /// </summary>
  public LatencyResultType m_latencyResultType {
    set {
      libooklasuitePINVOKE.StageConfig_m_latencyResultType_set(swigCPtr, (int)value);
    } 
    get {
      LatencyResultType ret = (LatencyResultType)libooklasuitePINVOKE.StageConfig_m_latencyResultType_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_useSuperspeed {
    set {
      libooklasuitePINVOKE.StageConfig_m_useSuperspeed_set(swigCPtr, value);
    } 
    get {
      bool ret = libooklasuitePINVOKE.StageConfig_m_useSuperspeed_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// A byte, so a request above 255 cannot be expressed from managed code.
  /// </summary>
  public byte m_desiredNumberOfSamples {
    set {
      libooklasuitePINVOKE.StageConfig_m_desiredNumberOfSamples_set(swigCPtr, value);
    } 
    get {
      byte ret = libooklasuitePINVOKE.StageConfig_m_desiredNumberOfSamples_get(swigCPtr);
      return ret;
    } 
  }

  public long m_packetLossDelay {
    set {
      libooklasuitePINVOKE.StageConfig_m_packetLossDelay_set(swigCPtr, value);
    } 
    get {
      long ret = libooklasuitePINVOKE.StageConfig_m_packetLossDelay_get(swigCPtr);
      return ret;
    } 
  }

  public int m_sndBufferSize {
    set {
      libooklasuitePINVOKE.StageConfig_m_sndBufferSize_set(swigCPtr, value);
    } 
    get {
      int ret = libooklasuitePINVOKE.StageConfig_m_sndBufferSize_get(swigCPtr);
      return ret;
    } 
  }

  public int m_rcvBufferSize {
    set {
      libooklasuitePINVOKE.StageConfig_m_rcvBufferSize_set(swigCPtr, value);
    } 
    get {
      int ret = libooklasuitePINVOKE.StageConfig_m_rcvBufferSize_get(swigCPtr);
      return ret;
    } 
  }

}

}
