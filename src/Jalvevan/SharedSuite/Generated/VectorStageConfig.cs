/*
 * Gives read-only indexed access to a native list of stage configs. Count casts the native size to
 * int, and the indexer checks bounds before fetching each element as a non-owning StageConfig.
 */
namespace Jalvevan.SharedSuite.Generated {

using System;
using System.Runtime.InteropServices;

public class VectorStageConfig : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal VectorStageConfig(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(VectorStageConfig obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~VectorStageConfig() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libooklasuitePINVOKE.delete_VectorStageConfig(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public StageConfig this[int index]  {
    get {
      return getitem(index);
    }
  }

  public int Count {
    get {
      return (int)size();
    }
  }

  public uint size() {
    uint ret = libooklasuitePINVOKE.VectorStageConfig_size(swigCPtr);
    return ret;
  }

  private StageConfig getitem(int index) {
    // With size 3, an index of 3 or -1 throws here before any native call is made; Count queries
    // the native size again on every call.
    if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index");
    // false marks the returned wrapper as not owning its element.
    StageConfig ret = new StageConfig(libooklasuitePINVOKE.VectorStageConfig_getitem(swigCPtr, index), false);
    return ret;
  }
}

}
