/*
 * Picks minimum or average latency, valued 0 and 1 by declaration order.
 */
namespace Jalvevan.SharedSuite.Generated {

public enum LatencyResultType {
  LatencyResultTypeMinimum,
  LatencyResultTypeAverage
}

}
