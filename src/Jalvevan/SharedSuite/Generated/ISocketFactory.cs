/*
 * Forwards socket and name-resolver creation to a native factory. Each method passes its arguments
 * through and wraps the returned pointer in a new wrapper with true as the ownership flag. It then
 * rethrows any exception the native call left pending, so a failure ends in an exception and no
 * wrapper is returned. The two createSocket overloads take either resolved addresses or a
 * descriptor, and createUdpSocket and createNameResolver complete the set.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class ISocketFactory : IDisposable {
  private HandleRef swigCPtr;
  private bool swigCMemOwnBase;

  internal ISocketFactory(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwnBase = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(ISocketFactory obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ISocketFactory() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnBase) {
          swigCMemOwnBase = false;
          libooklasuitePINVOKE.delete_ISocketFactory(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// ips is passed as its native pointer, and a null wrapper becomes a zero pointer through
  /// getCPtr. networkTimeout is a byte, so it can only hold 0 to 255, and port is a ushort, so it
  /// can hold 0 to 65535.
  /// </summary>
  public virtual SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t createSocket(SWIGTYPE_p_boost__shared_ptrT_Ralretix__ResolvedAddresses_const_t ips, ushort port, byte networkTimeout, int sendBufferSize, int recvBufferSize) {
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t(libooklasuitePINVOKE.ISocketFactory_createSocket__SWIG_0(swigCPtr, SWIGTYPE_p_boost__shared_ptrT_Ralretix__ResolvedAddresses_const_t.getCPtr(ips), port, networkTimeout, sendBufferSize, recvBufferSize), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes the descriptor fd instead of addresses. Which overload runs is fixed at compile time by
  /// the argument list.
  /// </summary>
  public virtual SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t createSocket(int fd) {
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t(libooklasuitePINVOKE.ISocketFactory_createSocket__SWIG_1(swigCPtr, fd), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes only addresses and port; no timeout or buffer sizes reach the native call.
  /// </summary>
  public virtual SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t createUdpSocket(SWIGTYPE_p_boost__shared_ptrT_Ralretix__ResolvedAddresses_const_t ips, ushort port) {
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t(libooklasuitePINVOKE.ISocketFactory_createUdpSocket(swigCPtr, SWIGTYPE_p_boost__shared_ptrT_Ralretix__ResolvedAddresses_const_t.getCPtr(ips), port), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Needs no arguments, because the resolver comes wholly from the native factory.
  /// </summary>
  public virtual SWIGTYPE_p_boost__shared_ptrT_Ralretix__INameResolver_t createNameResolver() {
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__INameResolver_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__INameResolver_t(libooklasuitePINVOKE.ISocketFactory_createNameResolver(swigCPtr), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
