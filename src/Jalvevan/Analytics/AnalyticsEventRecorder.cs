/*
 * Turns messages from the app and the test engine into named analytics events, each with a
 * string-keyed attribute map, and sends them to AnalyticsFactory.Tracker. The constructor
 * subscribes to MessageKit messages. When the engine init message arrives, addHandlers stores that
 * runner's server and attaches start, error and end handlers to the runner. Those handlers build
 * their attributes from the stored server and the global client configuration, so they rely on the
 * init message having come first. Upload, share and delete events are built directly from their
 * message payloads.
 */
using Prime31.MessageKit;
using Jalvevan.SharedSuite;
using Jalvevan.SharedSuite.Generated;
using static Jalvevan.SharedSuite.ProgressListener;
using Jalvevan.Store;
using Jalvevan.Store.DataModel;
using Jalvevan.Util;
using System;
using System.Collections.Generic;

namespace Jalvevan.Analytics
{
	public class AnalyticsEventRecorder
	{
		/// <summary>
		/// Stays null until addHandlers runs on engine init; every test-phase event reads it
		/// through createAttributes.
		/// </summary>
		private Jalvevan.Server.Config.Generated.settingsServersServer server;

		public AnalyticsEventRecorder(ResultPersistenceManager persistence)
		{
			MessageKit<TestRunner>.addObserver(EngineEvent.ENGINE_INIT, addHandlers);
			// Share and delete both carry a JalvevanResult and are told apart only by message id
			// 20 or 25.
			MessageKit<JalvevanResult>.addObserver(ShareEvent.SHARE_RESULT, onShare);
			MessageKit<JalvevanResult>.addObserver(DeleteEvent.DELETE_RESULT, onDelete);
			// A failed upload reports only the failure text, under the single key "message".
			MessageKit<string>.addObserver(TestEvent.UPLOAD_FAILED, onUploadFailed);
			MessageKit<JSONResult>.addObserver(TestEvent.UPLOAD_SUCCESS, onUploadSuccess);
		}

		private void onUploadFailed(string message)
		{
			Dictionary<string, string> values = new Dictionary<string, string>
			{
				{
					"message",
					message
				}
			};
			AnalyticsFactory.Tracker.addEvent("failUploadTest", values);
		}

		private void onUploadSuccess(JSONResult result)
		{
			// Absent values stay empty strings, so all three keys are always sent; a null result
			// yields three empty values.
			string download = string.Empty;
			string upload = string.Empty;
			string latency = string.Empty;
			if (result != null)
			{
				{
					// A nullable with a value formats its number here, e.g. 42.5 becomes "42.5".
					download = ((!result.Download.HasValue) ? string.Empty : result.Download.ToString());
				}
				if (result.Upload.HasValue)
				{
					upload = result.Upload.ToString();
				}
				if (result.Latency != null)
				{
					latency = result.Latency;
				}
			}
			Dictionary<string, string> values = new Dictionary<string, string>
			{
				{
					"resultDownload",
					download
				},
				{
					"resultUpload",
					upload
				},
				{
					"resultPing",
					latency
				}
			};
			AnalyticsFactory.Tracker.addEvent("uploadTest", values);
		}

		/// <summary>
		/// Sends the same four keys as onShare; only the event name differs.
		/// </summary>
		private void onDelete(JalvevanResult result)
		{
			Dictionary<string, string> values = new Dictionary<string, string>
			{
				{
					"resultId",
					result.Id.ToString()
				},
				{
					"resultDownload",
					result.Download.ToString()
				},
				{
					"resultUpload",
					result.Upload.ToString()
				},
				{
					"resultPing",
					result.Latency.ToString()
				}
			};
			AnalyticsFactory.Tracker.addEvent("tapDeleteDetailedResult", values);
		}

		private void onShare(JalvevanResult result)
		{
			Dictionary<string, string> values = new Dictionary<string, string>
			{
				{
					"resultId",
					result.Id.ToString()
				},
				{
					"resultDownload",
					result.Download.ToString()
				},
				{
					"resultUpload",
					result.Upload.ToString()
				},
				{
					"resultPing",
					result.Latency.ToString()
				}
			};
			AnalyticsFactory.Tracker.addEvent("tapTestShare", values);
		}

		private void addHandlers(TestRunner runner)
		{
			// Cached so later start, error and end callbacks, which receive no server, can still
			// report it.
			server = runner.Server;
			runner.addStartHandler(new TestEventStartHandler(startedHandler));
			runner.addErrorHandler(new TestEventErrorHandler(erroredHandler));
			runner.addEndHandler(new TestEventEndHandler(endHandler));
		}

		private void startedHandler(ProgressListener.TestEvent evt, Suite suite)
		{
			// Only the Latency phase start counts as the test beginning, so later phase
			// starts send nothing.
			if (evt == ProgressListener.TestEvent.Latency)
			{
				Dictionary<string, string> values = createAttributes(server);
				AnalyticsFactory.Tracker.addEvent("beginTest", values);
			}
		}

		private void endHandler(ProgressListener.TestEvent evt, Suite suite, Reading reading)
		{
			// Only the end of the Upload phase counts as the test completing, so the ends of
			// earlier phases send nothing.
			if (evt == ProgressListener.TestEvent.Upload)
			{
				Dictionary<string, string> values = createAttributes(server);
				AnalyticsFactory.Tracker.addEvent("completeTest", values);
			}
		}

		private void erroredHandler(ProgressListener.TestEvent evt, Suite suite, JalvevanEngineException ex)
		{
			// Unlike start and end, an error in any phase is recorded, with the exception's code
			// and message added to the server attributes.
			Dictionary<string, string> values = createAttributes(server);
			values.Add("errorCode", ex.Code.ToString());
			values.Add("message", ex.Message);
			AnalyticsFactory.Tracker.addEvent("failTest", values);
		}

		private Dictionary<string, string> createAttributes(Jalvevan.Server.Config.Generated.settingsServersServer server)
		{
			// ISP fields come from the global configuration at the moment the event fires, not
			// from the runner.
			Jalvevan.Server.Config.Generated.settingsClient serverConfigClient = GlobalTestConfiguration.Instance.GetServerConfigClient();
			// The key names do not match the fields they hold: serverLocation takes server.name
			// and serverName takes server.sponsor.
			return new Dictionary<string, string>
			{
				{
					"ispName",
					serverConfigClient.isp
				},
				{
					"ispId",
					serverConfigClient.ispId
				},
				{
					"serverId",
					server.id
				},
				{
					"serverLocation",
					server.name
				},
				{
					"serverName",
					server.sponsor
				}
			};
		}
	}
}
