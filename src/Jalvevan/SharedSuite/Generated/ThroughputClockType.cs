/*
 * Chooses the monotonic or the system clock for throughput, valued 0 and 1.
 */
namespace Jalvevan.SharedSuite.Generated {

public enum ThroughputClockType {
  ThroughputMonotonicClock,
  ThroughputSystemClock
}

}
