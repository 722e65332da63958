/*
 * hdplclib.c - stand-in for the adapter vendor's native library hdplclib.dll.
 *
 * Built as libhdplclib.so beside hdplcmnt.exe, where Mono finds it for DllImport("hdplclib.dll"):
 *     gcc -shared -fPIC -O2 -o libhdplclib.so stubs/hdplclib/hdplclib.c -lpthread
 * It exports the functions HDPLC_ACCESS/HDPLCAccessAPI.cs declares, with the structure layouts of
 * HDPLC_ACCESS/RW_DATA.cs and common.cs, and carries every command over UDP to the
 * adapter stand-in (stubs/plcadapter). Written from the program's callers only.
 *
 * Only addresses of this machine (127.0.0.0/8) are contacted. Any other RemoteAddr is not
 * contacted: the call fails at once as if no adapter answered (90048; per MAC 90016).
 * There are no serial ports: ChkSerial finds none and the serial calls return 90023.
 *
 * Wire format (little-endian).
 * Request: "HDPQ", ver 1, kind (1 cmd, 2 remote, 3 firmware chunk), flags LE16 (always 0),
 *   seq LE32, dst MAC[6], via MAC[6], vcid LE16, waitMs LE16, access id[4], total LE32,
 *   offset LE32, chunk length LE32, payload (44-byte header).
 * Reply: "HDPR", ver, status (0 OK, 1 chunk ack), reserved LE16, seq LE32, src MAC[6],
 *   vcid LE16, length LE32, payload = the bytes the command's UnpackReadData reads (24-byte header).
 * Points the format leaves open, decided here (the adapter stand-in follows the same):
 *  - seq: new for each new request content (one per command call, one per firmware chunk);
 *    retries resend the same datagram with the same seq; a parallel send uses one seq for all
 *    its MACs. Replies with another seq are dropped.
 *  - the adapter answers to the source address:port of the request; the library binds
 *    0.0.0.0:LocalPort (0 = any port) and ignores LocalAddr.
 *  - CmdEther/FirmUp: dst = MAC SetARP gave for RemoteAddr (00x6 if none), via = 00x6.
 *    RemoteEther/RemoteFirmUp: dst = REMOTE_PARA.MacAddr, via = SetARP MAC for RemoteAddr
 *    (00x6 = the locally attached adapter relays), waitMs = REMOTE_PARA.WaitTime.
 *    ParaCmdEther/ParaFirmUp: one datagram per listed MAC, dst = that MAC, via = 00x6.
 *    All firmware chunks are kind 3; other requests carry waitMs 0.
 *  - vcid = Vcid & 0xFFFF as given; access id = the 4 bytes of AccessIdSetup in given order.
 *  - kind 1/2: total = chunk length = WriteLen, offset 0. kind 3: 32768-byte chunks in order,
 *    each sent only after the one before was answered.
 *  - chunks other than the last are answered with status 1 (no payload); the last chunk with
 *    status 0 and the result [R,0,0,0]. A status-0 reply to an earlier chunk ends the transfer.
 *    R != 0 returns 90062.
 *  - a reply counts only with magic, ver 1, its seq, size 24 + length and src MAC == dst
 *    (any src when dst is 00x6); the reply vcid is not checked.
 */
#define _GNU_SOURCE
#include <arpa/inet.h>
#include <netinet/in.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <time.h>
#include <unistd.h>

typedef struct {
	int32_t Vcid;
	uint8_t *pWriteBuf;
	int32_t WriteLen;
	uint8_t *pReadBuf;
	uint16_t ReadLen;
	int32_t Retry;
	int32_t Timeout;
	int32_t AfterFirstReceivedTimeout;
} RW_DATA;

typedef struct {
	int32_t Vcid;
	uint8_t *pWriteBuf;
	int32_t WriteLen;
	uint8_t **ppReadBuf;
	int32_t *pReadLen;
	int32_t Retry;
	int32_t Timeout;
	int32_t AfterFirstReceivedTimeout;
	int32_t MacNum;
	uint8_t **ppMacList;
	int32_t *pErrNum;
} PARA_RW_DATA;

typedef struct {
	char Com[8];
	int32_t BaudRate;
	int32_t ByteSize;
	char Parity[8];
	char StopBits[4];
} SERIAL_PARA;

typedef struct {
	char LocalAddr[16];
	uint16_t LocalPort;
	char RemoteAddr[16];
	uint16_t RemotePort;
} ETHER_PARA;

typedef struct {
	uint8_t MacAddr[6];
	uint16_t WaitTime;
	uint8_t Result;
} REMOTE_PARA;

#ifdef __LP64__
_Static_assert(sizeof(RW_DATA) == 48 && sizeof(PARA_RW_DATA) == 72, "64-bit layout");
#endif
_Static_assert(sizeof(SERIAL_PARA) == 28 && sizeof(ETHER_PARA) == 36 && sizeof(REMOTE_PARA) == 10,
	       "layout");

#define ERR_RECV_TIMEOUT 90016
#define ERR_COM_PORT_SEL 90023
#define ERR_ETH_SOCK_OPEN 90041
#define ERR_ETH_SEND_DAT 90044
#define ERR_ETH_SEND_LEN 90045
#define ERR_ETH_BUF_FUL 90046
#define ERR_ETH_RECV_LEN 90048
#define ERR_ETH_BIND 90053
#define ERR_ETH_REM_IP 90054
#define ERR_FIRM_SIZE 90061
#define ERR_FIRM_ACK 90062

#define KIND_CMD 1
#define KIND_REMOTE 2
#define KIND_FIRM 3
#define HDR_REQ 44
#define HDR_REP 24
#define CHUNK 32768
#define MAX_DGRAM 65507
#define ARP_MAX 16

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static struct { char ip[16]; uint8_t mac[6]; int used; } arp[ARP_MAX];
static int arp_next;
static uint8_t access_id[4];
static volatile int cancel_flag;
static uint32_t seq_counter;
static char err_text[2][256];
static int err_cur;

static void set_err(int code, const char *what)
{
	pthread_mutex_lock(&lock);
	int n = err_cur ^ 1;
	snprintf(err_text[n], sizeof err_text[n], "%s (%d)", what, code);
	err_cur = n;
	pthread_mutex_unlock(&lock);
}

static uint32_t next_seq(void)
{
	return __atomic_add_fetch(&seq_counter, 1, __ATOMIC_SEQ_CST);
}

static long now_ms(void)
{
	struct timespec ts;
	clock_gettime(CLOCK_MONOTONIC, &ts);
	return ts.tv_sec * 1000L + ts.tv_nsec / 1000000L;
}

static void put16(uint8_t *p, uint32_t v) { p[0] = v; p[1] = v >> 8; }
static void put32(uint8_t *p, uint32_t v) { put16(p, v); put16(p + 2, v >> 16); }
static uint32_t get32(const uint8_t *p) { return p[0] | p[1] << 8 | p[2] << 16 | (uint32_t)p[3] << 24; }

static const uint8_t zero_mac[6];

/* The MAC SetARP gave for ip; 00x6 if none. */
static void arp_lookup(const char *ip, uint8_t mac[6])
{
	memset(mac, 0, 6);
	pthread_mutex_lock(&lock);
	for (int i = 0; i < ARP_MAX; i++)
		if (arp[i].used && strcmp(arp[i].ip, ip) == 0)
			memcpy(mac, arp[i].mac, 6);
	pthread_mutex_unlock(&lock);
}

/* One addressed adapter of a call: where its reply goes and how it ended. */
typedef struct {
	uint8_t dst[6];
	uint8_t *buf;		/* reply buffer */
	int cap;		/* its size */
	int len;		/* reply length */
	int state;		/* 0 pending, 1 chunk acknowledged, 2 final reply, 3 failed */
	int err;
} target_t;

typedef struct {
	int sock;
	struct sockaddr_in to;
	int kind;
	uint8_t via[6];
	uint16_t vcid, wait;
	int timeout, retry, afrt;
} call_t;

/* Opens the socket for a call. Returns 0, or the error code; *skip is set for an address that
 * is not on this machine (nothing is sent, the call fails as unanswered). */
static int call_open(call_t *c, const ETHER_PARA *ep, int *skip)
{
	char ip[16];
	*skip = 0;
	memcpy(ip, ep->RemoteAddr, 15);
	ip[15] = 0;
	if (ip[0] == 0) {
		set_err(ERR_ETH_REM_IP, "remote IP address not set");
		return ERR_ETH_REM_IP;
	}
	memset(&c->to, 0, sizeof c->to);
	c->to.sin_family = AF_INET;
	c->to.sin_port = htons(ep->RemotePort);
	if (inet_pton(AF_INET, ip, &c->to.sin_addr) != 1 || (ntohl(c->to.sin_addr.s_addr) >> 24) != 127) {
		*skip = 1;
		return 0;
	}
	c->sock = socket(AF_INET, SOCK_DGRAM, 0);
	if (c->sock < 0) {
		set_err(ERR_ETH_SOCK_OPEN, "socket open failed");
		return ERR_ETH_SOCK_OPEN;
	}
	struct sockaddr_in me = { .sin_family = AF_INET, .sin_port = htons(ep->LocalPort) };
	if (bind(c->sock, (struct sockaddr *)&me, sizeof me) < 0) {
		close(c->sock);
		set_err(ERR_ETH_BIND, "bind failed");
		return ERR_ETH_BIND;
	}
	return 0;
}

/*
 * Sends one request (payload at offset/len of an image of total bytes) to every pending target
 * and collects the replies, with the call's Timeout and Retry; AfterFirstReceivedTimeout (when
 * >= 0) limits the wait for the others once one target has answered. last = a reply must be
 * final (status 0). Returns 0, a send error code, or -1 when cancelled.
 */
static int exchange(call_t *c, target_t *t, int n, const uint8_t *data, uint32_t total,
		    uint32_t offset, uint32_t len, int last)
{
	uint8_t *req = malloc(MAX_DGRAM), *rep = malloc(65536);
	uint32_t seq = next_seq();
	int ret = 0;

	if (req == NULL || rep == NULL) {
		free(req);
		free(rep);
		set_err(ERR_ETH_SEND_DAT, "out of memory");
		return ERR_ETH_SEND_DAT;
	}

	memcpy(req, "HDPQ", 4);
	req[4] = 1;
	req[5] = c->kind;
	put16(req + 6, 0);
	put32(req + 8, seq);
	memcpy(req + 18, c->via, 6);
	put16(req + 24, c->vcid);
	put16(req + 26, c->wait);
	pthread_mutex_lock(&lock);
	memcpy(req + 28, access_id, 4);
	pthread_mutex_unlock(&lock);
	put32(req + 32, total);
	put32(req + 36, offset);
	put32(req + 40, len);
	if (len)
		memcpy(req + HDR_REQ, data + offset, len);

	for (int attempt = 0; attempt <= (c->retry > 0 ? c->retry : 0); attempt++) {
		int waiting = 0;
		for (int i = 0; i < n; i++) {
			if (t[i].state != 0)
				continue;
			memcpy(req + 12, t[i].dst, 6);
			if (sendto(c->sock, req, HDR_REQ + len, 0, (struct sockaddr *)&c->to, sizeof c->to) < 0) {
				set_err(ERR_ETH_SEND_LEN, "send failed");
				ret = ERR_ETH_SEND_LEN;
				goto out;
			}
			waiting++;
		}
		if (waiting == 0)
			break;
		long deadline = now_ms() + c->timeout + c->wait;
		while (waiting > 0) {
			if (cancel_flag) {
				ret = -1;
				goto out;
			}
			long left = deadline - now_ms();
			if (left <= 0)
				break;
			struct pollfd pfd = { .fd = c->sock, .events = POLLIN };
			if (poll(&pfd, 1, left < 20 ? (int)left : 20) <= 0)
				continue;
			ssize_t r = recv(c->sock, rep, 65536, 0);
			if (r < HDR_REP || memcmp(rep, "HDPR", 4) != 0 || rep[4] != 1 ||
			    get32(rep + 8) != seq || get32(rep + 20) != (uint32_t)(r - HDR_REP))
				continue;
			int status = rep[5];
			if (status != 0 && (status != 1 || last))
				continue;
			for (int i = 0; i < n; i++) {
				if (t[i].state != 0 ||
				    (memcmp(t[i].dst, zero_mac, 6) != 0 && memcmp(t[i].dst, rep + 12, 6) != 0))
					continue;
				if (status == 1) {
					t[i].state = 1;
				} else if (r - HDR_REP > t[i].cap) {
					t[i].state = 3;
					t[i].len = 0;
					t[i].err = ERR_ETH_BUF_FUL;
					set_err(ERR_ETH_BUF_FUL, "reply larger than the read buffer");
				} else {
					t[i].state = 2;
					t[i].len = r - HDR_REP;
					memcpy(t[i].buf, rep + HDR_REP, t[i].len);
				}
				if (c->afrt >= 0 && now_ms() + c->afrt < deadline)
					deadline = now_ms() + c->afrt;
				waiting--;
				break;
			}
		}
	}
out:
	free(req);
	free(rep);
	return ret;
}

/* Runs a whole call (one command, or all chunks of a firmware image) for the targets.
 * Unanswered targets end in state 3 with err 90016. Returns 0, a send error, or -1 (cancelled). */
static int run(call_t *c, target_t *t, int n, const uint8_t *data, int32_t wlen)
{
	uint32_t total = wlen > 0 ? (uint32_t)wlen : 0;
	uint32_t off = 0;
	int ret;

	if (c->kind != KIND_FIRM) {
		ret = exchange(c, t, n, data, total, 0, total, 1);
	} else {
		do {
			uint32_t len = total - off > CHUNK ? CHUNK : total - off;
			int last = off + len == total;
			for (int i = 0; i < n; i++)
				if (t[i].state == 1)
					t[i].state = 0;
			ret = exchange(c, t, n, data, total, off, len, last);
			off += len;
			int more = 0;
			for (int i = 0; i < n; i++) {
				if (t[i].state == 0) {
					t[i].state = 3;
					t[i].err = ERR_RECV_TIMEOUT;
				}
				more |= t[i].state == 1;
			}
			if (ret != 0 || !more)
				break;
		} while (off < total);
	}
	for (int i = 0; i < n; i++) {
		if (t[i].state == 2 && c->kind == KIND_FIRM && t[i].len > 0 && t[i].buf[0] != 0) {
			t[i].err = ERR_FIRM_ACK;
			set_err(ERR_FIRM_ACK, "adapter refused the firmware image");
		} else if (t[i].state != 2 && t[i].state != 3) {
			t[i].state = 3;
			t[i].err = ERR_RECV_TIMEOUT;
		}
		if (t[i].state == 3)
			t[i].len = 0;
		if (t[i].err == ERR_RECV_TIMEOUT)
			set_err(ERR_RECV_TIMEOUT, ret < 0 ? "cancelled" : "no reply from adapter");
	}
	return ret;
}

static void call_setup(call_t *c, int kind, const uint8_t via[6], int32_t vcid, uint16_t wait,
		       int32_t timeout, int32_t retry, int32_t afrt)
{
	c->kind = kind;
	memcpy(c->via, via, 6);
	c->vcid = (uint16_t)vcid;
	c->wait = wait;
	c->timeout = timeout > 0 ? timeout : 1500;
	c->retry = retry;
	c->afrt = afrt;
}

/* CmdEther, RemoteEther, FirmUp and RemoteFirmUp. */
static int single(RW_DATA *rw, ETHER_PARA *ep, REMOTE_PARA *rp, int firm)
{
	call_t c;
	target_t t = { .buf = rw->pReadBuf, .cap = rw->ReadLen };
	uint8_t arp_mac[6];
	int skip, ret;

	cancel_flag = 0;
	rw->ReadLen = 0;
	if (firm && rw->WriteLen <= 0) {
		set_err(ERR_FIRM_SIZE, "firmware image is empty");
		return ERR_FIRM_SIZE;
	}
	if (!firm && rw->WriteLen > MAX_DGRAM - HDR_REQ) {
		set_err(ERR_ETH_SEND_DAT, "command too long");
		return ERR_ETH_SEND_DAT;
	}
	if ((ret = call_open(&c, ep, &skip)) != 0)
		return ret;
	if (skip) {
		set_err(ERR_ETH_RECV_LEN, "no reply from adapter (address not on this machine)");
		return ERR_ETH_RECV_LEN;
	}
	char ip[16];
	memcpy(ip, ep->RemoteAddr, 15);
	ip[15] = 0;
	arp_lookup(ip, arp_mac);
	if (rp) {
		memcpy(t.dst, rp->MacAddr, 6);
		call_setup(&c, firm ? KIND_FIRM : KIND_REMOTE, arp_mac, rw->Vcid, rp->WaitTime,
			   rw->Timeout, rw->Retry, rw->AfterFirstReceivedTimeout);
	} else {
		memcpy(t.dst, arp_mac, 6);
		call_setup(&c, firm ? KIND_FIRM : KIND_CMD, zero_mac, rw->Vcid, 0,
			   rw->Timeout, rw->Retry, rw->AfterFirstReceivedTimeout);
	}
	ret = run(&c, &t, 1, rw->pWriteBuf, rw->WriteLen);
	close(c.sock);
	if (ret < 0 || (ret == 0 && t.err == ERR_RECV_TIMEOUT)) {
		set_err(ERR_ETH_RECV_LEN, ret < 0 ? "cancelled" : "no reply from adapter");
		ret = ERR_ETH_RECV_LEN;
	} else if (ret == 0) {
		ret = t.err;
	}
	rw->ReadLen = (uint16_t)t.len;
	if (rp)
		rp->Result = ret != 0;
	return ret;
}

/* ParaCmdEther and ParaFirmUp: every listed MAC whose error code is still 0 is addressed. */
static int para(PARA_RW_DATA *p, ETHER_PARA *ep, int firm)
{
	int n = p->MacNum > 0 ? p->MacNum : 0;
	target_t t[n > 0 ? n : 1];
	int idx[n > 0 ? n : 1];
	int m = 0, skip, ret;
	call_t c;

	cancel_flag = 0;
	for (int i = 0; i < n; i++) {
		if (p->pErrNum[i] != 0) {
			p->pReadLen[i] = 0;
			continue;
		}
		if (memcmp(p->ppMacList[i], zero_mac, 6) == 0) {
			p->pReadLen[i] = 0;
			p->pErrNum[i] = ERR_ETH_SEND_DAT;
			continue;
		}
		memset(&t[m], 0, sizeof t[m]);
		memcpy(t[m].dst, p->ppMacList[i], 6);
		t[m].buf = p->ppReadBuf[i];
		t[m].cap = p->pReadLen[i];
		p->pReadLen[i] = 0;
		idx[m++] = i;
	}
	if (firm && p->WriteLen <= 0)
		set_err(ret = ERR_FIRM_SIZE, "firmware image is empty");
	else if (!firm && p->WriteLen > MAX_DGRAM - HDR_REQ)
		set_err(ret = ERR_ETH_SEND_DAT, "command too long");
	else
		ret = call_open(&c, ep, &skip);
	if (ret != 0) {
		for (int k = 0; k < m; k++)
			p->pErrNum[idx[k]] = ret;
		return ret;
	}
	if (skip) {
		set_err(ERR_ETH_RECV_LEN, "no reply from adapter (address not on this machine)");
		for (int k = 0; k < m; k++)
			p->pErrNum[idx[k]] = ERR_RECV_TIMEOUT;
		return 0;
	}
	call_setup(&c, firm ? KIND_FIRM : KIND_CMD, zero_mac, p->Vcid, 0, p->Timeout, p->Retry,
		   p->AfterFirstReceivedTimeout);
	if (m > 0)
		ret = run(&c, t, m, p->pWriteBuf, p->WriteLen);
	close(c.sock);
	for (int k = 0; k < m; k++) {
		p->pReadLen[idx[k]] = t[k].len;
		p->pErrNum[idx[k]] = ret > 0 ? ret : t[k].err;
	}
	return ret < 0 ? ERR_ETH_RECV_LEN : ret;
}

int CmdEther(RW_DATA *rw, ETHER_PARA *ep) { return single(rw, ep, NULL, 0); }
int RemoteEther(RW_DATA *rw, ETHER_PARA *ep, REMOTE_PARA *rp) { return single(rw, ep, rp, 0); }
int FirmUp(RW_DATA *rw, ETHER_PARA *ep) { return single(rw, ep, NULL, 1); }
int RemoteFirmUp(RW_DATA *rw, ETHER_PARA *ep, REMOTE_PARA *rp) { return single(rw, ep, rp, 1); }
int ParaCmdEther(PARA_RW_DATA *p, ETHER_PARA *ep) { return para(p, ep, 0); }
int ParaFirmUp(PARA_RW_DATA *p, ETHER_PARA *ep) { return para(p, ep, 1); }

/* No serial ports on this machine. */
int ChkSerial(void *pCom)
{
	(void)pCom;
	return 0;
}

static int no_port(RW_DATA *rw)
{
	rw->ReadLen = 0;
	set_err(ERR_COM_PORT_SEL, "COM port not open");
	return ERR_COM_PORT_SEL;
}

int CmdSerial(RW_DATA *rw, SERIAL_PARA *sp) { (void)sp; return no_port(rw); }
int RemoteSerial(RW_DATA *rw, SERIAL_PARA *sp, REMOTE_PARA *rp) { (void)sp; rp->Result = 1; return no_port(rw); }
int FirmUpSerial(RW_DATA *rw, SERIAL_PARA *sp) { (void)sp; return no_port(rw); }
int RemoteFirmUpSerial(RW_DATA *rw, SERIAL_PARA *sp, REMOTE_PARA *rp) { (void)sp; rp->Result = 1; return no_port(rw); }

int ClrARP(const char *ip)
{
	if (ip == NULL)
		return 0;
	pthread_mutex_lock(&lock);
	for (int i = 0; i < ARP_MAX; i++)
		if (arp[i].used && strcmp(arp[i].ip, ip) == 0)
			arp[i].used = 0;
	pthread_mutex_unlock(&lock);
	return 1;
}

int SetARP(const char *ip, const uint8_t *mac)
{
	if (ip == NULL || mac == NULL || ip[0] == 0 || strlen(ip) > 15)
		return 0;
	pthread_mutex_lock(&lock);
	int slot = -1;
	for (int i = 0; i < ARP_MAX; i++) {
		if (arp[i].used && strcmp(arp[i].ip, ip) == 0)
			slot = i;
		else if (!arp[i].used && slot < 0)
			slot = i;
	}
	if (slot < 0)
		slot = arp_next++ % ARP_MAX;
	strcpy(arp[slot].ip, ip);
	memcpy(arp[slot].mac, mac, 6);
	arp[slot].used = 1;
	pthread_mutex_unlock(&lock);
	return 1;
}

const char *GetErr(void)
{
	return err_text[__atomic_load_n(&err_cur, __ATOMIC_SEQ_CST)];
}

void OperationCancel(void)
{
	cancel_flag = 1;
}

void AccessIdSetup(const uint8_t *newid)
{
	if (newid == NULL)
		return;
	pthread_mutex_lock(&lock);
	memcpy(access_id, newid, 4);
	pthread_mutex_unlock(&lock);
}
