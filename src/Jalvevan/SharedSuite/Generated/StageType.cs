/*
 * Names three test stages, valued 0, 1 and 2 by declaration order.
 */
namespace Jalvevan.SharedSuite.Generated {

public enum StageType {
  StageTypeLatency,
  StageTypeDownload,
  StageTypeUpload
}

}
