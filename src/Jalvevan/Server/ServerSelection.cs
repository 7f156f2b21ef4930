/*
 * Picks the server the speed test will use and shows it on screen. Once the shared configuration
 * holds both a server list and client info, Update starts a latency measurement over the list. The
 * server that measurement reports, a favorite from the configuration, or one picked by hand is
 * then written into the name, location and ISP labels and handed back through SetCurrentServer.
 * Handlers on the global configuration, the message hub, page transitions and app focus only flip
 * flags, and Update acts on those flags each frame. Stage start and end events keep a running-test
 * flag, and a repeating timer swaps the wifi, ethernet and cellular icons to match the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Jalvevan.Server.Config.Generated;
using Jalvevan.Store.DataModel;
using Jalvevan.SharedSuite;
using Jalvevan.SharedSuite.Generated;
using Prime31.MessageKit;
using TMPro;
using Prime31.ZestKit;
using Jalvevan.Analytics;

namespace Jalvevan.Server
{
    public class ServerSelection : MonoBehaviour
    {
        /// <summary>
        /// Sample count passed as the last Ping argument; Update overwrites it from the config's
        /// selectServerlatencySampleCount and falls back to 5 when that text is not an integer.
        /// </summary>
        public int NUM_SERVERS_TO_PING = 5;
        public float FadeInSeconds = 0.5f;
        public TextMeshPro ServerName;
        public TextMeshPro ServerLocation;
        public TextMeshPro IspName;

        public SpriteRenderer wifi;
        public SpriteRenderer ethernet;
        public SpriteRenderer cellular;


        /// <summary>
        /// Once the app is in background and is in foreground again, we want to autoselect the best server again.
        /// </summary>
        private bool forceAutoSelect = true;

        /// <summary>
        /// Auto refresh only if time lapased since last refresh is greater than AUTO_REFRESH_TIMER_MIN
        /// </summary>
        private int AUTO_REFRESH_TIMER_MIN = 10;
        /// <summary>
        /// Starts at construction time, so a focus regain within the first AUTO_REFRESH_TIMER_MIN
        /// minutes refreshes only if no server is selected yet.
        /// </summary>
        private DateTimeOffset lastRefreshTime = DateTime.Now;
        /// <summary>
        /// Starts true so the first Update after config arrives copies servers, client and sample
        /// count; configChanged sets it again.
        /// </summary>
        private bool newConfigAvailable = true;

        /// <summary>
        /// The current measurement. It is replaced on each forced auto-select, and cancelled with
        /// its listeners removed either before a replacement starts or once a server is shown.
        /// </summary>
        private ServerLatencyMeasurer serverMeasurer;
        /// <summary>
        /// Repeating 30-second action created in Awake and stopped in OnDestroy.
        /// </summary>
        private ActionTask networkIconTask;
        private settingsServersServer selectedServer;
        private settingsServers servers;
        private settingsClient client;
        /// <summary>
        /// False means selectedServer has not yet been pushed to the labels. Both display branches
        /// in Update run only while it is false, and both set it to true.
        /// </summary>
        private bool changedServer = false;
        /// <summary>
        /// Set by a hand-picked server. It keeps the favorite branch in Update from replacing that
        /// choice and is cleared once the choice has been displayed.
        /// </summary>
        private bool manuallySelected = false;
        /// <summary>
        /// True from the Latency stage start until the Upload stage ends or an error arrives;
        /// blocks focus-driven reselection and the clickable hint.
        /// </summary>
        private bool isTestInProgress = false;
        /// <summary>
        /// Latches true once both servers and client info exist; see isConfigRetrieved.
        /// </summary>
        private bool configRetrieved = false;


        #region monobehavior Methods
        private void Awake()
        {
            // A near-zero fade hides the panel at start; Update fades it in when a server is first
            // shown.
            gameObject.FadeOut(0.01f).start();
            // Each subscription here is undone in OnDestroy; adding one without the matching
            // removal leaves the global singleton calling into a destroyed component.
            GlobalTestConfiguration.Instance.SelectedChanged += setManualSelection;
            GlobalTestConfiguration.Instance.FavoriteChanged += setFavoriteSelection;
            GlobalTestConfiguration.Instance.SettingsConfigChanged += configChanged;

            MessageKit<TestRunner>.addObserver(EngineEvent.ENGINE_INIT, addHandlers);
            MessageKit.addObserver(ServerSelectionEvent.AUTO_SELECT, resetAutoSelection);
            Assets.Jalvevan.UI.Animation.NavigationManager.AddTransitionCallback(onTransition);

            // Icons start transparent and inactive, so the activeSelf checks in updateNetworkIcon
            // find no icon shown and the first call simply fades one in.
            wifi.FadeOut(0.000001f);
            ethernet.FadeOut(0.000001f);
            cellular.FadeOut(0.000001f);

            wifi.gameObject.SetActive(false);
            ethernet.gameObject.SetActive(false);
            cellular.gameObject.SetActive(false);

            // Every 30 seconds, once a server is known, the connection type is checked again so
            // the icon follows a switch between networks.
            networkIconTask = ActionTask.every(30f, null, delegate (ActionTask act)
            {
                if (selectedServer != null)
                {
                    updateNetworkIcon();
                }
            });
        }

        /// <summary>
        /// If the icon for the current connection type is already active, nothing happens.
        /// Otherwise the active icon is looked up in the order ethernet, wifi, cellular and faded
        /// out, and the new one is activated and faded in. Example: on wifi with the ethernet icon
        /// showing, ethernet fades out and wifi fades in.
        /// </summary>
        private void updateNetworkIcon()
        {
            NetworkConnectionType.ConnectionType type = Assets.Jalvevan.Util.NetworkUtil.GetConnectionType();
            SpriteRenderer iconToShow = getNetworkSpriteRenderer(type);
            if (iconToShow.gameObject.activeSelf)
            {

                return;
            }
            SpriteRenderer currentIcon = null;
            if (ethernet.gameObject.activeSelf)
            {
                currentIcon = ethernet;
            }
            else if (wifi.gameObject.activeSelf)
            {
                currentIcon = wifi;
            }
            else if (cellular.gameObject.activeSelf)
            {
                currentIcon = cellular;
            }

            // No icon is shown yet, so the new one is just brought in without a crossfade.
            if (currentIcon == null || iconToShow.Equals(currentIcon))
            {
                iconToShow.gameObject.SetActive(true);
                iconToShow.gameObject.FadeIn(FadeInSeconds).start();
                return;
            }

            // Deactivation waits for the fade-out to complete, so the old icon stays visible
            // during the crossfade.
            currentIcon.gameObject.FadeOut(FadeInSeconds)
           .setCompletionHandler(tw =>
            {
                currentIcon.gameObject.SetActive(false);
            })
           .start();
            iconToShow.gameObject.SetActive(true);
            iconToShow.gameObject.FadeIn(FadeInSeconds).start();
        }

        /// <summary>
        /// Any type other than Ethernet or Wifi maps to the cellular icon.
        /// </summary>
        private SpriteRenderer getNetworkSpriteRenderer(NetworkConnectionType.ConnectionType type)
        {
            switch (type)
            {
                case NetworkConnectionType.ConnectionType.Ethernet:
                    return ethernet;
                case NetworkConnectionType.ConnectionType.Wifi:
                    return wifi;               
                default:
                    return cellular;
            }
        }

        /// <summary>
        /// Navigation callback; only arriving at the page named "ServerSelection" resets the
        /// animated items.
        /// </summary>
        private void onTransition(string previousPage, string nextPage, System.Object context)
        {           
            if ("ServerSelection".Equals(nextPage))
            {
                //NOTE: this is our generic solution for all animating items to reset when we go back to this screen. Any new item taht is created in code
                //needs a parallel entry here.
                setFreshState();
            }
        }

        /// <summary>
        /// Puts the screen back to its pre-test look: every TransitionDown under the parent is
        /// hidden and moved up, and the share button, if one is found, is disabled.
        /// </summary>
        private void setFreshState()
        {
            TransitionDown[] animatingItems = gameObject.transform.parent.GetComponentsInChildren<TransitionDown>();
            foreach (var item in animatingItems)
            {
                item.hide();
                item.moveUp();
            }


            GaugeShareButton shareButton = gameObject.transform.parent.GetComponentInChildren<GaugeShareButton>();
            if (shareButton != null)
            {
                shareButton.disable();
            }
        }

        /// <summary>
        /// A new settings config makes Update reload servers, client and sample count, and forces a
        /// fresh auto-selection without consulting the refresh timer.
        /// </summary>
        private void configChanged(settingsConfig config)
        {
            newConfigAvailable = true;
            resetAutoSelection(false);
        }

        /// <summary>
        /// Clears both flags so the next Update redraws. If the configuration returns a favorite,
        /// the favorite branch reads it from there rather than using this argument; otherwise the
        /// else branch shows this server.
        /// </summary>
        private void setFavoriteSelection(settingsServersServer server)
        {
            selectedServer = server;
            manuallySelected = false;
            changedServer = false; //mark this as unchanged when it comes to favorite, we will reset this to true once the favorite server change sets the view
            Debug.Log("favorite selected");
        }

        /// <summary>
        /// A hand pick is shown by the else branch of Update, which also cancels any measurement
        /// still running and removes its listeners before the pick is displayed.
        /// </summary>
        private void setManualSelection(settingsServersServer server)
        {
            selectedServer = server;
            manuallySelected = true;
            changedServer = false;
            Debug.Log("manually selected");
        }

        /// <summary>
        /// Regaining focus triggers a timer-checked auto-refresh, but not while a test is running.
        /// </summary>
        private void OnApplicationFocus(bool focusStatus)
        {
            if (focusStatus)
            {
                if (!isTestInProgress)
                {
                    resetAutoSelection(true);
                }
            }
        }

        /// <summary>
        /// No-argument form registered for AUTO_SELECT; it skips the timer check.
        /// </summary>
        private void resetAutoSelection()
        {
            resetAutoSelection(false);
        }

    
        /// <summary>
        /// Marks the screen for a new auto-selection when the timer check is off, when no server is
        /// selected, or when at least AUTO_REFRESH_TIMER_MIN minutes have passed; Update does the
        /// work through forceAutoSelect. Example with the check on and a server selected: after 4
        /// minutes it only logs, after 12 minutes it resets.
        /// </summary>
        private void resetAutoSelection(bool checkAutoRefreshTimer)
        {
            var diff = DateTimeOffset.Now - lastRefreshTime;
            // Block refresh if changing servers and results are not retrieved. It might take a while to come back.   
            if (diff.TotalMinutes >= AUTO_REFRESH_TIMER_MIN || !checkAutoRefreshTimer || selectedServer == null)
            {
                Debug.Log("auto selected");
                setFreshState();
                lastRefreshTime = DateTime.Now;
                this.changedServer = false;
                manuallySelected = false;
                forceAutoSelect = true;
            }
            else
            {
                Debug.Log("auto refresh not done because of timer  " + diff.TotalMinutes);
            }           
        }      

        /// <summary>
        /// Registered for ENGINE_INIT so the runner's stage events reach this component.
        /// </summary>
        private void addHandlers(TestRunner runner)
        {
            runner.addStartHandler(startedHandler);
            runner.addEndHandler(endedHandler);
            runner.addErrorHandler(errorHandler);
        }

        private void errorHandler(ProgressListener.TestEvent evt, Suite suite, Util.JalvevanEngineException ex)
        {
            isTestInProgress = false;
        }

        private void startedHandler(ProgressListener.TestEvent evt, Suite suite)
        {
            // The first stage's start, Latency, marks a test as running; other start events are ignored.
            if (evt == ProgressListener.TestEvent.Latency)
            {
                isTestInProgress = true;
            }
        }

        /// <summary>
        /// Only the Upload stage's end clears the running flag; other stage ends leave it set.
        /// </summary>
        private void endedHandler(ProgressListener.TestEvent evt, Suite suite, Reading reading)
        {
            if (evt == ProgressListener.TestEvent.Upload)
            {
                isTestInProgress = false;
            }
        }

        /// <summary>
        /// Per-frame driver, and the order of its steps matters. Config is loaded first. A forced
        /// auto-select then clears selectedServer and starts pinging. Only after that do the
        /// display branches run, so a server appears on a later frame, once a ping callback or a
        /// selection handler has set it.
        /// </summary>
        private void Update()
        {
            if (isConfigRetrieved() && newConfigAvailable)
            {
                servers = GlobalTestConfiguration.Instance.GetServers();
                client = GlobalTestConfiguration.Instance.GetServerConfigClient();

                settingsConfig config = GlobalTestConfiguration.Instance.GetServerConfigOptions();
                // TryParse writes 0 when it fails, so the ternary restores 5: "7" yields 7, while
                // "abc" or null yields 5.
                NUM_SERVERS_TO_PING = !Int32.TryParse(config.selectServerlatencySampleCount, out NUM_SERVERS_TO_PING) ? 5 : NUM_SERVERS_TO_PING;

                newConfigAvailable = false;               
             }

            // Everything below needs servers and client, which the display code dereferences.
            if (!isConfigRetrieved())
            {
                return;
            }

            if (forceAutoSelect)
            {
                forceAutoSelect = false;
                // Clearing the selection keeps both display branches idle until the new
                // measurement reports.
                selectedServer = null;
                if (serverMeasurer != null && !serverMeasurer.IsCancelled())
                {
                    serverMeasurer.Cancel();
                    serverMeasurer.RemoveAllListeners();
                }
                this.serverMeasurer = new ServerLatencyMeasurer(servers.server, GlobalTestConfiguration.Instance.GetServerConfigOptions());
                // The success callback records the reported server as auto-selected and logs
                // analytics. The failure callback still adopts the server it receives and logs
                // only a failure event, so the display branch runs either way.
                serverMeasurer.Ping((settingsServersServer server, long latency) =>
                    {
                        selectedServer = server;
                        GlobalTestConfiguration.Instance.SetAutoSelectedServer(selectedServer);
                        AnalyticsFactory.Tracker.addEvent("findServerSuccess", new Dictionary<string, string> { { "serverSelectMethod", "Auto" }, { "ispId", client.ispId }, { "ispName", client.isp }, { "serverId", selectedServer.id }, { "serverName", selectedServer.name }, { "serverLocation", selectedServer.sponsor} });
                }, (settingsServersServer server, System.Exception ex) =>
                {
                    this.selectedServer = server;
                    AnalyticsFactory.Tracker.addEvent("findServerFailure");
                }, NUM_SERVERS_TO_PING);
            }

            // favorites might be updated on the server side while the app is running.
            // lets adjust selected server to that in case no manual selection or just auto selection happened
            if (!changedServer && !manuallySelected && selectedServer != null && GlobalTestConfiguration.Instance.GetFavoriteServer() != null)
            {
                // The configured favorite replaces the measured server whenever the selection was
                // not made by hand and has not yet been shown.
                selectedServer = GlobalTestConfiguration.Instance.GetFavoriteServer();

                gameObject.FadeIn(FadeInSeconds).start();
                setSponsorText(true);
                ServerLocation.text = selectedServer.name;
                IspName.text = client.isp;
                GlobalTestConfiguration.Instance.SetCurrentServer(selectedServer);
                // Once this is set, neither branch runs again until a selection handler or a reset
                // clears changedServer.
                changedServer = true;
                updateNetworkIcon();
            }
            else if (!changedServer && selectedServer != null)
            {
                // A ping result or hand pick is being shown, so a measurement that is still
                // running is stopped and its listeners removed.
                if (serverMeasurer != null && !serverMeasurer.IsCancelled())
                {
                    serverMeasurer.Cancel();
                    serverMeasurer.RemoveAllListeners();

                    // We are done. Do not force automatic selection
                    forceAutoSelect = false;
                }

                Debug.Log("setting server " + selectedServer.name);
                gameObject.FadeIn(FadeInSeconds).start();
                setSponsorText(true);
                ServerLocation.text = selectedServer.name;
                IspName.text = client.isp;
                GlobalTestConfiguration.Instance.SetCurrentServer(selectedServer);
                changedServer = true;
                // Clearing the hand-pick flag after display lets a later favorite change take
                // effect through the first branch.
                manuallySelected = false;
                updateNetworkIcon();
            }
        }

        /// <summary>
        /// Latches: after servers and client have both been seen non-null once, later calls return
        /// true without querying the configuration again.
        /// </summary>
        private bool isConfigRetrieved()
        {
            if (configRetrieved)
            {
                // No need to check again. I am one bay way pattern that doesnt go back
                // NOTE: Avoiding this would cause the condition to be checked each frame
                return configRetrieved;
            }

            if (GlobalTestConfiguration.Instance.GetServers() != null && GlobalTestConfiguration.Instance.GetServerConfigClient() != null)
            {
                // The configs are present, great let's do this only once
                configRetrieved = true;
            }

            return configRetrieved;
        }

        /// <summary>
        /// Undoes every registration made in Awake and stops the icon timer.
        /// </summary>
        private void OnDestroy()
        {
            GlobalTestConfiguration.Instance.SelectedChanged -= setManualSelection;
            GlobalTestConfiguration.Instance.FavoriteChanged -= setFavoriteSelection;
            GlobalTestConfiguration.Instance.SettingsConfigChanged -= configChanged;
            MessageKit<TestRunner>.removeObserver(EngineEvent.ENGINE_INIT, addHandlers);
            MessageKit.removeObserver(ServerSelectionEvent.AUTO_SELECT, resetAutoSelection);
            Assets.Jalvevan.UI.Animation.NavigationManager.RemoveTransitionCallback(onTransition);
            networkIconTask.stop();
        }
        #endregion

        /// <summary>
        /// Shows the sponsor as the server name. CLICKABLE_HINT is appended only when requested,
        /// when it is not already present, when no test is running, and when a change-host link
        /// under the parent exists and is enabled.
        /// </summary>
        private void setSponsorText(bool withChooseHint)
        {
            ServerName.text = selectedServer.sponsor;
            ChangeHostLink changeHostLink = gameObject.transform.parent.GetComponentInChildren<ChangeHostLink>();
            if (withChooseHint && !ServerName.text.Contains(ChangeHostLink.CLICKABLE_HINT) && !isTestInProgress && changeHostLink != null && changeHostLink.isLinkEnabled())
            {
                ServerName.text = ServerName.text + ChangeHostLink.CLICKABLE_HINT;
            }
        }
    }
}
