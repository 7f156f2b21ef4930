// Stand-in for the native speed-test suite that the SWIG wrappers in src/Jalvevan/SharedSuite/Generated
// call as "__Internal"; the real library cannot be had. Written from those wrappers and their callers, it
// exports only the CSharp_* entry points that runs call, and measures for real against the test servers:
// TCP, line based ("PING\n" -> "PONG\n", "DOWNLOAD n\n" -> n bytes, "UPLOAD n\n" + n bytes -> "OK n\n"),
// and UDP echo on the same port for packet loss.
#include <algorithm>
#include <atomic>
#include <cerrno>
#include <chrono>
#include <climits>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <deque>
#include <memory>
#include <mutex>
#include <string>
#include <thread>
#include <vector>
#include <netdb.h>
#include <poll.h>
#include <sys/socket.h>
#include <unistd.h>

namespace {

using namespace std::chrono;

// Every object a wrapper holds is reference counted: a wrapper's delete drops one reference, a
// smart-pointer upcast adds one, and the suite keeps what it shares, so it outlives the wrappers.
struct Obj {
	std::atomic<int> refs{1};
	Obj() {}
	Obj(const Obj&) {}
	Obj& operator=(const Obj&) { return *this; }
	virtual ~Obj() {}
};
template <class T> T* ref(T* o) { if (o) o->refs++; return o; }
void unref(Obj* o) { if (o && --o->refs == 0) delete o; }

enum { Latency, Download, Upload };                     // StageType
enum { Progress, Complete, Failed, InvalidTs };         // director callbacks, in connect order

struct SystemClock : Obj {
	long long micros(int type) const {                  // ThroughputMonotonicClock 0, ThroughputSystemClock 1
		return type == 1 ? duration_cast<microseconds>(system_clock::now().time_since_epoch()).count()
			: duration_cast<microseconds>(steady_clock::now().time_since_epoch()).count();
	}
};

struct SuiteClock : Obj {
	int type;
	SystemClock* inner;
	SuiteClock(int t, SystemClock* c) : type(t), inner(ref(c)) {}
	~SuiteClock() { unref(inner); }
};

struct StageConfig : Obj {
	int stage = Latency, resultType = 0;                // LatencyResultType: 0 minimum, 1 average
	unsigned char networkTimeout = 10, numThreads = 1;
	unsigned short testDuration = 15;
	long long testSize = 0, packetSize = 0, packetLossDelay = 0;   // packetLossDelay in microseconds
	unsigned numPings = 10;
};

struct ServerConfig : Obj {
	std::string url, host;
	unsigned short port = 0;
};

struct SuiteConfig : Obj {
	ServerConfig server;
	std::vector<StageConfig> stages;
	bool packetLoss = false;
	StageConfig loss;
};

struct Reading {
	long long m_bandwidth = 0, m_bytes = 0, m_latency = 0, m_elapsed = 0, m_numSentPackets = 0,
		m_numReceivedPackets = 0, m_jitter = 0, m_numConnections = 0;
	double m_percentage = 0;
	int m_stageType = 0;
};

struct Error { int code; std::string description; };
struct Notice { long long prevTs, newTs; int clockType; std::string monotonicType; };

typedef void (*Callback)(void* suite, void* arg);
struct Listener : Obj { Callback cb[4] = {}; };

// Held around every callback; cancelStage, setProgressListener and a listener's delete take it, so
// once they return no callback is running or can start through what they changed. Recursive, as a
// callback may cancel or start suites itself.
std::recursive_mutex gate;

struct Run {                                            // one started stage
	std::atomic<bool> cancelled{false}, done{false};
	bool stopped() const { return cancelled || done; }
};

struct Suite : Obj {
	SuiteConfig cfg;
	SuiteClock* clock;
	Listener* listener = nullptr;
	std::mutex m;
	std::shared_ptr<Run> run;
	int next = 0;
	std::atomic<int> cur{0};
	std::deque<Reading> finals;                         // complete's reading lives as long as the suite
	Suite(const SuiteConfig& c, SuiteClock* k) : cfg(c), clock(ref(k)), finals(c.stages.size()) {}
	~Suite() { unref(clock); unref(listener); }
	int clockType() const { return clock ? clock->type : 0; }
	long long now() const { return clock && clock->inner ? clock->inner->micros(clock->type) : SystemClock().micros(clockType()); }
	void emit(Run& r, int kind, void* arg) {
		std::lock_guard<std::recursive_mutex> g(gate);
		if (!r.cancelled && listener && listener->cb[kind]) listener->cb[kind](this, arg);
	}
};

struct Fail { int code; std::string text; };            // ends the stage with error()
struct Stopped {};                                      // cancelled or finished: ends quietly
struct BadClock { Notice notice; };                     // ends the stage with invalidTimestamp()

enum { ResolveError = 1, ConnectError, TimeoutError, ProtocolError, IoError };

steady_clock::time_point after(int secs) { return steady_clock::now() + seconds(secs > 0 ? secs : 10); }

void await(Run& r, int fd, short ev, steady_clock::time_point deadline, const char* what) {
	for (;;) {
		if (r.stopped()) throw Stopped{};
		long long left = duration_cast<milliseconds>(deadline - steady_clock::now()).count();
		if (left <= 0) throw Fail{TimeoutError, std::string(what) + " timed out"};
		pollfd p{fd, ev, 0};
		if (poll(&p, 1, (int)std::min(left, 100LL)) > 0) return;
	}
}

struct Sockets {
	std::vector<int> fds;
	~Sockets() { for (int fd : fds) close(fd); }
};

int dial(Run& r, const ServerConfig& s, int type, int timeout) {
	addrinfo hints{}, *res = nullptr;
	hints.ai_family = AF_UNSPEC;
	hints.ai_socktype = type;
	if (getaddrinfo(s.host.c_str(), std::to_string(s.port).c_str(), &hints, &res) != 0 || !res)
		throw Fail{ResolveError, "cannot resolve host " + s.host};
	std::unique_ptr<addrinfo, void (*)(addrinfo*)> guard(res, freeaddrinfo);
	std::string why = "no address";
	for (addrinfo* a = res; a; a = a->ai_next) {
		int fd = socket(a->ai_family, a->ai_socktype | SOCK_NONBLOCK | SOCK_CLOEXEC, 0);
		if (fd < 0) continue;
		if (connect(fd, a->ai_addr, a->ai_addrlen) == 0 || errno == EINPROGRESS) {
			try { await(r, fd, POLLOUT, after(timeout), "connect"); } catch (...) { close(fd); throw; }
			int err = 0;
			socklen_t len = sizeof err;
			getsockopt(fd, SOL_SOCKET, SO_ERROR, &err, &len);
			if (!err) return fd;
			errno = err;
		}
		why = strerror(errno);
		close(fd);
	}
	throw Fail{ConnectError, "cannot connect to " + s.host + ":" + std::to_string(s.port) + ": " + why};
}

void sendAll(Run& r, int fd, const char* p, size_t n, int timeout, std::atomic<long long>* count = nullptr) {
	while (n) {
		ssize_t k = send(fd, p, n, MSG_NOSIGNAL);
		if (k > 0) {
			p += k;
			n -= k;
			if (count) *count += k;
		} else if (errno == EAGAIN || errno == EINTR) {
			await(r, fd, POLLOUT, after(timeout), "send");
		} else {
			throw Fail{IoError, std::string("send failed: ") + strerror(errno)};
		}
	}
}

size_t recvSome(Run& r, int fd, char* p, size_t n, int timeout, int flags = 0) {
	for (;;) {
		ssize_t k = recv(fd, p, n, flags);
		if (k > 0) return k;
		if (k == 0) throw Fail{IoError, "connection closed by the server"};
		if (errno != EAGAIN && errno != EINTR) throw Fail{IoError, std::string("receive failed: ") + strerror(errno)};
		await(r, fd, POLLIN, after(timeout), "receive");
	}
}

std::string recvLine(Run& r, int fd, int timeout) {
	std::string line;
	char buf[256];
	for (;;) {                                          // peek for the newline, then take no more than the line
		size_t k = recvSome(r, fd, buf, sizeof buf, timeout, MSG_PEEK);
		char* nl = (char*)memchr(buf, '\n', k);
		size_t take = nl ? nl - buf + 1 : k;
		recvSome(r, fd, buf, take, timeout);
		line.append(buf, nl ? take - 1 : take);
		if (nl) break;
		if (line.size() > 1024) throw Fail{ProtocolError, "reply line too long"};
	}
	if (!line.empty() && line.back() == '\r') line.pop_back();
	return line;
}

// UDP probes to the test server's echo: sent, echoed back and lost packets.
void packetLoss(Suite& s, Run& r, const StageConfig& pl, int timeout, Reading& rd) {
	Sockets u;
	u.fds.push_back(dial(r, s.cfg.server, SOCK_DGRAM, timeout));
	unsigned n = pl.numPings, sent = 0, received = 0;
	std::vector<bool> echoed(n);
	auto drain = [&](steady_clock::time_point until) {
		for (;;) {
			if (r.stopped()) throw Stopped{};
			long long left = std::max(0LL, (long long)duration_cast<milliseconds>(until - steady_clock::now()).count());
			pollfd p{u.fds[0], POLLIN, 0};
			char b[64] = {};
			unsigned i;
			if (poll(&p, 1, (int)std::min(left, 100LL)) > 0) {
				if (recv(u.fds[0], b, sizeof b - 1, 0) > 0 && sscanf(b, "LOSS %u", &i) == 1 && i < n && !echoed[i]) {
					echoed[i] = true;
					received++;
				}
			} else if (left == 0) {
				return;
			}
			if (received == n) return;
		}
	};
	while (sent < n) {
		std::string m = "LOSS " + std::to_string(sent++) + "\n";
		send(u.fds[0], m.data(), m.size(), MSG_NOSIGNAL);    // a datagram that cannot go counts as lost
		drain(steady_clock::now() + microseconds(std::max(0LL, pl.packetLossDelay)));
	}
	drain(steady_clock::now() + seconds(1));            // late echoes
	rd.m_numSentPackets = n;
	rd.m_numReceivedPackets = received;
	rd.m_percentage = n ? 100.0 * (n - received) / n : 0;
}

void latency(Suite& s, Run& r, const StageConfig& c, Reading& rd) {
	Sockets k;
	k.fds.push_back(dial(r, s.cfg.server, SOCK_STREAM, c.networkTimeout));
	std::vector<long long> rtt;
	for (unsigned i = 0; i < std::max(1u, c.numPings); i++) {
		long long t0 = s.now();
		sendAll(r, k.fds[0], "PING\n", 5, c.networkTimeout);
		std::string reply = recvLine(r, k.fds[0], c.networkTimeout);
		if (reply != "PONG") throw Fail{ProtocolError, "unexpected reply to PING: " + reply};
		rtt.push_back(std::max(0LL, s.now() - t0));
		long long sum = 0, jitter = 0;
		for (size_t j = 0; j < rtt.size(); j++) {
			sum += rtt[j];
			if (j) jitter += llabs(rtt[j] - rtt[j - 1]);
		}
		rd.m_latency = c.resultType == 1 ? sum / (long long)rtt.size() : *std::min_element(rtt.begin(), rtt.end());
		rd.m_jitter = rtt.size() > 1 ? jitter / (long long)(rtt.size() - 1) : 0;
		s.emit(r, Progress, &rd);
	}
	if (s.cfg.packetLoss) packetLoss(s, r, s.cfg.loss, c.networkTimeout, rd);
}

// Download or upload over numThreads connections until testDuration seconds have passed or each
// connection has moved testSize bytes; progress from this thread about every 100 ms.
void throughput(Suite& s, Run& r, const StageConfig& c, Reading& rd, bool up) {
	int n = std::max(1, (int)c.numThreads);
	Sockets ss;
	for (int i = 0; i < n; i++) ss.fds.push_back(dial(r, s.cfg.server, SOCK_STREAM, c.networkTimeout));
	std::atomic<long long> bytes{0};
	std::atomic<int> active{n};
	std::mutex fm;
	std::unique_ptr<Fail> failure;
	long long limit = c.testSize > 0 ? c.testSize : LLONG_MAX;
	std::vector<std::thread> workers;
	for (int fd : ss.fds) workers.emplace_back([&, fd] {
		try {
			std::vector<char> buf(1 << 20, 'x');        // 1 MiB per command
			for (long long left = limit; left > 0 && !r.stopped(); ) {
				long long chunk = std::min(left, (long long)buf.size());
				std::string cmd = (up ? "UPLOAD " : "DOWNLOAD ") + std::to_string(chunk) + "\n";
				sendAll(r, fd, cmd.data(), cmd.size(), c.networkTimeout);
				if (up) {
					sendAll(r, fd, buf.data(), chunk, c.networkTimeout, &bytes);
					std::string ok = recvLine(r, fd, c.networkTimeout);
					if (ok != "OK " + std::to_string(chunk)) throw Fail{ProtocolError, "unexpected reply to UPLOAD: " + ok};
				} else {
					for (long long got = 0; got < chunk; ) {
						size_t k = recvSome(r, fd, buf.data(), chunk - got, c.networkTimeout);
						got += k;
						bytes += k;
					}
				}
				left -= chunk;
			}
		} catch (Fail& f) {
			std::lock_guard<std::mutex> g(fm);
			if (!failure) failure.reset(new Fail(f));
			r.done = true;
		} catch (...) {
		}
		active--;
	});
	long long t0 = s.now(), prev = t0, elapsed = 0, moved = 0, limitUs = c.testDuration * 1000000LL;
	std::unique_ptr<BadClock> bad;
	for (;;) {
		std::this_thread::sleep_for(milliseconds(100));
		long long t = s.now();
		if (t < prev) {
			bad.reset(new BadClock{{prev, t, s.clockType(), "steady_clock"}});
			break;
		}
		prev = t;
		elapsed = t - t0;
		moved = bytes;
		if (r.stopped() || !active || (limitUs && elapsed >= limitUs)) break;
		rd.m_bytes = moved;
		rd.m_elapsed = elapsed;
		rd.m_bandwidth = elapsed ? (long long)(moved * 1e6 / elapsed) : 0;
		rd.m_numConnections = n;
		s.emit(r, Progress, &rd);
	}
	r.done = true;
	for (auto& w : workers) w.join();
	if (r.cancelled) throw Stopped{};
	if (failure) throw *failure;
	if (bad) throw *bad;
	rd.m_bytes = moved;
	rd.m_elapsed = elapsed;
	rd.m_bandwidth = elapsed ? (long long)(moved * 1e6 / elapsed) : 0;
	rd.m_numConnections = n;
}

void runStage(Suite* s, std::shared_ptr<Run> r, int idx) {
	const StageConfig& c = s->cfg.stages[idx];
	Reading rd;
	rd.m_stageType = c.stage;
	try {
		if (c.stage == Latency) latency(*s, *r, c, rd);
		else throughput(*s, *r, c, rd, c.stage == Upload);
		s->finals[idx] = rd;
		s->emit(*r, Complete, &s->finals[idx]);
	} catch (Fail& f) {
		Error e{f.code, f.text};
		s->emit(*r, Failed, &e);
	} catch (BadClock& b) {
		s->emit(*r, InvalidTs, &b.notice);
	} catch (Stopped&) {
	}
}

char* dup(const std::string& s) { return strdup(s.c_str()); }  // the marshaller frees returned strings

StageConfig* stage(int type, unsigned char timeout, unsigned numPings) {
	StageConfig* c = new StageConfig;
	c->stage = type;
	c->networkTimeout = timeout;
	c->numPings = numPings;
	return c;
}

} // namespace

#define API extern "C" __attribute__((visibility("default")))
#define DELETE(T) API void CSharp_delete_##T(Obj* p) { unref(p); }
#define SMART_UPCAST(T) API Obj* CSharp_##T##_SWIGSmartPtrUpcast(Obj* p) { return ref(p); }
#define GET(T, F, R) API R CSharp_##T##_##F##_get(T* p) { return p->F; }

DELETE(SuiteConfig)
DELETE(ServerConfig)
DELETE(StageConfig)
DELETE(LatencyStageConfig)
DELETE(PacketLossStageConfig)
DELETE(ISystemClock)
DELETE(SystemClockBase)
DELETE(SystemClock)
DELETE(SuiteClock)
DELETE(ISocketFactory)
DELETE(SocketFactory)
DELETE(IThreadFactory)
DELETE(ThreadFactory)
SMART_UPCAST(PacketLossStageConfig)
SMART_UPCAST(SystemClock)
SMART_UPCAST(SystemClockBase)
SMART_UPCAST(SocketFactory)
SMART_UPCAST(ThreadFactory)
GET(Reading, m_bandwidth, long long)
GET(Reading, m_percentage, double)
GET(Reading, m_bytes, long long)
GET(Reading, m_latency, long long)
GET(Reading, m_elapsed, long long)
GET(Reading, m_numSentPackets, long long)
GET(Reading, m_numReceivedPackets, long long)
GET(Reading, m_stageType, int)
GET(Reading, m_jitter, long long)
GET(Reading, m_numConnections, long long)

API SuiteConfig* CSharp_new_SuiteConfig() { return new SuiteConfig; }
API void CSharp_SuiteConfig_setServerConfig(SuiteConfig* c, ServerConfig* s) { if (s) c->server = *s; }
API void CSharp_SuiteConfig_addStageConfig(SuiteConfig* c, StageConfig* s) { if (s) c->stages.push_back(*s); }
API void CSharp_SuiteConfig_setPacketLossConfig(SuiteConfig* c, StageConfig* s) {
	c->packetLoss = s != nullptr;
	if (s) c->loss = *s;
}
API ServerConfig* CSharp_SuiteConfig_getServerConfig(SuiteConfig* c) { return &c->server; }
API std::vector<StageConfig>* CSharp_SuiteConfig_getStageConfigs(SuiteConfig* c) { return &c->stages; }
API unsigned CSharp_VectorStageConfig_size(std::vector<StageConfig>* v) { return v->size(); }
API StageConfig* CSharp_VectorStageConfig_getitem(std::vector<StageConfig>* v, int i) { return &v->at(i); }

API ServerConfig* CSharp_new_ServerConfig__SWIG_1(const char* url, const char* host, unsigned short port) {
	ServerConfig* s = new ServerConfig;
	s->url = url ? url : "";
	s->host = host ? host : "";
	s->port = port;
	return s;
}
API char* CSharp_ServerConfig_m_host_get(ServerConfig* s) { return dup(s->host); }

API StageConfig* CSharp_new_StageConfig__SWIG_4(int type, unsigned char timeout, unsigned short duration, long long size, long long packetSize, unsigned char threads) {
	StageConfig* c = stage(type, timeout, 10);
	c->testDuration = duration;
	c->testSize = size;
	c->packetSize = packetSize;
	c->numThreads = threads;
	return c;
}
API int CSharp_StageConfig_m_stage_get(StageConfig* c) { return c->stage; }
API StageConfig* CSharp_new_LatencyStageConfig__SWIG_0(int resultType, unsigned numPings, unsigned char timeout) {
	StageConfig* c = stage(Latency, timeout, numPings);
	c->resultType = resultType;
	return c;
}
API Obj* CSharp_LatencyStageConfig_SWIGUpcast(Obj* p) { return p; }
API StageConfig* CSharp_new_PacketLossStageConfig__SWIG_0(unsigned numPings, long long delay) {
	StageConfig* c = stage(Latency, 10, numPings);
	c->packetLossDelay = delay;
	return c;
}

API SystemClock* CSharp_new_SystemClock() { return new SystemClock; }
API long long CSharp_ISystemClock_kOneSecondInMicros_get() { return 1000000; }
API long long CSharp_ISystemClock_kOneMillisecondInMicros_get() { return 1000; }
API SuiteClock* CSharp_new_SuiteClock(int type, SystemClock* inner) { return new SuiteClock(type, inner); }
API Obj* CSharp_new_SocketFactory() { return new Obj; }
API Obj* CSharp_new_ThreadFactory() { return new Obj; }

API Listener* CSharp_new_IProgressListener() { return new Listener; }
API void CSharp_IProgressListener_director_connect(Listener* l, Callback progress, Callback complete, Callback error, Callback invalidTimestamp) {
	std::lock_guard<std::recursive_mutex> g(gate);
	l->cb[Progress] = progress;
	l->cb[Complete] = complete;
	l->cb[Failed] = error;
	l->cb[InvalidTs] = invalidTimestamp;
}
API void CSharp_delete_IProgressListener(Listener* l) {
	{
		std::lock_guard<std::recursive_mutex> g(gate);      // the C# delegates go with the wrapper
		std::fill(l->cb, l->cb + 4, nullptr);
	}
	unref(l);
}

API Suite* CSharp_Suite_create(SuiteConfig* c, Obj* /*socketFactory*/, SuiteClock* clock, Obj* /*threadFactory*/) {
	return c ? new Suite(*c, clock) : nullptr;
}
API void CSharp_Suite_setProgressListener(Suite* s, Listener* l) {
	std::lock_guard<std::recursive_mutex> g(gate);
	unref(s->listener);
	s->listener = ref(l);
}
API void CSharp_Suite_startNextStage(Suite* s) {
	std::lock_guard<std::mutex> g(s->m);
	if (s->next >= (int)s->cfg.stages.size()) return;
	int idx = s->next++;
	s->cur = idx;
	auto r = s->run = std::make_shared<Run>();
	ref(s);
	std::thread([s, r, idx] { runStage(s, r, idx); unref(s); }).detach();
}
API int CSharp_Suite_getCurrentStage(Suite* s) { return s->cur; }
API SuiteConfig* CSharp_Suite_getSuiteConfig(Suite* s) { return &s->cfg; }
API void CSharp_Suite_cancelStage(Suite* s) {
	std::lock_guard<std::recursive_mutex> g(gate);          // waits for a callback in progress
	std::lock_guard<std::mutex> l(s->m);
	if (s->run) s->run->cancelled = true;
}
// May come from the finalizer, even while this suite's stage thread is in a callback: the stage is
// stopped without waiting, and its thread keeps the suite alive until it ends.
API void CSharp_delete_Suite(Suite* s) {
	{
		std::lock_guard<std::mutex> l(s->m);
		if (s->run) s->run->cancelled = true;
	}
	unref(s);
}

API int CSharp_Error_m_code_get(Error* e) { return e->code; }
API char* CSharp_Error_m_description_get(Error* e) { return dup(e->description); }
API int CSharp_InvalidTimestampNotice_m_clockType_get(Notice* n) { return n->clockType; }
