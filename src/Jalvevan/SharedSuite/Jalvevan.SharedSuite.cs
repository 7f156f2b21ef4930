using Jalvevan.Server.Config.Generated;
using Jalvevan.SharedSuite.Generated;
using Jalvevan.Store.DataModel;
using Jalvevan.Util;
using System;
using Prime31.MessageKit;
using UnityEngine;

namespace Jalvevan.SharedSuite
{
    /// <summary>
    /// Progress listener for dispatching update for Unity UI
    /// </summary>
    public class ProgressListener : IProgressListener
    {
        /// <summary>
        /// Test event handler
        /// </summary>
        /// <param name="evt">Event that indicates the current test stage being run</param>
        /// <param name="suite">Instance of suite object</param>
        public delegate void TestEventStartHandler(TestEvent evt, Suite suite);
        /// <summary>
        /// Test event handler when progress is made within a test
        /// </summary>
        /// <param name="evt">Event that indicates the current test stage being run</param>
        /// <param name="suite">Instance of suite object</param>
        /// <param name="reading">Reading object containing the most recent measurement</param>
        public delegate void TestEventProgressHandler(TestEvent evt, Suite suite, Reading reading);
        /// <summary>
        /// Test event handler when a test is completed
        /// </summary>
        /// <param name="evt">Event that indicated the test stage being run</param>
        /// <param name="suite">Instance of suite object</param>
        /// <param name="reading">Reading object containing the most recent measurement</param>
        public delegate void TestEventEndHandler(TestEvent evt, Suite suite, Reading reading);
        /// <summary>
        /// Test event handle when a error in a test occurs
        /// </summary>
        /// <param name="evt">Event that indicates the test stage being run</param>
        /// <param name="suite">Instance of suite object</param>
        /// <param name="ex">Exception that indicates the error that occured</param>
        public delegate void TestEventErrorHandler(TestEvent evt, Suite suite, JalvevanEngineException ex);

        /// <summary>
        /// Test events for Unity classes
        /// </summary>
        public enum TestEvent
        {
            Latency,
            Download,
            Upload
        }
        
        /// <summary>
        /// Each event starts with an empty handler, so raising it or calling GetInvocationList
        /// needs no null check even with no subscribers.
        /// </summary>
        public event TestEventStartHandler TestEventStarted = (a, b) => { };
        public event TestEventProgressHandler TestEventProgressed = (a, b, c) => { };
        public event TestEventEndHandler TestEventEnded = (a, b, c) => { };
        public event TestEventErrorHandler TestEventErrored = (a, b, c) => { };
        
        private TestEvent currentTestEvent;
        private bool isEventReported;
        private float ping, download, upload;
        
        /// <summary>
        /// Called repeatedly during a stage; the first call after a complete() also raises the
        /// start event, so start fires once per stage.
        /// </summary>
        public override void progress(Suite suite, Reading reading)
        {
            if (!isEventReported)
            {
                // Report start of an event
                var stage = suite.getSuiteConfig().getStageConfigs()[suite.getCurrentStage()].m_stage;
                // The mapped event is also used by complete() and error(), so it must be set
                // before any handler runs.
                switch (stage)
                {
                    case StageType.StageTypeLatency:
                        currentTestEvent = TestEvent.Latency;
                        break;
                    case StageType.StageTypeDownload:
                        currentTestEvent = TestEvent.Download;
                        break;
                    case StageType.StageTypeUpload:
                        currentTestEvent = TestEvent.Upload;
                        break;
                    default:
                        // Unknown stage shouldn't happen
                        try
                        {
                            // An unknown stage leaves currentTestEvent at the previous stage's
                            // value, and the start event still fires with it.
                            TestEventErrored(currentTestEvent, suite, new JalvevanEngineException(-1, "Unknown stage completed"));
                        }
                        catch (Exception e)
                        {
                            Debug.Log(e);
                        }
                        break;
                }

                // Each handler is invoked on its own so that one throwing subscriber cannot stop
                // the others or break the engine callback.
                Delegate[] subscribedHandlers = TestEventStarted.GetInvocationList();
                foreach (Delegate handler in subscribedHandlers)
                {
                    try
                    {
                        (handler as TestEventStartHandler).Invoke(currentTestEvent, suite);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("Listener start method threw exception " + e.Message);
                    }
                }
                // Cleared again only in complete(); an error does not reset it, so the next
                // progress after an error raises no new start event.
                isEventReported = true;
            }
            Delegate[] progressHandlers = TestEventProgressed.GetInvocationList();
            foreach (Delegate handler in progressHandlers)
            {
                try
                {
                    (handler as TestEventProgressHandler).Invoke(currentTestEvent, suite, reading);
                }
                catch (Exception e)
                {
                    Debug.Log("Listener progress method threw exception " + e.Message);
                }
            }

            if (suite.getSuiteConfig().getStageConfigs()[suite.getCurrentStage()].m_stage == StageType.StageTypeLatency)
            {
                // Dividing by 1000 turns the reading's latency into milliseconds; for example,
                // 23500 gives 23.5.
                ping = reading.m_latency / 1000.0f;
            }
            else if (suite.getSuiteConfig().getStageConfigs()[suite.getCurrentStage()].m_stage == StageType.StageTypeDownload)
            {
                // Bandwidth in bytes per second becomes megabits per second; for example,
                // 12,500,000 * 8 / 1,000,000 = 100.
                download = 8 * reading.m_bandwidth / 1000000.0f;
            }
            else if (suite.getSuiteConfig().getStageConfigs()[suite.getCurrentStage()].m_stage == StageType.StageTypeUpload)
            {
                upload = 8 * reading.m_bandwidth / 1000000.0f;
            }
        }
        
        public override void complete(Suite suite, Reading reading)
        {
            Delegate[] subscribedHandlers = TestEventEnded.GetInvocationList();
            foreach (Delegate handler in subscribedHandlers)
            {
                try
                {
                    (handler as TestEventEndHandler).Invoke(currentTestEvent, suite, reading);
                }
                catch (Exception e)
                {
                    Debug.Log("Listener end method threw exception " + e.Message);
                }
            }
            // Clearing the flag lets the next stage's first progress call raise a new start event.
            isEventReported = false;
            // The values logged here are the last progress readings, not the final reading passed
            // to this method.
            Debug.Log(string.Format("Test {0} finished with ping, download and upload as {1} ms, {2} Mbps, {3} Mbps",suite.getSuiteConfig().getServerConfig().m_host,ping,download,upload));
        }
        
        public override void error(Suite suite, Error error)
        {
            Debug.Log(string.Format("Error running shared suite with code {0} and message {1}", error.m_code, error.m_description));
            // Raised directly without per-handler guards, so an exception from a subscriber here
            // reaches the engine's caller.
            TestEventErrored(currentTestEvent, suite, new JalvevanEngineException(error.m_code, error.m_description));
        }

        public override void invalidTimestamp(Suite suite, InvalidTimestampNotice notice)
        {
            TestEventErrored(currentTestEvent, suite, new JalvevanEngineException(-1, notice.m_clockType.ToString()));
        }

        /// <summary>
        /// The events are reset to empty handlers rather than null, so later raises still need no
        /// null check.
        /// </summary>
        public void removeAllListeners()
        {
            TestEventErrored = (a,b,c) => { };
            TestEventStarted = (a,b) => { };
            TestEventEnded = (a,b,c) => { };
            TestEventProgressed = (a,b,c) => { };
        }
    }

    /// <summary>
    /// Generic base test runner class that runs test using the jalvevan-engine
    /// </summary>
    public class TestRunner
    {
        private const long DefaultMaxBytesPerConnection = 9931625365L;

        private Suite suite;
        private ProgressListener listener;
        
        /// <summary>
        /// The identifier of the test being run
        /// </summary>
        public string TestGuid { get; protected set; }

        /// <summary>
        /// The server config to use
        /// </summary>
        public settingsServersServer Server { get; protected set; }

        /// <summary>
        /// Manually set test config for the test
        /// </summary>
        public settingsConfig Config { get; protected set; }

        /// <summary>
        /// The client configuration used in the test (including time offsets)
        /// </summary>
        public settingsClient Client { get; protected set; }

        /// <summary>
        /// The GPS location (needed if the test completes, intentional or not)
        /// </summary>
        public GPSLocation Location { get; protected set; }

        /// <summary>
        /// Initialize the test runner with everything needed to run a test throughout its life span
        /// </summary>
        /// <param name="server">The server to test</param>
        /// <param name="config">Any manual settings used to run the test</param>
        /// <param name="client">Client information for identifying the client running the test</param>
        /// <param name="packetLoss">Packet loss config information</param>
        /// <param name="location">The location the test is run from</param>
        public void Init(settingsServersServer server, settingsConfig config, settingsClient client, settingsPacketLoss packetLoss, GPSLocation location)
        {
            Server = server;
            this.Config = config;
            Client = client;
            this.Location = location;
            // Every Init call gives a fresh identifier and a fresh listener, so handlers added
            // before Init are lost.
            TestGuid = Guid.NewGuid().ToString();
            listener = new ProgressListener();
            // Subscribers get this runner before any suite exists, so GetSuite still returns the
            // previous suite or null at this point.
            MessageKit<TestRunner>.post(EngineEvent.ENGINE_INIT, this);
            var suiteConfig = new SuiteConfig();
            var host = Util.Url.getUrlPort(server.host);
            var serverConfig = new ServerConfig(server.url, host.First(), (ushort)host.Second());
            suiteConfig.setServerConfig(serverConfig);
            int enabled;
            bool isEnable = Int32.TryParse(packetLoss.enabled, out enabled);
            // Packet loss is configured only when the flag parses to exactly 1; the count and
            // delay are then parsed strictly and throw on bad text.
            if (isEnable && enabled == 1)
            {
                uint sampleCount = uint.Parse(packetLoss.sampleCount);
                // The delay in milliseconds is multiplied by 1000 to fill a value named in
                // nanoseconds.
                long timeoutNS = long.Parse(packetLoss.delayMS) * 1000;

                if (sampleCount > 0)
                {
                    var packetLossStageConfig = new PacketLossStageConfig(sampleCount, timeoutNS);
                    suiteConfig.setPacketLossConfig(packetLossStageConfig);
                }
            }
            uint latencySampleCount;
            // If the text does not parse, 5 latency samples are used.
            latencySampleCount = !UInt32.TryParse(config.latencySampleCount, out latencySampleCount) ? 5 : latencySampleCount;
            int latencyAlgo;
            // An unparsable algorithm falls back to 0, and the number is cast to the enum without
            // a range check.
            latencyAlgo = !Int32.TryParse(config.latencyAlgorithm, out latencyAlgo) ? 0 : latencyAlgo;
            LatencyResultType latencyType = (LatencyResultType)latencyAlgo; 
            StageConfig latencyConfig = new LatencyStageConfig(latencyType, latencySampleCount, 10);
            // Stages run in the order they are added: latency, download, then upload.
            suiteConfig.addStageConfig(latencyConfig);
            
            long downloadMaxBytes;
            downloadMaxBytes = !Int64.TryParse(config.downloadMaxBytesPerConnection, out downloadMaxBytes) ? DefaultMaxBytesPerConnection : downloadMaxBytes;
            int downloadDuration;
            downloadDuration = !Int32.TryParse(config.downloadDuration, out downloadDuration) ? 15 : downloadDuration;
            int downloadThreadCount;
            downloadThreadCount = !Int32.TryParse(config.downloadThreadCount, out downloadThreadCount) ? 4 : downloadThreadCount;
            // The same duration fills both a byte and a ushort argument; Convert.ToByte throws for
            // values outside 0 to 255.
            StageConfig downloadConfig = new StageConfig(StageType.StageTypeDownload, Convert.ToByte(downloadDuration), (ushort)downloadDuration,
                                                        downloadMaxBytes, downloadMaxBytes,
                                                        Convert.ToByte(downloadThreadCount));
            suiteConfig.addStageConfig(downloadConfig);
            
            long uploadMaxBytes;
            uploadMaxBytes = !Int64.TryParse(config.uploadMaxBytesPerConnection, out uploadMaxBytes) ? DefaultMaxBytesPerConnection : uploadMaxBytes;
            int uploadDuration;
            uploadDuration = !Int32.TryParse(config.uploadDuration, out uploadDuration) ? 15 : uploadDuration;
            int uploadThreadCount;
            uploadThreadCount = !Int32.TryParse(config.uploadThreadCount, out uploadThreadCount) ? 4 : uploadThreadCount;
            StageConfig uploadConfig = new StageConfig(StageType.StageTypeUpload, Convert.ToByte(uploadDuration), (ushort)uploadDuration,
                                                        uploadMaxBytes, uploadMaxBytes,
                                                        Convert.ToByte(uploadThreadCount));
            suiteConfig.addStageConfig(uploadConfig);

            System.Boolean useMonotonicClock;
            // If the text is not "true" or "false", the monotonic clock is used.
            useMonotonicClock = !Boolean.TryParse(config.useMonotonicClock, out useMonotonicClock) ? true : useMonotonicClock;
            SuiteClock suiteClock = new SuiteClock(
                useMonotonicClock ? ThroughputClockType.ThroughputMonotonicClock : ThroughputClockType.ThroughputSystemClock,
                new SystemClock());
            SocketFactory socketFactory = new SocketFactory();
            ThreadFactory threadFactory = new ThreadFactory();
            suite = Suite.create(suiteConfig, socketFactory, suiteClock, threadFactory);
            // The listener must be attached to the suite before any stage starts, or the first
            // progress events are lost.
            suite.setProgressListener(listener);
        }

        /// <summary>
        /// Add a handler to be called when the test has started
        /// </summary>
        /// <param name="handler">handler to add</param>
        public void addStartHandler(ProgressListener.TestEventStartHandler handler)
        {
            listener.TestEventStarted += handler;
        }

        /// <summary>
        /// Add a handler to be called when the test makes progress within a test
        /// </summary>
        /// <param name="handler">handler to add</param>
        public void addProgressHandler(ProgressListener.TestEventProgressHandler handler)
        {
            listener.TestEventProgressed += handler;
        }

        /// <summary>
        /// Add a handler to be called when a test is completed
        /// </summary>
        /// <param name="handler">handler to add</param>
        public void addEndHandler(ProgressListener.TestEventEndHandler handler)
        {
            listener.TestEventEnded += handler;
        }

        /// <summary>
        /// Add a handler to be called when an error in a test occurs
        /// </summary>
        /// <param name="handler">handler to add</param>
        public void addErrorHandler(ProgressListener.TestEventErrorHandler handler)
        {
            listener.TestEventErrored += handler;
        }

        /// <summary>
        /// Remove a start handler to handle a test start event
        /// </summary>
        /// <param name="handler">handler to remove</param>
        public void removeStartHandler(ProgressListener.TestEventStartHandler handler)
        {
            listener.TestEventStarted -= handler;
        }

        /// <summary>
        /// Remove a progress handler to handle a test progress event
        /// </summary>
        /// <param name="handler">handler to remove</param>
        public void removeProgressHandler(ProgressListener.TestEventProgressHandler handler)
        {
            listener.TestEventProgressed -= handler;
        }

        /// <summary>
        /// Remove an end handler to handle a test end event
        /// </summary>
        /// <param name="handler">handler to remove</param>
        public void removeEndHandler(ProgressListener.TestEventEndHandler handler)
        {
            listener.TestEventEnded -= handler;
        }

        /// <summary>
        /// Remove an error handler that handles a test error event
        /// </summary>
        /// <param name="handler">handler to remove</param>
        public void removeErrorHandler(ProgressListener.TestEventErrorHandler handler)
        {
            listener.TestEventErrored -= handler;
        }

        /// <summary>
        /// Remove all handlers associated with this test runner and detach the listener from the suite.
        /// </summary>
        public void removeAllHandlers()
        {
            // Both checks let this run before Init or more than once.
            if (listener != null)
            {
                listener.removeAllListeners();
            }
            if (suite != null)
            {
                suite.setProgressListener(null);
            }
        }

        /// <summary>
        /// Start the next stage of the test
        /// </summary>
        public void StartNextStage()
        {
            // Throws if Init has not run, because suite is still null.
            suite.startNextStage();
        }
        
        /// <summary>
        /// Cancel the current test
        /// </summary>
        public void CancelStage()
        {
            if (suite != null)
            {
                suite.cancelStage();
                // Detaching right after the cancel means later callbacks from the cancelled stage
                // reach no handler.
                suite.setProgressListener(null);
            }
        }

        public Suite GetSuite()
        {
            return suite;
        }
    }
}
