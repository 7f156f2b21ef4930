/*
 * Contract for objects that react to the app being suspended and report whether a test is running.
 */
namespace Jalvevan {
	public interface TestLifeCycle {
		void AppSuspended ();
		bool IsTestInProgress ();
	}
}
