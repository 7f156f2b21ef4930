/*
 * Wraps a native suite configuration that holds stage configurations, server settings, packet-loss
 * settings, dynamic algorithm settings and an id string. Setters pass the native pointer of the
 * given wrapper, so native code reads the managed argument's native object during the call. Most
 * getters wrap the returned pointer without ownership, so disposing those views deletes nothing
 * native.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SuiteConfig : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal SuiteConfig(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public SuiteConfig() : this(libooklasuitePINVOKE.new_SuiteConfig(), true) {
  }

  internal static HandleRef getCPtr(SuiteConfig obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SuiteConfig() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_SuiteConfig(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      System.GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Adds one stage entry per call. A null stageConfig is passed as a zero pointer.
  /// </summary>
  public virtual void addStageConfig(StageConfig stageConfig) {
    libooklasuitePINVOKE.SuiteConfig_addStageConfig(swigCPtr, StageConfig.getCPtr(stageConfig));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual void setServerConfig(ServerConfig serverConfig) {
    libooklasuitePINVOKE.SuiteConfig_setServerConfig(swigCPtr, ServerConfig.getCPtr(serverConfig));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual ServerConfig getServerConfig() {
    // This wrapper does not own the pointer, so disposing it leaves the native server config in
    // place.
    ServerConfig ret = new ServerConfig(libooklasuitePINVOKE.SuiteConfig_getServerConfig(swigCPtr), false);
    return ret;
  }

  public virtual VectorStageConfig getStageConfigs() {
    // Returns a non-owning view of the native stage list.
    VectorStageConfig ret = new VectorStageConfig(libooklasuitePINVOKE.SuiteConfig_getStageConfigs(swigCPtr), false);
    return ret;
  }

  public virtual void setPacketLossConfig(PacketLossStageConfig config) {
    libooklasuitePINVOKE.SuiteConfig_setPacketLossConfig(swigCPtr, PacketLossStageConfig.getCPtr(config));
  }

  public virtual PacketLossStageConfig getPacketLossConfig() {
    IntPtr cPtr = libooklasuitePINVOKE.SuiteConfig_getPacketLossConfig(swigCPtr);
    // Returns null when the native side gives a zero pointer. Unlike the neighbouring getters,
    // this wrapper is created with ownership set.
    PacketLossStageConfig ret = (cPtr == IntPtr.Zero) ? null : new PacketLossStageConfig(cPtr, true);
    return ret;
  }

  public virtual void setDynamicAlgConfig(DynamicAlgConfig config) {
    libooklasuitePINVOKE.SuiteConfig_setDynamicAlgConfig(swigCPtr, DynamicAlgConfig.getCPtr(config));
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  public virtual DynamicAlgConfig getDynamicAlgConfig() {
    DynamicAlgConfig ret = new DynamicAlgConfig(libooklasuitePINVOKE.SuiteConfig_getDynamicAlgConfig(swigCPtr), false);
    return ret;
  }

  public string getUuid() {
    string ret = libooklasuitePINVOKE.SuiteConfig_getUuid(swigCPtr);
    return ret;
  }

  /// <summary>
  /// The managed string is marshaled into native code, and any native error is rethrown after the
  /// call.
  /// </summary>
  public void setUuid(string uuid) {
    libooklasuitePINVOKE.SuiteConfig_setUuid(swigCPtr, uuid);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

}

}
