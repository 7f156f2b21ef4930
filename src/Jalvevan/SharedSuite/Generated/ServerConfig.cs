/*
 * Managed view of a native record holding a url, host and port plus settings for how an endpoint
 * is resolved and connected. Both public constructors allocate an owned native object, and every
 * property reads or writes straight through to native memory. The string accessors and the
 * three-argument constructor check for a pending native exception and rethrow it, while the
 * numeric, bool and enum accessors do not.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class ServerConfig : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal ServerConfig(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public ServerConfig() : this(libooklasuitePINVOKE.new_ServerConfig__SWIG_0(), true) {
  }

  /// <summary>
  /// If the native side leaves an exception pending, it is thrown after the object has already been
  /// allocated and marked owned, so the finalizer still frees the native record.
  /// </summary>
  public ServerConfig(string url, string host, ushort port) : this(libooklasuitePINVOKE.new_ServerConfig__SWIG_1(url, host, port), true) {
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
  }

  internal static HandleRef getCPtr(ServerConfig obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ServerConfig() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      // Repeated calls find a zero handle and do nothing but suppress finalization.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_ServerConfig(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public string m_url {
    set {
      libooklasuitePINVOKE.ServerConfig_m_url_set(swigCPtr, value);
      if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = libooklasuitePINVOKE.ServerConfig_m_url_get(swigCPtr);
      if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  public string m_host {
    set {
      libooklasuitePINVOKE.ServerConfig_m_host_set(swigCPtr, value);
      if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    } 
    get {
      string ret = libooklasuitePINVOKE.ServerConfig_m_host_get(swigCPtr);
      if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
      return ret;
    } 
  }

  /// <summary>
  /// ushort limits the port to 0 through 65535 before it reaches native code.
  /// </summary>
  public ushort m_port {
    set {
      libooklasuitePINVOKE.ServerConfig_m_port_set(swigCPtr, value);
    } 
    get {
      ushort ret = libooklasuitePINVOKE.ServerConfig_m_port_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Stored natively as an int: Select_FirstAddress is 0 and Select_FirstAddressReachable is 1, and
  /// any other native value is cast through to the enum without a check.
  /// </summary>
  public ServerConfig.EndpointSelectMode m_resolveEndpointMode {
    set {
      libooklasuitePINVOKE.ServerConfig_m_resolveEndpointMode_set(swigCPtr, (int)value);
    } 
    get {
      ServerConfig.EndpointSelectMode ret = (ServerConfig.EndpointSelectMode)libooklasuitePINVOKE.ServerConfig_m_resolveEndpointMode_get(swigCPtr);
      return ret;
    } 
  }

  public bool m_resolveEndpointDisableAAAA {
    set {
      libooklasuitePINVOKE.ServerConfig_m_resolveEndpointDisableAAAA_set(swigCPtr, value);
    } 
    get {
      bool ret = libooklasuitePINVOKE.ServerConfig_m_resolveEndpointDisableAAAA_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Passed as a long with no unit conversion or range check on this side.
  /// </summary>
  public long m_resolveEndpointConnectTimeout {
    set {
      libooklasuitePINVOKE.ServerConfig_m_resolveEndpointConnectTimeout_set(swigCPtr, value);
    } 
    get {
      long ret = libooklasuitePINVOKE.ServerConfig_m_resolveEndpointConnectTimeout_get(swigCPtr);
      return ret;
    } 
  }

  /// <summary>
  /// Byte-typed, so the count is limited to 0 through 255.
  /// </summary>
  public byte m_resolveEndpointMaxConnectCount {
    set {
      libooklasuitePINVOKE.ServerConfig_m_resolveEndpointMaxConnectCount_set(swigCPtr, value);
    } 
    get {
      byte ret = libooklasuitePINVOKE.ServerConfig_m_resolveEndpointMaxConnectCount_get(swigCPtr);
      return ret;
    } 
  }

  public enum EndpointSelectMode {
    Select_FirstAddress,
    Select_FirstAddressReachable
  }
}

}
