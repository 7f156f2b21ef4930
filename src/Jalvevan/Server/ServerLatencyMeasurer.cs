/*
 * Finds the lowest-latency server by running a one-stage latency test against each server in turn.
 * Each attempt builds a fresh Suite whose settings come from the shared config. The listener's end
 * or error event starts the attempt on the next server, so attempts run one after another rather
 * than in parallel. The running minimum and the attempt counter are instance state shared across
 * these callbacks, and Cancel sets a flag that turns any later event into a no-op.
 */
using System;

using UnityEngine;
using RestSharp.Contrib;

using Jalvevan.Server.Config.Generated;
using Jalvevan.SharedSuite.Generated;
using Jalvevan.SharedSuite;
using Jalvevan.Util;

namespace Jalvevan.Server {
    internal class ServerLatencyMeasurer {
        private Suite suite;
        private ProgressListener listener;
        /// <summary>
        /// Starts at the maximum so the first reading below it always becomes the current best.
        /// </summary>
        private long lowestLatency = long.MaxValue;
        
        private settingsServersServer[] servers;
        private settingsConfig config;
        private settingsServersServer selectedServer;

        public delegate void OnFinished(settingsServersServer server, long latency);
        public delegate void OnErrored(settingsServersServer server, Exception ex);

        private const int TOTAL_TRIES = 10;
        /// <summary>
        /// Counts both successful and errored attempts; it is never reset, so one instance serves a
        /// single Ping run.
        /// </summary>
        private int testedServersCount;

        /// <summary>
        /// Only ever set to true, so a cancelled instance stays cancelled.
        /// </summary>
        private bool cancelled;

        public ServerLatencyMeasurer (settingsServersServer[] servers, settingsConfig config) {
            this.servers = servers;
            this.config = config;
        }

        /// <summary>
        /// numPings caps how many attempts may end before the best result is reported; servers must
        /// hold at least one entry, since index 0 is read unconditionally.
        /// </summary>
        public void Ping(OnFinished finished, OnErrored errored, int numPings) {
            ping(finished, errored, 0, numPings);
        }

        private void ping(OnFinished finished, OnErrored errored, int currentIdx, int numPings) {

            var current = servers[currentIdx];
            
            var suiteConfig = new SuiteConfig();

            // The host string is split into host and port, which go into the engine's server
            // config.
            var urlPort = Url.getUrlPort(current.host);
            var serverConfig = new ServerConfig(String.Empty, urlPort.First(), (ushort)urlPort.Second());
            suiteConfig.setServerConfig(serverConfig);
            
            // Missing or unparsable config values fall back to 5 samples, algorithm 0 and the
            // monotonic clock.
            uint numPacket;
            if(!UInt32.TryParse(config.latencySampleCount, out numPacket)) {
                numPacket = 5;
            }

            int algo;
            if(!Int32.TryParse(config.latencyAlgorithm, out algo)) {
                algo = 0;
            }
            var pingType = (LatencyResultType)algo;

            StageConfig latencyConfig = new LatencyStageConfig(pingType, numPacket, TOTAL_TRIES);
            suiteConfig.addStageConfig(latencyConfig);
            
            var systemClock = new SystemClock();
            bool useMonotonicClock;
            if (!Boolean.TryParse(config.useMonotonicClock, out useMonotonicClock)) {
                useMonotonicClock = true;
            }

            var suiteClock = new SuiteClock(useMonotonicClock ? ThroughputClockType.ThroughputMonotonicClock : ThroughputClockType.ThroughputSystemClock, systemClock);
            var socketFactory = new SocketFactory();
            var threadFactory = new ThreadFactory();
            // suite and listener are overwritten on each attempt, so Cancel and RemoveAllListeners
            // reach only the most recent one.
            suite = Suite.create(suiteConfig, socketFactory, suiteClock, threadFactory);

            listener = new ProgressListener();
            
            listener.TestEventEnded += (ProgressListener.TestEvent evt, Suite st, Reading reading) => {
                /// check if the operation is cancelled in the meantime. if it was just abort without producing an error
                if (cancelled) {
                    return;
                }
                var latency = reading.m_latency;
                
                if(latency < lowestLatency) {
                    lowestLatency = latency;
                    selectedServer = current;
                }

                testedServersCount++;

                // Example: with three servers and numPings 5, the attempts at indexes 0 and 1
                // continue, and index 2 finishes because it is the last server; the index check
                // stops the run after index 10 at most.
                if (testedServersCount >= numPings || currentIdx >= TOTAL_TRIES || currentIdx + 1 >= servers.Length) {
                    finished(selectedServer, lowestLatency);
                } else {
                    ping(finished, errored, ++currentIdx, numPings);
                }
            };

            listener.TestEventErrored += (ProgressListener.TestEvent evt, Suite st, JalvevanEngineException ex) => {
                /// check if the operation is cancelled in the meantime. if it was just abort without producing an error
                if (cancelled) {
                    return;
                }
                // An error on the last server is reported through errored even when earlier
                // servers succeeded, and finished is then not called.
                if (testedServersCount >= TOTAL_TRIES || currentIdx + 1 >= servers.Length) {
                    errored(current, ex);
                } else {
                    ping(finished, errored, ++currentIdx, numPings);
                    testedServersCount++;
                }
            };
            
            suite.setProgressListener(listener);
            suite.startNextStage();
        }

        public bool IsCancelled() {
            return cancelled;
        }
        
        public void Cancel() {
            cancelled = true;
            if(suite != null) {
                suite.cancelStage();
                suite.setProgressListener(null);
            }
        }
        
        /// <summary>
        /// Detaches events without cancelling the running stage, unlike Cancel.
        /// </summary>
        public void RemoveAllListeners() {
            if(listener != null) {
                listener.removeAllListeners();
            }
            if (suite != null) {
                suite.setProgressListener(null);
            }
        }
    }
}
