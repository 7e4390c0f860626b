/*
 * Stand-in for the cables' drivers and the scan chain behind them: built as libgiveio.so, in
 * place of giveio.dll (port I/O to a PC parallel port), and as libFTD2XX.so, in place of
 * FTD2XX.dll (the FTDI D2XX driver of one FT232 chip). Behind both sits one TAP controller
 * with an instruction register and a data register.
 *
 * Settings, read from the environment each time the driver is opened:
 *   JTAGSIM_IR     the bits the instruction register captures, last character first out of TDO
 *   JTAGSIM_DR     the same for the data register (unset, a register is one bit capturing 0)
 *   JTAGSIM_CABLE  byteblaster (default) or xilinx: the parallel port's wiring
 */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

enum { TLR, RTI, SELDR, CAPDR, SHDR, EX1DR, PADR, EX2DR, UPDR,
	SELIR, CAPIR, SHIR, EX1IR, PAIR, EX2IR, UPIR };

/* The next state for TMS 0 and TMS 1. */
static const int next_state[16][2] = {
	{ RTI, TLR }, { RTI, SELDR }, { CAPDR, SELIR }, { SHDR, EX1DR },
	{ SHDR, EX1DR }, { PADR, UPDR }, { PADR, EX2DR }, { SHDR, UPDR },
	{ RTI, SELDR }, { CAPIR, TLR }, { SHIR, EX1IR }, { SHIR, EX1IR },
	{ PAIR, UPIR }, { PAIR, EX2IR }, { SHIR, UPIR }, { RTI, SELDR },
};

/* bits[0] is the cell next to TDO; capture[n] is what cell n captures. */
struct reg {
	int length;
	char *bits;
	char *capture;
};

static int state = TLR;
static struct reg ir, dr;

static void load_reg(struct reg *r, const char *name)
{
	const char *s = getenv(name);
	int n;
	if (s == NULL || *s == '\0')
		s = "0";
	free(r->bits);
	free(r->capture);
	r->length = strlen(s);
	r->bits = calloc(r->length, 1);
	r->capture = malloc(r->length);
	for (n = 0; n < r->length; n++)
		r->capture[n] = s[r->length - 1 - n] == '1';
}

static void open_chain(void)
{
	load_reg(&ir, "JTAGSIM_IR");
	load_reg(&dr, "JTAGSIM_DR");
	state = TLR;
}

/* One rising TCK edge. */
static void clock_tap(int tms, int tdi)
{
	struct reg *r = (state == CAPIR || state == SHIR) ? &ir : &dr;
	if (state == CAPIR || state == CAPDR)
		memcpy(r->bits, r->capture, r->length);
	else if (state == SHIR || state == SHDR) {
		memmove(r->bits, r->bits + 1, r->length - 1);
		r->bits[r->length - 1] = tdi != 0;
	}
	state = next_state[state][tms != 0];
}

static int tdo(void)
{
	if (state == SHIR)
		return ir.bits[0];
	if (state == SHDR)
		return dr.bits[0];
	return 0;
}

/* ---- giveio.dll: the parallel port at base, base + 1, base + 2 ---- */

static int xilinx;
static int lpt[3];

int Opengiveio(void)
{
	const char *c = getenv("JTAGSIM_CABLE");
	xilinx = c != NULL && strcmp(c, "xilinx") == 0;
	memset(lpt, 0, sizeof lpt);
	open_chain();
	return 1;
}

void Outp(int port, int data)
{
	int tck = xilinx ? 0x02 : 0x01;
	if ((port & 3) == 0 && (data & tck) && !(lpt[0] & tck)) {
		if (xilinx)
			clock_tap(data & 0x04, data & 0x01);
		else
			clock_tap(data & 0x02, data & 0x40);
	}
	if ((port & 3) != 1)
		lpt[port & 3] = data & 0xff;
}

int Inp(int port)
{
	if ((port & 3) != 1)
		return lpt[port & 3];
	if (xilinx)
		return tdo() ? 0x10 : 0;
	return tdo() ? 0 : 0x80;
}

/* ---- FTD2XX.dll: one FT232 device, index 0 ---- */

#define FT_OK 0
#define FT_INVALID_HANDLE 1
#define FT_DEVICE_NOT_FOUND 2
#define FT_INVALID_PARAMETER 4
#define FT_LIST_NUMBER_ONLY 0x80000000u
#define HANDLE 1
#define PIN_TDI 0x01
#define PIN_TDO 0x02
#define PIN_TCK 0x08
#define PIN_TMS 0x20

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int opened, baud, latency = 16, bitmask, bitbang, pins;
static unsigned char rxq[65536];
static int rxcount;

static void queue_rx(unsigned char b)
{
	if (rxcount < (int)sizeof rxq)
		rxq[rxcount++] = b;
}

static int pins_now(void)
{
	return (pins & ~PIN_TDO) | (tdo() ? PIN_TDO : 0);
}

int FT_ListDevices(int *count, int zero, unsigned int flags)
{
	if (flags != FT_LIST_NUMBER_ONLY)
		return FT_INVALID_PARAMETER;
	*count = 1;
	return FT_OK;
}

int FT_Open(int index, int *handle)
{
	if (index != 0)
		return FT_DEVICE_NOT_FOUND;
	pthread_mutex_lock(&lock);
	opened = 1;
	bitbang = bitmask = pins = rxcount = 0;
	open_chain();
	pthread_mutex_unlock(&lock);
	*handle = HANDLE;
	return FT_OK;
}

int FT_Close(int h)
{
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	opened = 0;
	return FT_OK;
}

int FT_SetBaudRate(int h, int rate)
{
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	baud = rate;
	return FT_OK;
}

int FT_GetLatencyTimer(int h, unsigned char *ms)
{
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	*ms = latency;
	return FT_OK;
}

int FT_SetLatencyTimer(int h, unsigned char ms)
{
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	latency = ms;
	return FT_OK;
}

int FT_SetBitMode(int h, unsigned char mask, unsigned char mode)
{
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	bitmask = mask;
	bitbang = mode == 1;
	return FT_OK;
}

int FT_GetBitMode(int h, unsigned char *value)
{
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	pthread_mutex_lock(&lock);
	*value = pins_now();
	pthread_mutex_unlock(&lock);
	return FT_OK;
}

/* Bit-bang: each byte sets the output pins and queues the pins as sampled. Serial: TX is
 * wired to RX, so each byte is queued as it is. */
int FT_Write(int h, const unsigned char *buf, int length, int *written)
{
	int i;
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	pthread_mutex_lock(&lock);
	for (i = 0; i < length; i++) {
		if (bitbang) {
			int old = pins;
			pins = (pins & ~bitmask) | (buf[i] & bitmask);
			if ((pins & PIN_TCK) && !(old & PIN_TCK))
				clock_tap(pins & PIN_TMS, pins & PIN_TDI);
			queue_rx(pins_now());
		} else
			queue_rx(buf[i]);
	}
	pthread_mutex_unlock(&lock);
	*written = length;
	return FT_OK;
}

int FT_GetStatus(int h, int *rx, int *tx, int *event)
{
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	pthread_mutex_lock(&lock);
	*rx = rxcount;
	pthread_mutex_unlock(&lock);
	*tx = 0;
	*event = 0;
	return FT_OK;
}

int FT_Read(int h, unsigned char *buf, int length, int *got)
{
	int n;
	if (h != HANDLE || !opened)
		return FT_INVALID_HANDLE;
	pthread_mutex_lock(&lock);
	n = length < rxcount ? length : rxcount;
	memcpy(buf, rxq, n);
	memmove(rxq, rxq + n, rxcount - n);
	rxcount -= n;
	pthread_mutex_unlock(&lock);
	*got = n;
	return FT_OK;
}
