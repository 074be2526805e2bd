/* Stand-in for audio2pma.dll, the audio converter util/PCMConverter loads by DllImport (smm.exe.config maps
 * the name here), written from that caller: an MP3 (inCodec 7) or PCM WAV (inCodec -2) file becomes raw 8 kHz mono
 * G.711 (outCodec 0 A-law, 1 mu-law). MP3 is decoded by Debian's libavcodec. Returns Common.SUCCESS or its ERR_* codes. */
#include <libavcodec/avcodec.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define ERR_FILE_WRITE		-100
#define ERR_INFILE_OPEN		-101
#define ERR_OUTFILE_OPEN	-102
#define ERR_NO_MEMORY		-103
#define ERR_G711_ENC_INIT	-104
#define ERR_NOT_SUPPORT		-105
#define ERR_NOT_WAVE		-106

typedef struct { short *s; size_t n, cap; int rate; } pcm_t;

static int pcm_add(pcm_t *p, int v)
{
	if (p->n == p->cap) {
		short *s = realloc(p->s, (p->cap = p->cap ? p->cap * 2 : 65536) * sizeof(short));
		if (!s)
			return ERR_NO_MEMORY;
		p->s = s;
	}
	p->s[p->n++] = (short)(v > 32767 ? 32767 : v < -32768 ? -32768 : v);
	return 0;
}

static unsigned le(const unsigned char *b, int n) { return n == 2 ? b[0] | b[1] << 8 : b[0] | b[1] << 8 | b[2] << 16 | (unsigned)b[3] << 24; }

/* RIFF/WAVE with 8- or 16-bit PCM, mixed down to mono */
static int read_wav(const unsigned char *b, size_t len, pcm_t *p)
{
	int ch = 0, bits = 0;
	if (len < 12 || memcmp(b, "RIFF", 4) || memcmp(b + 8, "WAVE", 4))
		return ERR_NOT_WAVE;
	for (size_t i = 12; i + 8 <= len; i += 8 + ((le(b + i + 4, 4) + 1) & ~1u)) {
		size_t sz = le(b + i + 4, 4);
		const unsigned char *d = b + i + 8;
		if (sz > len - i - 8)
			sz = len - i - 8;
		if (!memcmp(b + i, "fmt ", 4) && sz >= 16) {
			if (le(d, 2) != 1)
				return ERR_NOT_SUPPORT;
			ch = le(d + 2, 2), p->rate = le(d + 4, 4), bits = le(d + 14, 2);
		} else if (!memcmp(b + i, "data", 4)) {
			int w = bits / 8;
			if (ch < 1 || (w != 1 && w != 2) || p->rate < 1)
				return ERR_NOT_SUPPORT;
			for (size_t f = 0; f + (size_t)(w * ch) <= sz; f += w * ch) {
				int sum = 0;
				for (int c = 0; c < ch; c++)
					sum += w == 1 ? (d[f + c] - 128) << 8 : (short)le(d + f + c * 2, 2);
				if (pcm_add(p, sum / ch))
					return ERR_NO_MEMORY;
			}
			return 0;
		}
	}
	return ERR_NOT_WAVE;
}

static int take_frame(AVFrame *fr, pcm_t *p)
{
	int ch = fr->ch_layout.nb_channels, planar = av_sample_fmt_is_planar(fr->format);
	p->rate = fr->sample_rate;
	for (int i = 0; i < fr->nb_samples; i++) {
		double sum = 0;
		for (int c = 0; c < ch; c++) {
			const uint8_t *d = fr->extended_data[planar ? c : 0];
			int k = planar ? i : i * ch + c;
			switch (fr->format) {
			case AV_SAMPLE_FMT_FLT: case AV_SAMPLE_FMT_FLTP: sum += ((const float *)d)[k] * 32767.0; break;
			case AV_SAMPLE_FMT_S16: case AV_SAMPLE_FMT_S16P: sum += ((const short *)d)[k]; break;
			case AV_SAMPLE_FMT_S32: case AV_SAMPLE_FMT_S32P: sum += ((const int *)d)[k] / 65536.0; break;
			default: return ERR_NOT_SUPPORT;
			}
		}
		if (pcm_add(p, (int)(sum / ch)))
			return ERR_NO_MEMORY;
	}
	return 0;
}

static int read_mp3(const unsigned char *b, size_t len, pcm_t *p)
{
	const AVCodec *codec = avcodec_find_decoder(AV_CODEC_ID_MP3);
	AVCodecParserContext *parser = codec ? av_parser_init(codec->id) : NULL;
	AVCodecContext *ctx = codec ? avcodec_alloc_context3(codec) : NULL;
	AVPacket *pkt = av_packet_alloc();
	AVFrame *fr = av_frame_alloc();
	int rc = ERR_NOT_SUPPORT;
	if (parser && ctx && pkt && fr && avcodec_open2(ctx, codec, NULL) == 0) {
		rc = 0;
		uint8_t *buf = av_mallocz(len + AV_INPUT_BUFFER_PADDING_SIZE);
		memcpy(buf, b, len);
		for (size_t off = 0; rc == 0;) {
			int used = av_parser_parse2(parser, ctx, &pkt->data, &pkt->size, buf + off, (int)(len - off), AV_NOPTS_VALUE, AV_NOPTS_VALUE, 0);
			if (used < 0)
				break;
			off += used;
			if (pkt->size && avcodec_send_packet(ctx, pkt) == 0)
				while (rc == 0 && avcodec_receive_frame(ctx, fr) == 0)
					rc = take_frame(fr, p);
			if (off >= len && !pkt->size)
				break;
		}
		av_free(buf);
		if (rc == 0 && p->n == 0)
			rc = ERR_NOT_SUPPORT;
	}
	av_frame_free(&fr);
	av_packet_free(&pkt);
	avcodec_free_context(&ctx);
	if (parser)
		av_parser_close(parser);
	return rc;
}

static unsigned char ulaw(int s)
{
	int sign = s < 0 ? 0x80 : 0, seg = 0;
	s = (s < 0 ? -s : s) + 132;
	if (s > 32767)
		s = 32767;
	for (int v = s >> 7; v > 1 && seg < 7; v >>= 1)
		seg++;
	return (unsigned char)~(sign | seg << 4 | ((s >> (seg + 3)) & 0x0f));
}

static unsigned char alaw(int s)
{
	int mask = 0xD5, seg = 0;
	s >>= 3;
	if (s < 0)
		mask = 0x55, s = -s - 1;
	for (int v = s >> 5; v > 0; v >>= 1)
		seg++;
	return (unsigned char)(((seg << 4) | ((s >> (seg < 2 ? 1 : seg)) & 0x0f)) ^ mask);
}

int audio2pma(const char *inPath, const char *outPath, int inCodec, int outCodec, int pma, int sampleRate, int channel)
{
	pcm_t p = { 0 };
	int rate = sampleRate > 0 ? sampleRate : 8000, rc;
	if ((inCodec != 7 && inCodec != -2) || (outCodec != 0 && outCodec != 1) || pma != 0)
		return ERR_NOT_SUPPORT;

	FILE *in = fopen(inPath, "rb");
	if (!in)
		return ERR_INFILE_OPEN;
	fseek(in, 0, SEEK_END);
	long len = ftell(in);
	unsigned char *b = malloc(len > 0 ? len : 1);
	rewind(in);
	if (!b) {
		fclose(in);
		return ERR_NO_MEMORY;
	}
	size_t got = fread(b, 1, len > 0 ? len : 0, in);
	fclose(in);
	rc = inCodec == 7 ? read_mp3(b, got, &p) : read_wav(b, got, &p);
	free(b);
	if (rc) {
		free(p.s);
		return rc;
	}

	FILE *out = fopen(outPath, "wb");
	if (!out) {
		free(p.s);
		return ERR_OUTFILE_OPEN;
	}
	/* linear interpolation from the source rate to the output rate */
	size_t n = (size_t)((double)p.n * rate / p.rate);
	for (size_t i = 0; i < n && rc == 0; i++) {
		double x = (double)i * p.rate / rate;
		size_t k = (size_t)x;
		double s = k + 1 < p.n ? p.s[k] + (p.s[k + 1] - p.s[k]) * (x - k) : p.s[p.n - 1];
		if (fputc(outCodec == 1 ? ulaw((int)s) : alaw((int)s), out) == EOF)
			rc = ERR_FILE_WRITE;
	}
	if (fclose(out) != 0 && rc == 0)
		rc = ERR_FILE_WRITE;
	free(p.s);
	return rc;
}
