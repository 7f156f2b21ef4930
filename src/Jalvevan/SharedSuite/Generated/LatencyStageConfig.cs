/*
 * Configures a latency stage as a native object derived from StageConfig. Each public overload
 * calls a native constructor with fewer arguments, and all of them go through the internal
 * constructor with ownership true. That constructor passes an upcast pointer to the base and keeps
 * the original pointer for this class's own native calls.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class LatencyStageConfig : StageConfig {
  private HandleRef swigCPtr;

  /// <summary>
  /// The base receives the pointer converted by the native upcast, while swigCPtr keeps the
  /// unconverted one. Both levels take the same ownership flag.
  /// </summary>
  internal LatencyStageConfig(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.LatencyStageConfig_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// latencyResultType crosses as its int value, and networkTimeout is a byte, so it can only range
  /// from 0 to 255.
  /// </summary>
  public LatencyStageConfig(LatencyResultType latencyResultType, uint numPings, byte networkTimeout) : this(libooklasuitePINVOKE.new_LatencyStageConfig__SWIG_0((int)latencyResultType, numPings, networkTimeout), true) {
  }

  public LatencyStageConfig(LatencyResultType latencyResultType, uint numPings) : this(libooklasuitePINVOKE.new_LatencyStageConfig__SWIG_1((int)latencyResultType, numPings), true) {
  }

  public LatencyStageConfig(LatencyResultType latencyResultType) : this(libooklasuitePINVOKE.new_LatencyStageConfig__SWIG_2((int)latencyResultType), true) {
  }

  public LatencyStageConfig() : this(libooklasuitePINVOKE.new_LatencyStageConfig__SWIG_3(), true) {
  }

  internal static HandleRef getCPtr(LatencyStageConfig obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~LatencyStageConfig() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // swigCMemOwn is inherited from StageConfig. It is cleared before the native delete so a
        // repeated Dispose skips the delete.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_LatencyStageConfig(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      // This class releases its own pointer first, then passes control to the base class's
      // Dispose.
      base.Dispose();
    }
  }
}

}
