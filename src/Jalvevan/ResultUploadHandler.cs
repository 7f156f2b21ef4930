/*
 * Serialises test results into JSON text, hashes and encodes that text, and queues it for an HTTP
 * POST driven by Unity's frame loop. The ResultDataCollector built in Start hands each finished
 * result to encodeAndUpload, while UploadFromLocalStore sends a batch loaded from the persistence
 * manager. The string-taking upload only enqueues an UploadContext under a lock. Update then
 * starts one coroutine per frame to post it with WWW and pass the response text to updateDB. A
 * non-empty response removes the sent results and pulls the next batch; an empty one raises each
 * result's failure count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31.MessageKit;
using Jalvevan.Store.DataModel;
using Jalvevan.ResultHash;
using System.Text;

namespace Jalvevan {
	/// <summary>
	/// Nothing is collected or sent until Unity calls Start and Update, so this component must sit
	/// on an active GameObject.
	/// </summary>
	public class ResultUploadHandler : MonoBehaviour, TestLifeCycle {

		// Perform upload in batches
		public static int MAX_UPLOAD_RESULTS = 10;

		// Discard a result once it has failed more than 3 times
		public static int MAX_TRY_COUNT = 3;
		
		/// <summary>
		/// Stays null until Start runs, so AppSuspended and IsTestInProgress throw
		/// NullReferenceException if called earlier.
		/// </summary>
		private ResultDataCollector resultCollector;
		/// <summary>
		/// Holds everything one request needs, plus the results it carries, so the response can be
		/// applied back to exactly those results in updateDB.
		/// </summary>
		private class UploadContext {

			public UploadContext (Dictionary<string, string> headers, byte[] payload, string url, List<JSONResult> models) {
				Headers = headers;
				Payload = payload;
				Url = url;
				Models = models;
			}

			public Dictionary<string, string> Headers { get; set; }
			public byte[] Payload { get; set; }
			public string Url {get; set;}
			public List<JSONResult> Models { get; set; }
		}

		private static string CACHE_HEADER = "X-Cache-Id";
		private static string TRANSFER_ENCODING_HEADER = "X-Transfer-Encoding";
		private static string CONTENT_TYPE = "application/octet-stream; charset=utf-8";
		private JSONObject unityData;

		/// <summary>
		/// Written by the string-taking upload and drained by Update; every access goes through
		/// uploadQueueLock.
		/// </summary>
		private Queue<UploadContext> uploadQueue = new Queue<UploadContext>();
		private object uploadQueueLock = new object();

		public ResultUploadHandler () {
		}

		/// <summary>
		/// Returns without sending when no persistence manager is set. Otherwise it loads up to max
		/// stored results and sends them as one JSON array, hashed as a single payload. When the
		/// store returns nothing, the builder stays empty and no request is made, which ends the
		/// chain that updateDB starts.
		/// </summary>
		public void UploadFromLocalStore (int max) {
			
			if(GlobalTestConfiguration.Instance.GetJSONResultPersistenceManager() == null){
				return;
			}

			List<JSONResult> toBeSent = new List<JSONResult>();
			var appVersion = null as string;
			var deviceId = null as string;

			var sb = new StringBuilder();
			var results = GlobalTestConfiguration.Instance.GetJSONResultPersistenceManager().LoadResults (max);
			foreach(JSONResult current in results) {

				// Only the first result's app version and device id are kept, and they salt the
				// hash for the whole batch.
				if (appVersion == null) {
					appVersion = current.AppVersion;
					deviceId = current.DeviceId;
				}

				sb.AppendFormat ("{0},", buildJSON (current));
				toBeSent.Add (current);
			}

			if (sb.Length > 0) {

				// For two results the builder holds "{a},{b},", and this becomes "[{a},{b}]" once
				// the last comma is dropped and the bracket is appended.
				sb.Insert(0, "[");
				string payload = sb.ToString ();
				payload = payload.Substring (0, payload.Length - 1);
				payload += "]";

				encodeAndUpload (payload, appVersion, deviceId, toBeSent);
			}
		}

		/// <summary>
		/// The path taken by the collector's callback. The payload is one bare JSON object, not an
		/// array, but it still carries a one-item list so updateDB can update that result.
		/// </summary>
		private void encodeAndUpload (JSONResult model) {
			string payload = buildJSON (model);
			List<JSONResult> toBeSent = new List<JSONResult> (1);
			toBeSent.Add (model);
			encodeAndUpload (payload, model.AppVersion, model.DeviceId, toBeSent);
		}
		
		/// <summary>
		/// Success is judged only by whether the response text is non-empty. The HTTP status is not
		/// inspected. It runs in the coroutine after the request finishes.
		/// </summary>
		private void updateDB (string response, List<JSONResult> models) {
			
			if (!String.IsNullOrEmpty (response)) {
				foreach (JSONResult current in models) {
					removeFromStore (current);
					MessageKit<JSONResult>.post(Message.UPLOAD_RESULT, current);
				}

				// Each successful upload loads the next batch, so uploads keep chaining until the
				// store returns no results. Failed results wait there for a later successful upload.
				UploadFromLocalStore (MAX_UPLOAD_RESULTS);
			} else {
				// Any null or empty response text counts as a failure for every result in the
				// request.
				foreach (JSONResult current in models) {
					updateStoreErrorCount (current);
				}
			}
		}

		/// <summary>
		/// The hash is computed over the exact JSON text that gets encoded. That same hash is the
		/// key given to encode and the value of the X-Cache-Id header, so both must come from this
		/// one string.
		/// </summary>
		private void encodeAndUpload (string jsonString, string appVersion, string deviceId, List<JSONResult> models) {

			Salter salter = new Salter (appVersion, deviceId);
			Digester digester = new Digester (salter);
			string hash = digester.Hash (jsonString);

			Obfuscator obf = new Obfuscator ();
			string encoded = obf.encode (hash, Encoding.UTF8.GetBytes (jsonString));
			upload (encoded, hash, models);
		}

		/// <summary>
		/// Does no network I/O. The endpoint is read now, at enqueue time, so a config change
		/// affects only requests queued after it.
		/// </summary>
		private void upload (string obfPayload, string seed, List<JSONResult> models) {

			var headers = new Dictionary<string, string> (3);
			headers.Add (CACHE_HEADER, seed);
			// This header declares the body base64. The body sent is the UTF-8 bytes of the string
			// returned by encode.
			headers.Add (TRANSFER_ENCODING_HEADER, "base64");
			headers.Add ("Content-Type", CONTENT_TYPE);
			string url = GlobalTestConfiguration.Instance.GetResultUploadConfig ().endpoint;
            
			byte[] payloadUTF8 = Encoding.UTF8.GetBytes (obfPayload);
			
			lock (uploadQueueLock) {
				uploadQueue.Enqueue (new UploadContext (headers, payloadUTF8, url, models));
			}
		}

		private void removeFromStore (JSONResult model) {
			GlobalTestConfiguration.Instance.GetJSONResultPersistenceManager().RemoveResult(model);
		}

		/// <summary>
		/// With MAX_TRY_COUNT at 3, failures 1 to 3 save the raised count back to the store. The
		/// fourth failure makes the count 4, which is greater than 3, so the result is removed,
		/// giving each result at most four attempts.
		/// </summary>
		private void updateStoreErrorCount (JSONResult model) {
			model.NumFailures += 1;
			if (model.NumFailures > MAX_TRY_COUNT) {
				removeFromStore (model);

				// A null Exceptions still posts a message, as an empty string. Otherwise at most
				// 256 characters are posted.
				string truncatedExceptions = model.Exceptions == null ? string.Empty : 
						model.Exceptions.ToLength (256);
				MessageKit<string>.post(Message.RESULT_EXCEPTION, truncatedExceptions);
				
			} else {
				GlobalTestConfiguration.Instance.GetJSONResultPersistenceManager().UpdateResult(model);
			}
		}

		/// <summary>
		/// Builds the JSON by hand. Each value goes in through its ToString output without quotes
		/// or escaping, so every field except guid must already hold valid JSON text. Null fields
		/// are left out. A non-empty Exceptions value is written as an error block under the first
		/// stage that is missing, following latency, download, upload.
		/// </summary>
		private string buildJSON (JSONResult model) {

			StringBuilder builder = new StringBuilder ();
			builder.Append ("{");
			// Guid always writes a field ending in a comma, so the trim before the closing brace
			// always removes a comma and never the opening brace.
			builder.AppendFormat ("\"guid\": \"{0}\",", model.Guid);			
			addNonNullValue (builder, "app", model.App);
			addNonNullValue (builder, "config", model.Config);
			addNonNullValue (builder, "device", model.Device);
			addNonNullValue (builder, "user", model.User);
			addNonNullValue (builder, "start", model.Start);
			addNonNullValue (builder, "end", model.End);
			addNonNullValue (builder, "packetLoss", model.PacketLoss);

            // Exception for latency
			if (model.Latency == null && !String.IsNullOrEmpty (model.Exceptions)) {
				builder.Append (createError ("latency", model.Exceptions));
			} else if (model.Latency != null) {
				addNonNullValue (builder, "latency", model.Latency);
			}

            // Exception for download
			if (model.Latency != null && !model.Download.HasValue && !String.IsNullOrEmpty (model.Exceptions)) {
				builder.Append (createError ("download", model.Exceptions));
			} else if (model.Download.HasValue) {
				addNonNullValue (builder, "download", model.Download);
			}

            // Exception for upload
			if (model.Download.HasValue && !model.Upload.HasValue && !String.IsNullOrEmpty (model.Exceptions)) {
				builder.Append (createError ("upload", model.Exceptions));
			} else if (model.Upload.HasValue) {
				addNonNullValue (builder, "upload", model.Upload);
			}
            
			
			// When all three stages are present, Exceptions is written as a top-level "error"
			// field instead of under a stage.
			if (model.Latency != null && model.Download.HasValue && model.Upload.HasValue && !String.IsNullOrEmpty (model.Exceptions)) {
				builder.AppendFormat ("\"error\": {0},", model.Exceptions);
			}

			string json = builder.ToString ();

			// Remove trailing comma for valid JSON
			json = json.Substring (0, json.Length - 1);
			json += "}";
			return json;
		}

		/// <summary>
		/// The doubled braces are escapes for string.Format, so they come out as single braces. The
		/// exceptions text is inserted unquoted and must itself be valid JSON.
		/// </summary>
		private string createError (string block, string exceptions) {
			return string.Format ("\"{0}\": {{ \"error\": {{ \"exception\": {1} }} }},", block, exceptions);
		}

		/// <summary>
		/// A null key or value writes nothing. Since value is object, Nullable values with no value
		/// arrive as null and are skipped too.
		/// </summary>
		private void addNonNullValue (StringBuilder builder, string key, object value) {
			if (key == null || value == null) return;
			builder.AppendFormat ("\"{0}\": {1},", key, value);
		}

		public void AppSuspended () {
			resultCollector.AppSuspended ();
		}
		
		public bool IsTestInProgress () {
			return resultCollector.IsDataCollectionInProgress ();
		}
		
		#region Collecting some Unity data irl
		
		/// <summary>
		/// Architecture is guessed from the lower-cased operating system string. The checks run in
		/// order 64bit, 32bit, arm, so a string holding both "64bit" and "arm" reports x64, and one
		/// holding none reports "unknown".
		/// </summary>
		private Jalvevan.Result.ResultDevice newDevice () {
			Jalvevan.Result.ResultDevice device = new Jalvevan.Result.ResultDevice ();
			device.systemFamily = SystemInfo.operatingSystemFamily.ToString ();
			device.version = SystemInfo.operatingSystem;

			string architecture = "unknown";
			string os = SystemInfo.operatingSystem.ToLower ();
			if (os.Contains ("64bit")) {
				architecture = "x64";

			} else if (os.Contains ("32bit")) {
				architecture = "x86";

			} else if (os.Contains ("arm")) {
				architecture = "ARM";
			}

			device.architecture = architecture;
			device.manufacturer = SystemInfo.deviceName;
			device.model = SystemInfo.deviceModel;
			device.id = SystemInfo.deviceUniqueIdentifier;
			return device;
		}
		
		/// <summary>
		/// Passing encodeAndUpload as the callback makes every result the collector finishes go
		/// through this handler's queue. The user id defaults to null when PlayerPrefs has no
		/// "userId" key.
		/// </summary>
		private void Start () {
			var unityInfo = tryGetUnityInfo ();
			
			Jalvevan.Result.ResultDevice device = newDevice ();
			resultCollector = new ResultDataCollector (encodeAndUpload, PlayerPrefs.GetString ("userId", null), Application.productName, device, unityInfo.GetField("applicationInfo"), unityInfo.GetField("systemInfo"));
		}
		
		/// <summary>
		/// At most one request starts per frame, so a queue of three contexts takes three frames to
		/// drain. The lock is held only for the dequeue and the coroutine start.
		/// </summary>
		private void Update () {

			lock (uploadQueueLock) {
				if (uploadQueue.Count > 0) {
					UploadContext context = uploadQueue.Dequeue ();
					StartCoroutine (upload (context));
				}

			}
		}
		
		/// <summary>
		/// Yielding the WWW suspends the coroutine until the request completes. updateDB then runs
		/// on the main thread, and on success it queues the next batch for a later Update.
		/// </summary>
		private IEnumerator upload (UploadContext context) {

			var req = new WWW (context.Url, context.Payload, context.Headers);
			yield return req;
			updateDB (req.text, context.Models);
		}
		
		/// <summary>
		/// Reads Unity's SystemInfo and Application properties into two nested objects. If any read
		/// throws, the exception is logged and an empty object is returned.
		/// </summary>
		public JSONObject tryGetUnityInfo () {
			JSONObject retVal = new JSONObject (JSONObject.Type.OBJECT);
			
			try {
				JSONObject systemInfo = new JSONObject (JSONObject.Type.OBJECT);
				JSONObject appInfo = new JSONObject (JSONObject.Type.OBJECT);
				
				systemInfo.AddField ("batteryLevel", SystemInfo.batteryLevel);
				systemInfo.AddField ("batteryStatus", SystemInfo.batteryStatus.ToString ());
				systemInfo.AddField ("deviceModel", SystemInfo.deviceModel);
				systemInfo.AddField ("deviceName", SystemInfo.deviceName);
				systemInfo.AddField ("deviceType", SystemInfo.deviceType.ToString ());
				systemInfo.AddField ("deviceUniqueIdentifier", SystemInfo.deviceUniqueIdentifier);
				systemInfo.AddField ("graphicsDeviceID", SystemInfo.graphicsDeviceID);
				systemInfo.AddField ("graphicsDeviceName", SystemInfo.graphicsDeviceName);
				systemInfo.AddField ("graphicsDeviceType", SystemInfo.graphicsDeviceType.ToString ());
				systemInfo.AddField ("graphicsDeviceVendor", SystemInfo.graphicsDeviceVendor);
				systemInfo.AddField ("graphicsDeviceVendorID", SystemInfo.graphicsDeviceVendorID);
				systemInfo.AddField ("graphicsDeviceVersion", SystemInfo.graphicsDeviceVersion);
				systemInfo.AddField ("graphicsMemorySize", SystemInfo.graphicsMemorySize);
				systemInfo.AddField ("graphicsMultiThreaded", SystemInfo.graphicsMultiThreaded);
				systemInfo.AddField ("graphicsShaderLevel", SystemInfo.graphicsShaderLevel);
				systemInfo.AddField ("graphicsUVStartsAtTop", SystemInfo.graphicsUVStartsAtTop);
				systemInfo.AddField ("maxCubemapSize", SystemInfo.maxCubemapSize);
				systemInfo.AddField ("maxTextureSize", SystemInfo.maxTextureSize);
				systemInfo.AddField ("operatingSystem", SystemInfo.operatingSystem);
				systemInfo.AddField ("operatingSystemFamily", SystemInfo.operatingSystemFamily.ToString ());
				systemInfo.AddField ("processorCount", SystemInfo.processorCount);
				systemInfo.AddField ("processorFrequency", SystemInfo.processorFrequency);
				systemInfo.AddField ("processorType", SystemInfo.processorType);
				systemInfo.AddField ("supportedRenderTargetCount", SystemInfo.supportedRenderTargetCount);
				systemInfo.AddField ("supports2DArrayTextures", SystemInfo.supports2DArrayTextures);
				systemInfo.AddField ("supports3DRenderTextures", SystemInfo.supports3DRenderTextures);
				systemInfo.AddField ("supports3DTextures", SystemInfo.supports3DTextures);
				systemInfo.AddField ("supportsAccelerometer", SystemInfo.supportsAccelerometer);
				systemInfo.AddField ("supportsAudio", SystemInfo.supportsAudio);
				systemInfo.AddField ("supportsComputeShaders", SystemInfo.supportsComputeShaders);
				systemInfo.AddField ("supportsCubemapArrayTextures", SystemInfo.supportsCubemapArrayTextures);
				systemInfo.AddField ("supportsGyroscope", SystemInfo.supportsGyroscope);
				systemInfo.AddField ("supportsImageEffects", SystemInfo.supportsImageEffects);
				systemInfo.AddField ("supportsInstancing", SystemInfo.supportsInstancing);
				systemInfo.AddField ("supportsLocationService", SystemInfo.supportsLocationService);
				systemInfo.AddField ("supportsMotionVectors", SystemInfo.supportsMotionVectors);
				systemInfo.AddField ("supportsRawShadowDepthSampling", SystemInfo.supportsRawShadowDepthSampling);
				systemInfo.AddField ("supportsRenderToCubemap", SystemInfo.supportsRenderToCubemap);
				systemInfo.AddField ("supportsShadows", SystemInfo.supportsShadows);
				systemInfo.AddField ("supportsSparseTextures", SystemInfo.supportsSparseTextures);
				systemInfo.AddField ("supportsVibration", SystemInfo.supportsVibration);
				systemInfo.AddField ("systemMemorySize", SystemInfo.systemMemorySize);
				systemInfo.AddField ("usesReversedZBuffer", SystemInfo.usesReversedZBuffer);
				
				appInfo.AddField ("absoluteURL", Application.absoluteURL);
				appInfo.AddField ("backgroundLoadingPriority", Application.backgroundLoadingPriority.ToString ());
				appInfo.AddField ("buildGUID", Application.buildGUID);
				appInfo.AddField ("cloudProjectId", Application.cloudProjectId);
				appInfo.AddField ("companyName", Application.companyName);
				appInfo.AddField ("dataPath", Application.dataPath);
				appInfo.AddField ("genuine", Application.genuine);
				appInfo.AddField ("genuineCheckAvailable", Application.genuineCheckAvailable);
				appInfo.AddField ("identifier", Application.identifier);
				appInfo.AddField ("installerName", Application.installerName);
				appInfo.AddField ("installMode", Application.installMode.ToString ());
				appInfo.AddField ("internetReachability", Application.internetReachability.ToString ());
				appInfo.AddField ("isConsolePlatform", Application.isConsolePlatform);
				appInfo.AddField ("isEditor", Application.isEditor);
				appInfo.AddField ("isFocused", Application.isFocused);
				appInfo.AddField ("isMobilePlatform", Application.isMobilePlatform);
				appInfo.AddField ("isPlaying", Application.isPlaying);
				appInfo.AddField ("isWebPlayer", Application.isWebPlayer);
				appInfo.AddField ("persistentDataPath", Application.persistentDataPath);
				appInfo.AddField ("platform", Application.platform.ToString ());
				appInfo.AddField ("productName", Application.productName);
				appInfo.AddField ("runInBackground", Application.runInBackground);
				appInfo.AddField ("sandboxType", Application.sandboxType.ToString ());
				appInfo.AddField ("srcValue", Application.srcValue);
				appInfo.AddField ("streamedBytes", Application.streamedBytes);
				appInfo.AddField ("streamingAssetsPath", Application.streamingAssetsPath);
				appInfo.AddField ("systemLanguage", Application.systemLanguage.ToString ());
				appInfo.AddField ("targetFrameRate", Application.targetFrameRate);
				appInfo.AddField ("temporaryCachePath", Application.temporaryCachePath);
				appInfo.AddField ("unityVersion", Application.unityVersion);
				appInfo.AddField ("version", Application.version);
				
				// Both sections are attached only after every read succeeded, so a partial section
				// is never returned.
				retVal.AddField ("systemInfo", systemInfo);
				retVal.AddField ("applicationInfo", appInfo);
				
			} catch (Exception e) {
				Debug.Log (e);
			}
			
			return retVal;
		}
		#endregion
	}
}
