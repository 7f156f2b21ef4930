using System;
using UnityEngine;
using Prime31.MessageKit;
using Assets.Jalvevan.Util;
using Jalvevan.Result;
using Jalvevan.SharedSuite;
using Jalvevan.SharedSuite.Generated;
using Jalvevan.Store.DataModel;
using Jalvevan.Util;

namespace Jalvevan {
	/// <summary>
	/// Watches each test runner and copies the figures each stage ends with (a Reading is only valid
	/// inside its callback). When upload ends it saves a JalvevanResult and a JSONResult and hands
	/// the latter to the callback; on an error it does the same with a JSONResult that carries the
	/// error. The suite calls back on its own thread, so the state is only touched under the lock.
	/// </summary>
	public class ResultDataCollector {
		private const int JSON_DEPTH = 2;

		private Action<JSONResult> callback;
		private string deviceId;
		// The app, device and user parts are the same for every test.
		private string app;
		private string deviceJSON;
		private string user;

		private object sync = new object ();
		// The runner of the test being collected, null when there is none.
		private TestRunner runner;
		private DateTime started;
		private NetworkConnectionType.ConnectionType connectionType;
		private string localIp;
		private int stagesDone;
		private long latency, jitter, sentPackets, receivedPackets;
		private double lossPercentage;
		// Indexed by stage: 1 download, 2 upload.
		private long[] bandwidth = new long[3], bytes = new long[3], elapsed = new long[3];

		public ResultDataCollector (Action<JSONResult> callback, string userId, string productName, ResultDevice device, JSONObject applicationInfo, JSONObject systemInfo) {
			this.callback = callback;
			deviceId = device.id;
			var app = new JSONObject (JSONObject.Type.OBJECT);
			app.AddField ("name", productName);
			app.AddField ("version", AppVersion.VERSION);
			app.AddField ("applicationInfo", applicationInfo);
			this.app = app.ToString ();
			var dev = device.AsJSON (JSON_DEPTH);
			dev.AddField ("systemInfo", systemInfo);
			deviceJSON = dev.ToString ();
			var user = new JSONObject (JSONObject.Type.OBJECT);
			user.AddField ("id", userId);
			this.user = user.ToString ();
			MessageKit<TestRunner>.addObserver (EngineEvent.ENGINE_INIT, watch);
		}

		/// <summary>
		/// A test still running is kept as failed.
		/// </summary>
		public void AppSuspended () {
			fail (runner, new JalvevanEngineException (-1, "App suspended"));
		}

		public bool IsDataCollectionInProgress () {
			lock (sync) {
				return runner != null;
			}
		}

		private void watch (TestRunner runner) {
			lock (sync) {
				this.runner = runner;
				started = DateTime.Now;
				connectionType = NetworkUtil.GetConnectionType ();
				localIp = NetworkUtil.GetLocalIp (true) ?? NetworkUtil.GetLocalIp ();
				stagesDone = 0;
				sentPackets = 0;
			}
			runner.addEndHandler ((evt, suite, reading) => ended (runner, evt, reading));
			runner.addErrorHandler ((evt, suite, ex) => fail (runner, ex));
		}

		private void ended (TestRunner runner, ProgressListener.TestEvent evt, Reading reading) {
			JSONResult json;
			lock (sync) {
				if (runner != this.runner) {
					return;
				}
				int stage = (int)evt;
				if (evt == ProgressListener.TestEvent.Latency) {
					latency = reading.m_latency;
					jitter = reading.m_jitter;
					sentPackets = reading.m_numSentPackets;
					receivedPackets = reading.m_numReceivedPackets;
					lossPercentage = reading.m_percentage;
				}
				bandwidth[stage] = reading.m_bandwidth;
				bytes[stage] = reading.m_bytes;
				elapsed[stage] = reading.m_elapsed;
				stagesDone = stage + 1;
				if (evt != ProgressListener.TestEvent.Upload) {
					return;
				}
				GlobalTestConfiguration.Instance.GetResultPersistenceManager ().Save (new JalvevanResult {
					Guid = runner.TestGuid,
					StartedDate = started,
					Latency = latency,
					Download = bandwidth[1],
					Upload = bandwidth[2],
					DownloadMB = bytes[1] / 1000000f,
					UploadMB = bytes[2] / 1000000f,
					JitterMS = jitter / 1000f,
					// 100 reads as "no data" where no packet-loss figure was measured.
					PacketlossPercentage = sentPackets > 0 ? (float)lossPercentage : 100,
					ServerName = runner.Server.name,
					Sponsor = runner.Server.sponsor,
					ClientName = runner.Client == null ? null : runner.Client.isp,
					PublicIp = runner.Client == null ? null : runner.Client.ip,
					connectionType = connectionType,
					Latitude = runner.Location == null ? 0 : runner.Location.latitude,
					Longitude = runner.Location == null ? 0 : runner.Location.longitude,
					PreDeviceIp = localIp
				});
				json = finish (null);
			}
			callback (json);
		}

		/// <summary>
		/// The listener raises errors unguarded on the suite's thread, so nothing may escape here.
		/// </summary>
		private void fail (TestRunner runner, JalvevanEngineException ex) {
			try {
				JSONResult json;
				lock (sync) {
					if (runner == null || runner != this.runner) {
						return;
					}
					json = finish (ex);
				}
				callback (json);
			} catch (Exception e) {
				Debug.Log (e);
			}
		}

		/// <summary>
		/// Builds and saves the JSONResult of the current test and ends its collection. Parts of
		/// stages that did not finish stay null, so the upload writes the error for the failed one.
		/// </summary>
		private JSONResult finish (JalvevanEngineException ex) {
			var runner = this.runner;
			this.runner = null;
			var json = new JSONResult {
				Guid = runner.TestGuid,
				App = app,
				Device = deviceJSON,
				User = user,
				AppVersion = AppVersion.VERSION,
				DeviceId = deviceId
			};
			json.Config = runner.Config.AsJSON (JSON_DEPTH).ToString ();

			var start = new JSONObject (JSONObject.Type.OBJECT);
			start.AddField ("time", started.ToUniversalTime ().ToString ("o"));
			start.AddField ("server", runner.Server.AsJSON (JSON_DEPTH));
			start.AddField ("client", runner.Client.AsJSON (JSON_DEPTH));
			start.AddField ("location", runner.Location.AsJSON (JSON_DEPTH));
			start.AddField ("connectionType", NetworkConnectionType.AsString (connectionType));
			start.AddField ("localIp", localIp);
			json.Start = start.ToString ();

			var end = new JSONObject (JSONObject.Type.OBJECT);
			end.AddField ("time", DateTime.UtcNow.ToString ("o"));
			for (int stage = 1; stage < stagesDone; stage++) {
				var figures = new JSONObject (JSONObject.Type.OBJECT);
				figures.AddField ("bytes", bytes[stage]);
				figures.AddField ("elapsed", elapsed[stage]);
				end.AddField (stage == 1 ? "download" : "upload", figures);
			}
			json.End = end.ToString ();

			if (stagesDone > 0) {
				var lat = new JSONObject (JSONObject.Type.OBJECT);
				lat.AddField ("latency", latency);
				lat.AddField ("jitter", jitter);
				json.Latency = lat.ToString ();
				if (sentPackets > 0) {
					var loss = new JSONObject (JSONObject.Type.OBJECT);
					loss.AddField ("sent", sentPackets);
					loss.AddField ("received", receivedPackets);
					loss.AddField ("percentage", (float)lossPercentage);
					json.PacketLoss = loss.ToString ();
				}
			}
			if (stagesDone > 1) {
				json.Download = bandwidth[1];
			}
			if (stagesDone > 2) {
				json.Upload = bandwidth[2];
			}
			if (ex != null) {
				var error = new JSONObject (JSONObject.Type.OBJECT);
				error.AddField ("code", ex.Code);
				error.AddField ("message", ex.Message);
				json.Exceptions = error.ToString ();
			}
			GlobalTestConfiguration.Instance.GetJSONResultPersistenceManager ().Save (json);
			return json;
		}
	}
}
