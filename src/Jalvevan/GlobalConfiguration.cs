/*
 * Sets up the app's global services when its game object loads: first-launch window sizing,
 * version tracking, the local SQLite store, analytics, localization, remote server config and
 * message observers. Awake runs first and registers the persistence managers that OnEnable later
 * hands to the analytics recorder, so that order matters. Config reloads and scene reloads are
 * requested through flags set by MessageKit observers and carried out in Update. Config is also
 * refetched whenever more than four hours pass since the last load.
 */
using Prime31.MessageKit;
using Prime31.ZestKit;
using SQLite;
using Jalvevan.Analytics;
using Jalvevan.Server.Config;
using Jalvevan.Server.Config.Generated;
using Jalvevan.Store;
using Jalvevan.Store.DataModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Assets.Jalvevan.Standalone;

namespace Jalvevan
{
    public class GlobalConfiguration : MonoBehaviour
	{
		public GoogleAnalyticsV4 GoogleAnalytics;
		public Jalvevan.Analytics.AnalyticsTrackerGA GoogleAnalyticsGA;

		/// <summary>
		/// The screen width is divided by this factor when sizing the window on first launch.
		/// </summary>
		private const int SCALE_FACTOR = 5;
		private const int MIN_WIDTH = 350;

		private const int CONFIG_REFRESH_INTERVAL_HOURS = 4;
		/// <summary>
		/// Holds a bare file name until setupDatabase replaces it with the full path.
		/// </summary>
		private string dbPath = "jalvevan.db";

		private SQLiteConnection connection;
		/// <summary>
		/// Both loadConfig and Update reset this timestamp, and the four-hour refresh in Update is
		/// measured from it.
		/// </summary>
		private DateTime configLoadLastTime=DateTime.Now;

		private bool shouldLoadConfig;
		private bool shouldReloadScene;

		/// <summary>
		/// An optional file holding a language code, read only by setupLocalization.
		/// </summary>
		private string filename = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\jalvevan_locale.txt";
		
		void Awake()
		{
			ZestKit.enableBabysitter = true;
			MessageKit.addObserver((int)Constants.NotificationType.RELOAD_CURRENT_SCENE, reloadScene);

			// This check must come before updateVersion, which always writes a version. An empty
			// stored version therefore marks a first launch, or one after the prefs were cleared.
			string version = PlayerPrefs.GetString("version");
			if(string.IsNullOrEmpty(version))
            {
				adjustResolution(SCALE_FACTOR);
            }

			updateVersion();

			setupDatabase();

		}

		/// <summary>
		/// Only sets a flag, so the message is posted from Update on a later frame rather than
		/// inside the observer callback.
		/// </summary>
		void reloadScene()
        {
			shouldReloadScene = true;
        }

		/// <summary>
		/// The width is a fifth of the screen, but never below 350, and the height is 1.45 times
		/// the width, rounded down. For example, 1920/5 gives 384 and a height of 556, while 1280/5
		/// gives 256, which is raised to 350 with a height of 507.
		/// </summary>
		void adjustResolution(int scaleFactor)
        {
			Resolution res = Screen.currentResolution;
			int width = Mathf.Max(res.width / scaleFactor, MIN_WIDTH);

			int height =  Mathf.FloorToInt(width *  1.45f);

			this.StartCoroutine(changeScreenResolution(width, height, false));
		}

		/// <summary>
		/// The fullscreen mode is changed first, and two frame ends pass before the resolution is
		/// applied with whatever mode Screen.fullScreen then reports.
		/// </summary>
		IEnumerator changeScreenResolution(int width, int height, bool fullscreen)
		{

			Screen.fullScreen = fullscreen;
			//wait 2 frames to get size to set to
			yield return new WaitForEndOfFrame();

			yield return new WaitForEndOfFrame();


			Screen.SetResolution(width, height, Screen.fullScreen);

		}
		void OnEnable()
		{

	
			// This must run first because it assigns AnalyticsFactory.Tracker, which the following
			// lines use.
			setupAnalyticsTracking();

			string sessionId = Guid.NewGuid().ToString();

			AnalyticsFactory.Tracker.addAttribute("sessionId",sessionId);
			AnalyticsFactory.Tracker.addAttribute("testResultCount","0");
			AnalyticsFactory.Tracker.addEvent("openApp");

			loadConfig();

			setupLocalization();

			setupLocationNetworkUpdates();

			createUserId();

			gameObject.AddComponent<ResultUploadHandler>();
			gameObject.AddComponent<Assets.Jalvevan.Standalone.ShareEmailHandler>();
			gameObject.AddComponent<Assets.Jalvevan.Standalone.DownloadCSVHandler>();

			// Depends on Awake having already registered the result persistence manager in
			// setupDatabase.
			new Jalvevan.Analytics.AnalyticsEventRecorder(GlobalTestConfiguration.Instance.GetResultPersistenceManager());
		}

		void setupDatabase()
        {
			// This reassigns dbPath, so a second call would nest the path again.
			dbPath =  Path.Combine(Application.persistentDataPath, dbPath);

			// CreateTable makes each table only when it is missing, so existing data is kept
			// across launches.
			connection = new SQLiteConnection(dbPath, true);
			connection.Trace = true;
			connection.CreateTable<JalvevanResult> ();
			connection.CreateTable<FavoriteServer>();
			connection.CreateTable<JSONResult>();

			GlobalTestConfiguration.Instance.SetResultPersistenceManager(new ResultPersistenceManager(connection));
			GlobalTestConfiguration.Instance.SetJSONResultPersistenceManager(new JSONResultPersistenceManager(connection));
			
			FavoriteServerPersistenceManager favoriteServerPersistenceManager = new FavoriteServerPersistenceManager(connection);
			GlobalTestConfiguration.Instance.SetFavoriteServerPersistenceManager(favoriteServerPersistenceManager);

			// Each loaded favorite is passed to SetFavoriteServer in turn.
			foreach (FavoriteServer server in favoriteServerPersistenceManager.LoadResults(1))
			{
				GlobalTestConfiguration.Instance.SetFavoriteServer(server.ToSettingsServer());
			}
		}

		void loadConfig()
        {
			configLoadLastTime = DateTime.Now;

			// Runs the success callback with the fetched settings and then hides any error dialog.
			// On failure it logs the message to analytics and the console and shows the error
			// dialog.
			ServerConfigRetriever configRetrieval = new ServerConfigRetriever((client,config,servers,traceroute,packetloss,resultUpload) => {
				Debug.Log("Loaded server config");

				GlobalTestConfiguration.Instance.SetServerConfig(client,config, servers, traceroute, packetloss, resultUpload);
				Assets.Jalvevan.UI.Animation.NavigationManager.DismissErrorDialog();
			}, (msg) => {
				AnalyticsFactory.Tracker.logMessage(msg);
				Debug.Log(msg);
				Assets.Jalvevan.UI.Animation.NavigationManager.ShowErrorDialog();
			});

			configRetrieval.Retrieve(this);

		}

		void setupLocalization()
        {
			// A saved language file takes priority over the system language, but only when the app
			// version contains "1.0.".
			if (AppVersion.VERSION.Contains("1.0.") && File.Exists(filename))
			{
				string language = File.ReadAllText(filename);
				LocalizationText.SetLanguage(language);
				return;
			}
			switch (Application.systemLanguage)
			{
				case SystemLanguage.German:
					LocalizationText.SetLanguage("de");
					break;
				case SystemLanguage.English:
					LocalizationText.SetLanguage("en");
					break;
				case SystemLanguage.French:
					LocalizationText.SetLanguage("fr");
					break;
				case SystemLanguage.Indonesian:
					LocalizationText.SetLanguage("id");
					break;
				case SystemLanguage.Polish:
					LocalizationText.SetLanguage("pl");
					break;
                case SystemLanguage.Portuguese:
					LocalizationText.SetLanguage("pt");
					break;
                case SystemLanguage.Spanish:
					LocalizationText.SetLanguage("es");
					break;
				case SystemLanguage.Arabic:
					LocalizationText.SetLanguage("ar");
					break;
				case SystemLanguage.Italian:
					LocalizationText.SetLanguage("it");
					break;
				case SystemLanguage.Dutch:
					LocalizationText.SetLanguage("nl");
					break;
				case SystemLanguage.Russian:
					LocalizationText.SetLanguage("ru");
					break;
				case SystemLanguage.Japanese:
					LocalizationText.SetLanguage("ja");
					break;
                case SystemLanguage.Korean:
					LocalizationText.SetLanguage("ko");
					break;
				case SystemLanguage.Swedish:
					LocalizationText.SetLanguage("sv");
					break;
				case SystemLanguage.Thai:
					LocalizationText.SetLanguage("th");
					break;
				// Both ChineseSimplified and generic Chinese map to zh-Hans, and any language not
				// listed falls back to English.
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.Chinese:
					LocalizationText.SetLanguage("zh-Hans");
					break;
				case SystemLanguage.ChineseTraditional:
					LocalizationText.SetLanguage("zh-Hant");
					break;
				default:
					LocalizationText.SetLanguage("en");
					break;
			}


		}
	
		void setupAnalyticsTracking()
		{
			GoogleAnalytics.bundleVersion = AppVersion.VERSION;
			GoogleAnalytics.StartSession();
			GoogleAnalyticsGA.SetAnalytics(GoogleAnalytics);

			AnalyticsFactory.Tracker = GoogleAnalyticsGA;
		}

		void setupLocationNetworkUpdates()
        {

			MessageKit<GPSLocation>.addObserver((int)Constants.NotificationType.UPDATE_LOCATION, (pos) => { GlobalTestConfiguration.Instance.Location = pos; });

			// The observer only raises a flag, so the actual reload happens in Update.
			MessageKit.addObserver((int)Constants.NotificationType.RELOAD_CONFIG, () =>
			{
				shouldLoadConfig = true;
			});
		}

		void Update()
		{
			// Runs on an explicit request, or when more than 4 hours have passed since the last
			// load. Both the timestamp and the flag are reset before loading, and any exception is
			// only logged.
			if (shouldLoadConfig || ((DateTime.Now - configLoadLastTime).TotalHours > CONFIG_REFRESH_INTERVAL_HOURS))
			{
				configLoadLastTime = DateTime.Now;
				shouldLoadConfig=false;
				try
				{
					loadConfig();
				}catch(Exception e)
                {
					Debug.Log(e);
                }
				
			}

			if (shouldReloadScene)
			{
				shouldReloadScene = false;
				MessageKit.post((int)Constants.Message.RELOAD_CURRENT_SCENE);
			}
		}

		void OnDestroy()
		{
			// The closeApp event is recorded after the session has been stopped.
			connection.Close();
			GoogleAnalytics.StopSession();

			AnalyticsFactory.Tracker.addEvent("closeApp");
		}

		/// <summary>
		/// A GUID is generated and stored only when no userId exists yet, so it persists until the
		/// prefs are cleared.
		/// </summary>
		void createUserId()
        {
			String id = PlayerPrefs.GetString("userId");
            if (String.IsNullOrEmpty(id))
            {
				id= Guid.NewGuid().ToString();
				PlayerPrefs.SetString("userId",id);
            }
        }

		void updateVersion()
        {
			string version = PlayerPrefs.GetString("version");
			// GetString returns an empty string for a missing key, so a first launch also takes
			// this branch. Any version change wipes all prefs, including userId, before the
			// current version is stored.
			if (version != null && !version.Equals(AppVersion.VERSION))
			{
				PlayerPrefs.DeleteAll();
			}
			version = AppVersion.VERSION;
			PlayerPrefs.SetString("version", version);

        }
	}
}
