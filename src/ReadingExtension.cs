using System.Linq;
using Jalvevan.SharedSuite.Generated;

public static class ReadingExtension
{
	/// <summary>
	/// Change Bandwidth from a B/s measurement to a Mb/s measurement
	/// </summary>
	public static float AsSpeedMbps(this Reading reading){
		// 8 bits per byte, then divide by 10^6 (decimal mega), so 1,250,000 B/s gives 10 Mb/s.
		return (8f * reading.m_bandwidth) / 1000000f;
	} 

	/// <summary>
	/// Change Latency from a uS measurement to a MS measurement
	/// </summary>
	public static float AsLatencyMS(this Reading reading) {
		// 1000 microseconds per millisecond, so 25,000 becomes 25 ms.
		return reading.m_latency / 1000f;
	}

	/// <summary>
	/// Change Jitter from a uS measurement to a MS measurement
	/// </summary>
	public static float AsJitterMS(this Reading reading) {
		return reading.m_jitter / 1000f;
	}
}
