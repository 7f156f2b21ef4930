/*
 * Creates native sockets and name resolvers through a native factory object and hands each result
 * back as an opaque pointer holder. The public constructor allocates an owned factory; the
 * internal one also gives the base class an upcast pointer whose ownership is always set to true.
 * Every create call checks for a pending native exception after returning and rethrows it, and
 * Dispose frees the derived factory before base.Dispose runs.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class SocketFactory : ISocketFactory {
  private HandleRef swigCPtr;
  private bool swigCMemOwnDerived;

  internal SocketFactory(IntPtr cPtr, bool cMemoryOwn) : base(libooklasuitePINVOKE.SocketFactory_SWIGSmartPtrUpcast(cPtr), true) {
    swigCMemOwnDerived = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public SocketFactory() : this(libooklasuitePINVOKE.new_SocketFactory(), true) {
  }

  internal static HandleRef getCPtr(SocketFactory obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~SocketFactory() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwnDerived) {
          swigCMemOwnDerived = false;
          libooklasuitePINVOKE.delete_SocketFactory(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  /// <summary>
  /// A null ips holder reaches native code as a zero pointer via getCPtr; the timeout is a byte, so
  /// it cannot exceed 255, and both buffer sizes are plain ints passed without checks.
  /// </summary>
  public override SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t createSocket(SWIGTYPE_p_boost__shared_ptrT_Ralretix__ResolvedAddresses_const_t ips, ushort port, byte networkTimeout, int sendBufferSize, int recvBufferSize) {
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t(libooklasuitePINVOKE.SocketFactory_createSocket__SWIG_0(swigCPtr, SWIGTYPE_p_boost__shared_ptrT_Ralretix__ResolvedAddresses_const_t.getCPtr(ips), port, networkTimeout, sendBufferSize, recvBufferSize), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Builds the socket around an existing descriptor number instead of resolved addresses and a
  /// port.
  /// </summary>
  public override SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t createSocket(int fd) {
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t(libooklasuitePINVOKE.SocketFactory_createSocket__SWIG_1(swigCPtr, fd), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Takes only the address holder and port; there is no timeout or buffer size for this kind of
  /// socket.
  /// </summary>
  public override SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t createUdpSocket(SWIGTYPE_p_boost__shared_ptrT_Ralretix__ResolvedAddresses_const_t ips, ushort port) {
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__ISocket_t(libooklasuitePINVOKE.SocketFactory_createUdpSocket(swigCPtr, SWIGTYPE_p_boost__shared_ptrT_Ralretix__ResolvedAddresses_const_t.getCPtr(ips), port), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Needs no arguments beyond the factory handle itself.
  /// </summary>
  public override SWIGTYPE_p_boost__shared_ptrT_Ralretix__INameResolver_t createNameResolver() {
    SWIGTYPE_p_boost__shared_ptrT_Ralretix__INameResolver_t ret = new SWIGTYPE_p_boost__shared_ptrT_Ralretix__INameResolver_t(libooklasuitePINVOKE.SocketFactory_createNameResolver(swigCPtr), true);
    if (libooklasuitePINVOKE.SWIGPendingException.Pending) throw libooklasuitePINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
