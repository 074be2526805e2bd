/* Stand-in for the native libraries the player loads by DllImport (xvidcore, avcodec, h264dec, HeaderReader,
 * MotionDetectMV, DDDll, G711, winmm), written from the player's callers; Player.exe.config maps each name here, beside
 * Player.exe and beside smm.exe, whose conference snapshot VideoDecoder calls Player.exe's VideoNative.
 * Decoding goes to Debian's libavcodec, drawing to X11, audio output to nowhere at real-time pace. */
#include <libavcodec/avcodec.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define CH_NUM 32
#define CH_SIZE 1036800

/* ---- decoders (xvidcore.dll: MPEG-4, avcodec.dll: H.264 and H.263) ---- */
typedef struct { AVCodecContext *ctx; AVFrame *frame; AVPacket *pkt; unsigned char *out; } chan_t;
static chan_t g_mpeg4[CH_NUM], g_h264[CH_NUM], g_h263[CH_NUM];

static int chan_open(chan_t *tab, enum AVCodecID codec_id, int w, int h)
{
	const AVCodec *codec = avcodec_find_decoder(codec_id);
	for (int i = 0; i < CH_NUM; i++) {
		if (tab[i].ctx)
			continue;
		AVCodecContext *ctx = avcodec_alloc_context3(codec);
		ctx->width = w;
		ctx->height = h;
		ctx->thread_count = 1;
		ctx->flags |= AV_CODEC_FLAG_LOW_DELAY;
		if (!codec || avcodec_open2(ctx, codec, NULL) < 0) {
			avcodec_free_context(&ctx);
			return -1;
		}
		tab[i].ctx = ctx;
		tab[i].frame = av_frame_alloc();
		tab[i].pkt = av_packet_alloc();
		return i;
	}
	return -1;
}

static int chan_close(chan_t *tab, int id)
{
	if (id < 0 || id >= CH_NUM || !tab[id].ctx)
		return -1;
	avcodec_free_context(&tab[id].ctx);
	av_frame_free(&tab[id].frame);
	av_packet_free(&tab[id].pkt);
	return 0;
}

/* Feeds one packet; returns 1 when a picture came out in tab[id].frame. */
static int chan_decode(chan_t *tab, int id, const unsigned char *src, int len)
{
	if (id < 0 || id >= CH_NUM || !tab[id].ctx || len <= 0)
		return 0;
	AVPacket *pkt = tab[id].pkt;
	if (av_new_packet(pkt, len) < 0)
		return 0;
	memcpy(pkt->data, src, len);
	int ret = avcodec_send_packet(tab[id].ctx, pkt);
	av_packet_unref(pkt);
	if (ret < 0)
		return 0;
	return avcodec_receive_frame(tab[id].ctx, tab[id].frame) == 0 && tab[id].frame->format == AV_PIX_FMT_YUV420P;
}

static unsigned char clip(int v) { return v < 0 ? 0 : v > 255 ? 255 : v; }

/* YUV 4:2:0 planes to top-down BGR24 rows (the byte order of a 24bpp GDI+ bitmap). */
static void yuv_to_bgr(const unsigned char *py, int sy, const unsigned char *pu, const unsigned char *pv, int suv,
		unsigned char *out, int w, int h, int sout)
{
	for (int y = 0; y < h; y++) {
		unsigned char *o = out + (long)y * sout;
		for (int x = 0; x < w; x++) {
			int c = (py[y * sy + x] - 16) * 298, d = pu[(y / 2) * suv + x / 2] - 128, e = pv[(y / 2) * suv + x / 2] - 128;
			o[3 * x + 0] = clip((c + 516 * d + 128) >> 8);
			o[3 * x + 1] = clip((c - 100 * d - 208 * e + 128) >> 8);
			o[3 * x + 2] = clip((c + 409 * e + 128) >> 8);
		}
	}
}

void InitHandle(void) {}

int InitDecore(int x, int y) { return chan_open(g_mpeg4, AV_CODEC_ID_MPEG4, x, y); }

int DeleteChannel(int index) { return chan_close(g_mpeg4, index); }

void DecoreData(unsigned char *source, unsigned char *result, int length, int id, int flag, int *mv_info, int deblock)
{
	if (!chan_decode(g_mpeg4, id, source, length))
		return;
	AVFrame *f = g_mpeg4[id].frame;
	if ((long)f->width * f->height * 3 <= CH_SIZE)
		yuv_to_bgr(f->data[0], f->linesize[0], f->data[1], f->data[2], f->linesize[1], result, f->width, f->height, f->width * 3);
}

void InitHandleH264(void) {}

int InitDecoreH264(int x, int y) { return chan_open(g_h264, AV_CODEC_ID_H264, x, y); }

int DeleteChannelH264(int index) { return chan_close(g_h264, index); }

/* The nine ints of param are passed on unchanged to YV12toRGB24_mmx. Plane and output addresses do not fit an int
 * on 64-bit, so the pointer slots carry tokens (channel and plane; H.263 channels count on after H.264's) that
 * YV12toRGB24_mmx turns back into the addresses kept here. The output is the caller's result array, a large object
 * that the runtime does not move. */
#define TOKEN(id, plane) (((id) + 1) * 4 + (plane))

static int decode_planes(chan_t *tab, int first, unsigned char *source, unsigned char *result, int length, int id, int *param)
{
	if (!chan_decode(tab, id, source, length))
		return 0;
	AVFrame *f = tab[id].frame;
	if ((long)f->width * f->height * 3 > CH_SIZE)
		return 0;
	tab[id].out = result;
	int p[9] = { TOKEN(first + id, 0), f->linesize[0], TOKEN(first + id, 1), TOKEN(first + id, 2), f->linesize[1],
		TOKEN(first + id, 3), f->width, f->height, f->width * 3 };
	memcpy(param, p, sizeof(p));
	return 200;
}

int DecoreDataH264(unsigned char *source, unsigned char *result, int length, int id, int flag, int *param)
{
	return decode_planes(g_h264, 0, source, result, length, id, param);
}

void InitHandleH263(void) {}

int InitDecoreH263(int x, int y) { return chan_open(g_h263, AV_CODEC_ID_H263, x, y); }

int DeleteChannelH263(int index) { return chan_close(g_h263, index); }

int DecoreDataH263(unsigned char *source, unsigned char *result, int length, int id, int flag, int *param)
{
	return decode_planes(g_h263, CH_NUM, source, result, length, id, param);
}

static unsigned char *token_ptr(int token)
{
	int id = token / 4 - 1, plane = token % 4;
	if (id < 0 || id >= 2 * CH_NUM)
		return NULL;
	chan_t *c = id < CH_NUM ? &g_h264[id] : &g_h263[id - CH_NUM];
	if (!c->ctx)
		return NULL;
	return plane == 3 ? c->out : c->frame->data[plane];
}

void YV12toRGB24_mmx(int puc_y, int stride_y, int puc_u, int puc_v, int stride_uv, int puc_out, int width_y, int height_y,
		int stride_out)
{
	unsigned char *y = token_ptr(puc_y), *u = token_ptr(puc_u), *v = token_ptr(puc_v), *out = token_ptr(puc_out);
	if (y && u && v && out)
		yuv_to_bgr(y, stride_y, u, v, stride_uv, out, width_y, height_y, stride_out);
}

/* ---- MotionDetectMV.dll: no motion is ever reported ---- */
void detectMotionInit(void) {}
void detectMotionChAlloc(int w, int h, int ch) {}
void detectMotionFree(int ch) {}
int detectMotion(unsigned char *src, int *mb_info, int ch, int mode, int sensitivity) { return 0; }

/* ---- HeaderReader.dll: MPEG-4 visual headers ---- */
typedef struct { int coding_type, width, height; } Picture_Info;
typedef struct { const unsigned char *p; int len, pos; } bits_t;

static unsigned int get_bits(bits_t *b, int n)
{
	unsigned int v = 0;
	for (int i = 0; i < n; i++, b->pos++)
		v = (v << 1) | (b->pos / 8 < b->len ? (b->p[b->pos / 8] >> (7 - b->pos % 8)) & 1 : 0);
	return v;
}

/* Video object layer header after its start code: only the rectangular shape carries a size. */
static void read_vol(bits_t *b, Picture_Info *info)
{
	int verid = 1;
	get_bits(b, 9);
	if (get_bits(b, 1)) {
		verid = get_bits(b, 4);
		get_bits(b, 3);
	}
	if (get_bits(b, 4) == 15)
		get_bits(b, 16);
	if (get_bits(b, 1)) {
		get_bits(b, 3);
		if (get_bits(b, 1))
			get_bits(b, 79);
	}
	int shape = get_bits(b, 2);
	if (shape == 3 && verid != 1)
		get_bits(b, 4);
	get_bits(b, 1);
	int res = get_bits(b, 16), nbits = 1;
	while ((1 << nbits) < res)
		nbits++;
	get_bits(b, 1);
	if (get_bits(b, 1))
		get_bits(b, nbits);
	if (shape == 0) {
		get_bits(b, 1);
		info->width = get_bits(b, 13);
		get_bits(b, 1);
		info->height = get_bits(b, 13);
	}
}

/* Finds the first VOL (coding_type -2 with width and height) or VOP (its coding type: 0 I, 1 P, 2 B, 3 S) and
 * returns the offset just past it, where the caller reads on after a VOL. coding_type -1: neither was found. */
int HeaderReader(const unsigned char *source, int length, Picture_Info *info)
{
	info->coding_type = -1;
	for (int i = 0; i + 4 < length; i++) {
		if (source[i] != 0 || source[i + 1] != 0 || source[i + 2] != 1)
			continue;
		int code = source[i + 3];
		bits_t b = { source + i + 4, length - i - 4, 0 };
		if (code >= 0x20 && code <= 0x2f) {
			read_vol(&b, info);
			info->coding_type = -2;
			return i + 4 + (b.pos + 7) / 8;
		}
		if (code == 0xb6) {
			info->coding_type = get_bits(&b, 2);
			return i + 5;
		}
	}
	return length;
}

/* ---- DDDll.dll: the DirectDraw renderer, drawing with X11 into the window whose handle it was given ---- */
typedef struct { int used, w, h; Window win; GC gc; } dd_t;
typedef struct { int Left, Top, Right, Bottom; } RECT;
static dd_t g_dd[CH_NUM];
static Display *g_dpy;
static pthread_mutex_t g_dd_lock = PTHREAD_MUTEX_INITIALIZER;

int InitDD(void *hwnd, int width, int height)
{
	int id = -1;
	pthread_mutex_lock(&g_dd_lock);
	if (!g_dpy)
		g_dpy = XOpenDisplay(NULL);
	for (int i = 0; g_dpy && i < CH_NUM && id < 0; i++) {
		if (g_dd[i].used)
			continue;
		g_dd[i] = (dd_t) { 1, width, height, (Window)(uintptr_t)hwnd, XCreateGC(g_dpy, (Window)(uintptr_t)hwnd, 0, NULL) };
		id = i;
	}
	pthread_mutex_unlock(&g_dd_lock);
	return id;
}

int CreateBackBuffer(int id, int width, int height)
{
	if (id < 0 || id >= CH_NUM || !g_dd[id].used)
		return 0;
	g_dd[id].w = width;
	g_dd[id].h = height;
	return 1;
}

void SafeRelease(int id)
{
	pthread_mutex_lock(&g_dd_lock);
	if (id >= 0 && id < CH_NUM && g_dd[id].used) {
		XFreeGC(g_dpy, g_dd[id].gc);
		g_dd[id].used = 0;
	}
	pthread_mutex_unlock(&g_dd_lock);
}

/* Stretches the BGR24 frame onto the target rectangle, given in screen coordinates. */
int Draw(const unsigned char *bgr, RECT *r, int id)
{
	int ok = 0;
	pthread_mutex_lock(&g_dd_lock);
	dd_t *d = (id >= 0 && id < CH_NUM) ? &g_dd[id] : NULL;
	int dw = r->Right - r->Left, dh = r->Bottom - r->Top;
	Visual *vis = g_dpy ? DefaultVisual(g_dpy, DefaultScreen(g_dpy)) : NULL;
	if (d && d->used && bgr && dw > 0 && dh > 0 && d->w > 0 && d->h > 0 && DefaultDepth(g_dpy, DefaultScreen(g_dpy)) >= 24) {
		int wx, wy;
		Window child;
		XTranslateCoordinates(g_dpy, d->win, DefaultRootWindow(g_dpy), 0, 0, &wx, &wy, &child);
		uint32_t *pix = malloc((size_t)dw * dh * 4);
		for (int y = 0; y < dh; y++) {
			const unsigned char *row = bgr + (long)(y * d->h / dh) * d->w * 3;
			for (int x = 0; x < dw; x++) {
				const unsigned char *s = row + (x * d->w / dw) * 3;
				pix[y * dw + x] = (s[2] << 16) | (s[1] << 8) | s[0];
			}
		}
		XImage *img = XCreateImage(g_dpy, vis, DefaultDepth(g_dpy, DefaultScreen(g_dpy)), ZPixmap, 0, (char *)pix, dw, dh, 32, 0);
		XPutImage(g_dpy, d->win, d->gc, img, 0, 0, r->Left - wx, r->Top - wy, dw, dh);
		XDestroyImage(img);
		XFlush(g_dpy);
		ok = 1;
	}
	pthread_mutex_unlock(&g_dd_lock);
	return ok;
}

/* ---- G711.dll ---- */
void MuLaw_init(void) {}

int G711_decoder(const unsigned char *source, short *destination, int size, int alaw)
{
	for (int i = 0; i < size; i++) {
		int c = source[i], v;
		if (alaw) {
			c ^= 0x55;
			int seg = (c >> 4) & 7;
			v = ((c & 15) << 4) + 8;
			if (seg)
				v = (v + 256) << (seg - 1);
			v = (c & 0x80) ? v : -v;
		} else {
			c = ~c & 0xff;
			v = ((((c & 15) << 3) + 0x84) << ((c >> 4) & 7)) - 0x84;
			v = (c & 0x80) ? -v : v;
		}
		destination[i] = (short)v;
	}
	return size;
}

/* ---- winmm.dll waveOut: one device that plays to nowhere at the format's pace (PLAYER_WAVE_OUT names a file
 * that receives the PCM) and then hands each buffer back with WOM_DONE ---- */
#define WOM_DONE 0x3BD
typedef struct { char *lpData; int32_t dwBufferLength, dwBytesRecorded; intptr_t dwUser; int32_t dwFlags, dwLoops;
	void *lpNext; intptr_t reserved; } WAVEHDR;
typedef struct { int16_t wFormatTag, nChannels; int32_t nSamplesPerSec, nAvgBytesPerSec; int16_t nBlockAlign,
	wBitsPerSample, cbSize; } WAVEFORMATEX;
typedef void (*wave_proc)(void *hwo, int msg, int instance, WAVEHDR *hdr, int param2);
typedef struct wave_item { WAVEHDR hdr; struct wave_item *next; } wave_item;
typedef struct { wave_proc proc; int instance, bytes_per_sec, closing; wave_item *head, *tail; pthread_t thread;
	pthread_mutex_t lock; pthread_cond_t cond; } wave_dev;

int waveOutGetNumDevs(void) { return 1; }

static void *wave_run(void *arg)
{
	wave_dev *dev = arg;
	pthread_mutex_lock(&dev->lock);
	while (!dev->closing) {
		wave_item *it = dev->head;
		if (!it) {
			pthread_cond_wait(&dev->cond, &dev->lock);
			continue;
		}
		long ns = (long)it->hdr.dwBufferLength * 1000000000L / dev->bytes_per_sec;
		struct timespec ts;
		clock_gettime(CLOCK_REALTIME, &ts);
		ns += ts.tv_nsec;
		ts.tv_sec += ns / 1000000000L;
		ts.tv_nsec = ns % 1000000000L;
		/* the buffer stays at the head while it plays, so that a reset hands it back too */
		while (dev->head == it && !dev->closing && pthread_cond_timedwait(&dev->cond, &dev->lock, &ts) == 0)
			;
		if (dev->head != it || dev->closing)
			continue;
		dev->head = it->next;
		if (!dev->head)
			dev->tail = NULL;
		const char *sink = getenv("PLAYER_WAVE_OUT");
		FILE *f = sink ? fopen(sink, "ab") : NULL;
		if (f) {
			fwrite(it->hdr.lpData, 1, it->hdr.dwBufferLength, f);
			fclose(f);
		}
		if (dev->proc)
			dev->proc(dev, WOM_DONE, dev->instance, &it->hdr, 0);
		free(it);
	}
	pthread_mutex_unlock(&dev->lock);
	return NULL;
}

int waveOutOpen(void **phwo, int device, WAVEFORMATEX *fmt, wave_proc proc, int instance, int flags)
{
	if (!fmt || fmt->nAvgBytesPerSec <= 0)
		return 32; /* WAVERR_BADFORMAT */
	wave_dev *dev = calloc(1, sizeof(wave_dev));
	dev->proc = proc;
	dev->instance = instance;
	dev->bytes_per_sec = fmt->nAvgBytesPerSec;
	pthread_mutex_init(&dev->lock, NULL);
	pthread_cond_init(&dev->cond, NULL);
	pthread_create(&dev->thread, NULL, wave_run, dev);
	*phwo = dev;
	return 0;
}

int waveOutPrepareHeader(void *hwo, WAVEHDR *hdr, int size) { return 0; }

int waveOutUnprepareHeader(void *hwo, WAVEHDR *hdr, int size) { return 0; }

/* The header is copied: the caller's copy may move once the call returns. */
int waveOutWrite(wave_dev *dev, WAVEHDR *hdr, int size)
{
	wave_item *it = calloc(1, sizeof(wave_item));
	it->hdr = *hdr;
	pthread_mutex_lock(&dev->lock);
	if (dev->tail)
		dev->tail->next = it;
	else
		dev->head = it;
	dev->tail = it;
	pthread_cond_signal(&dev->cond);
	pthread_mutex_unlock(&dev->lock);
	return 0;
}

/* Hands every pending buffer back at once, the playing one too; the device calls back under its lock, so none
 * comes after this returns. */
int waveOutReset(wave_dev *dev)
{
	pthread_mutex_lock(&dev->lock);
	wave_item *it = dev->head;
	dev->head = dev->tail = NULL;
	pthread_cond_signal(&dev->cond);
	while (it) {
		wave_item *next = it->next;
		if (dev->proc)
			dev->proc(dev, WOM_DONE, dev->instance, &it->hdr, 0);
		free(it);
		it = next;
	}
	pthread_mutex_unlock(&dev->lock);
	return 0;
}

int waveOutClose(wave_dev *dev)
{
	waveOutReset(dev);
	pthread_mutex_lock(&dev->lock);
	dev->closing = 1;
	pthread_cond_signal(&dev->cond);
	pthread_mutex_unlock(&dev->lock);
	pthread_join(dev->thread, NULL);
	free(dev);
	return 0;
}
