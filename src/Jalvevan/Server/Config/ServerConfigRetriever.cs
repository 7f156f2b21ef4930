/*
 * Fetches the server configuration as XML from a remote endpoint, merges it over a bundled default
 * configuration and hands the six resulting sections to caller-supplied callbacks. Retrieve builds
 * a request URL that carries device and application details as query parameters, then gives it to
 * a WWWRetriable whose success and failure callbacks route back into this class. On success the
 * fetched document and the default resource are both deserialized into the generated settings
 * type. Each fetched section fills its null values from the matching default section before the
 * caller's OnSuccess runs. Failures are passed through unchanged to OnFailure.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using RestSharp.Contrib;
using System.Collections.Specialized;
using Jalvevan.Server.Config.Generated;

namespace Jalvevan.Server.Config {
    public class ServerConfigRetriever {
        private const string DEFAULT_URL = "https://www.config-service.example/api/windows/config.php";

        /// <summary>
        /// Any section may arrive null when neither the fetched document nor the bundled default
        /// contains it.
        /// </summary>
        public delegate void OnSuccess(settingsClient client, settingsConfig config, settingsServers servers, settingsTraceroute traceroute, settingsPacketLoss packetloss, settingsResultUpload resultUpload);
        public delegate void OnFailure(string errorString);

        private OnSuccess success;
        private OnFailure failure;

        public ServerConfigRetriever(OnSuccess success, OnFailure failure) {
            this.success = success;
            this.failure = failure;
        }

        /// <summary>
        /// The MonoBehaviour is passed on to WWWRetriable; results are delivered later through the
        /// callbacks given to the constructor, not returned from here.
        /// </summary>
        public void Retrieve(MonoBehaviour behavior) {
            var url = buildUrl();
            var retriable = new WWWRetriable(url, behavior, onSuccess, onFailure);
            retriable.Start();
        }

        private void onSuccess(string content) {
            // Deserialize throws on content that is not well-formed XML for the settings schema,
            // and that exception is not caught in this method, so OnFailure is not called for it.
            var serializer = new XmlSerializer(typeof(settings));
            var newSettings = serializer.Deserialize(new StringReader(content)) as settings;
            
            // The bundled defaults are reloaded on every successful fetch and act as the base that
            // each fetched section is merged onto.
            settings oldSettings = loadDefaultConfig();
            
            settingsClient newClient = null;
            settingsConfig newConfig = null;
            settingsServers newServers = null;
            settingsTraceroute newTraceroute = null;
            settingsPacketLoss newPacketLoss = null;
            settingsResultUpload newResultUpload = null;
            

            // Sections are matched by exact runtime type, and if a type appears more than once,
            // the last occurrence wins.
            foreach (var item in oldSettings.Items) {
                if(item.GetType().Equals(typeof(settingsClient))) {
                    newClient = item as settingsClient;
                } else if(item.GetType().Equals(typeof(settingsConfig))) {
                    newConfig = item as settingsConfig;
                } else if(item.GetType().Equals(typeof(settingsServers))) {
                    newServers = item as settingsServers;
                } else if(item.GetType().Equals(typeof(settingsTraceroute))) {
                    newTraceroute = item as settingsTraceroute;
                } else if(item.GetType().Equals(typeof(settingsPacketLoss))) {
                    newPacketLoss = item as settingsPacketLoss;
                } else if(item.GetType().Equals(typeof(settingsResultUpload))) {
                    newResultUpload = item as settingsResultUpload;
                }
            }

            // Replaces the settings from the file config with the settings from the fetched config
            foreach (var item in newSettings.Items) {
                // A fetched section keeps its own values and takes the default's only where its
                // properties are null, then replaces the default. A section absent from the
                // fetched document leaves the default in place, and a section absent from the
                // defaults means null is passed as the fallback.
                if(item.GetType().Equals(typeof(settingsClient))) {
                    var fetchedItem = item as settingsClient;
                    fetchedItem.UpdateNullProperties(newClient);
                    newClient = fetchedItem;
                } else if(item.GetType().Equals(typeof(settingsConfig))) {
                    var fetchedItem = item as settingsConfig;
                    fetchedItem.UpdateNullProperties(newConfig);
                    newConfig = fetchedItem;
                } else if(item.GetType().Equals(typeof(settingsServers))) {
                    // Servers are not merged: a fetched server list replaces the default list
                    // entirely.
                    newServers = item as settingsServers;
                } else if(item.GetType().Equals(typeof(settingsTraceroute))) {
                    var fetchedItem = item as settingsTraceroute;
                    fetchedItem.UpdateNullProperties(newTraceroute);
                    newTraceroute = fetchedItem;
                } else if(item.GetType().Equals(typeof(settingsPacketLoss))) {
                    var fetchedItem = item as settingsPacketLoss;
                    fetchedItem.UpdateNullProperties(newPacketLoss);
                    newPacketLoss = fetchedItem;
                } else if(item.GetType().Equals(typeof(settingsResultUpload))) {
                    var fetchedItem = item as settingsResultUpload;
                    fetchedItem.UpdateNullProperties(newResultUpload);
                    newResultUpload = fetchedItem;
                }
            }
            
            success(newClient, newConfig, newServers, newTraceroute, newPacketLoss, newResultUpload);
        }

        private void onFailure(string errorString) {
            failure(errorString);
        }

        private settings loadDefaultConfig() {
            // The asset must exist at this path under a Resources folder; Resources.Load returns
            // null otherwise, and reading file.text then throws.
            var file = (TextAsset)Resources.Load("Config/win_default_server_config");
            var serializer = new XmlSerializer(typeof(settings));
            var oldSettings = serializer.Deserialize(new StringReader(file.text)) as settings;
            return oldSettings;
        }
        

        /// <summary>
        /// Returns the endpoint with device and application details appended as URL-encoded query
        /// parameters, or the bare endpoint if building the query throws.
        /// </summary>
        private string buildUrl() {
            var uriBuilder = new UriBuilder(DEFAULT_URL);
            try {
                // The endpoint has no query string, so this starts as an empty collection that the
                // assignments below fill.
                NameValueCollection queries = HttpUtility.ParseQueryString(uriBuilder.Query);
                // Unity custom client information

                queries["device_model"] = SystemInfo.deviceModel;
                queries["device_name"] = SystemInfo.deviceName;
                queries["device_type"] = SystemInfo.deviceType.ToString();
                queries["device_id"] = SystemInfo.deviceUniqueIdentifier;
                queries["graphics_device_id"] = SystemInfo.graphicsDeviceID.ToString();
                queries["graphics_device_name"] = SystemInfo.graphicsDeviceName;
                queries["graphics_device_type"] = SystemInfo.graphicsDeviceType.ToString();
                queries["graphics_device_vendor"] = SystemInfo.graphicsDeviceVendor;
                queries["graphics_device_vendor_id"] = SystemInfo.graphicsDeviceVendorID.ToString();
                queries["graphics_device_version"] = SystemInfo.graphicsDeviceVersion;
                queries["operating_system"] = SystemInfo.operatingSystem;
                queries["operating_system_family"] = SystemInfo.operatingSystemFamily.ToString();
                queries["processor_count"] = SystemInfo.processorCount.ToString();
                queries["processor_frequency"] = SystemInfo.processorFrequency.ToString();
                queries["processor_type"] = SystemInfo.processorType;
                queries["supports_location_service"] = SystemInfo.supportsLocationService.ToString();
                queries["system_memory_size"] = SystemInfo.systemMemorySize.ToString();
                queries["background_loading_priority"] = Application.backgroundLoadingPriority.ToString();
                queries["build_guid"] = Application.buildGUID;
                queries["cloud_project_id"] = Application.cloudProjectId;
                queries["company_name"] = Application.companyName;
                queries["identifier"] = Application.identifier;
                queries["installer_name"] = Application.installerName;
                queries["install_mode"] = Application.installMode.ToString();
                queries["is_console_platform"] = Application.isConsolePlatform.ToString();
                queries["is_editor"] = Application.isEditor.ToString();
                queries["is_focused"] = Application.isFocused.ToString();
                queries["is_mobile_platform"] = Application.isMobilePlatform.ToString();
                queries["is_playing"] = Application.isPlaying.ToString();
                queries["platform"] = Application.platform.ToString();
                queries["product_name"] = Application.productName;
                queries["runinbackground"] = Application.runInBackground.ToString();
                queries["sandbox_type"] = Application.sandboxType.ToString();
                queries["system_language"] = Application.systemLanguage.ToString();
                queries["target_frame_rate"] = Application.targetFrameRate.ToString();
                queries["unity_version"] = Application.unityVersion;
                queries["editor_set_version"] = Application.version;

                // The query is rebuilt by hand, with each pair followed by an ampersand, e.g.
                // platform=WindowsPlayer&is_editor=False&, so the appended app_version pair closes
                // it without a trailing separator.
                var newQuery = String.Empty;
                foreach (var key in queries.Keys) {
                    newQuery += String.Format("{0}={1}&", HttpUtility.UrlEncode((string)key), HttpUtility.UrlEncode(queries[(string)key]));
                }
                newQuery += String.Format("{0}={1}", "app_version", HttpUtility.UrlEncode(AppVersion.VERSION));

                uriBuilder.Query = newQuery;
            } catch(Exception e) {
                // An exception before the assignment above leaves uriBuilder with its original
                // query, so the request still goes out to the endpoint without parameters.
                Debug.Log(e);
            }
            
            return uriBuilder.Uri.ToString();
        }
    }
}
