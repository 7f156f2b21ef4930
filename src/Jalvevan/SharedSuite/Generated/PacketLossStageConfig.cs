/*
 * Configures a packet-loss stage as a native object derived from StageConfig. The public
 * constructors call native constructors that take fewer arguments, then chain into the internal
 * constructor with ownership true. Ownership of this class's pointer is tracked in its own flag,
 * separate from the base class's.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class PacketLossStageConfig : StageConfig {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  /// <summary>
  /// The base is always given ownership true for the smart-pointer upcast. swigCMemOwnDerived
  /// follows cMemoryOwn and alone decides whether delete_PacketLossStageConfig runs.
  /// </summary>
  internal PacketLossStageConfig(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.PacketLossStageConfig_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// numPings is unsigned 32-bit and packetLossDelay is signed 64-bit. Omitted arguments are left
  /// to the matching native overload.
  /// </summary>
  public PacketLossStageConfig(uint numPings, long packetLossDelay) : this(libooklasuitePINVOKE.new_PacketLossStageConfig__SWIG_0(numPings, packetLossDelay), true) {
  }

  public PacketLossStageConfig(uint numPings) : this(libooklasuitePINVOKE.new_PacketLossStageConfig__SWIG_1(numPings), true) {
  }

  public PacketLossStageConfig() : this(libooklasuitePINVOKE.new_PacketLossStageConfig__SWIG_2(), true) {
  }

  internal static HandleRef getCPtr(PacketLossStageConfig obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PacketLossStageConfig() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Only the derived flag is checked here. The base handle is released afterwards in
        // base.Dispose.
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          libooklasuitePINVOKE.delete_PacketLossStageConfig(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }
}

}
