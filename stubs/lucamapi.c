/*
 * Stand-in for the camera driver (lucamapi.dll) and the cameras behind it.
 * It is not the driver: it simulates cameras listed in a text file so that
 * Quabevel and GetRanges run on a machine without cameras.
 *
 * Cameras: the file named by LUCAMAPI_CAMERAS, one camera a line:
 *     <usb2|gige> <camera id> <serial number>
 * Each open camera has a property table, a frame format and rate, streaming
 * and fast-frame state and a permanent buffer. It watches a simple simulated
 * scene: a grey-green subject under a light whose channels are SCENE_R/G/B.
 *
 * Build: gcc -shared -fPIC -o liblucamapi.so lucamapi.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Codes shared with Quabevel.USB.dll (dll.cs) */
enum { NoError, NoSuchIndex, InvalidHandle, PropertyUnsupported, OutOfRange, ReadOnly, InvalidParameter, InvalidState };
enum { USE = 1, AUTO = 2 };
enum { IF_USB2 = 1, IF_GIGE = 2 };
enum { PF_8, PF_16, PF_24, PF_32, PF_48 };
enum {
    P_EXPOSURE = 1, P_BRIGHTNESS, P_CONTRAST, P_GAMMA, P_HUE, P_SATURATION, P_DIGITAL_GAIN,
    P_DIGITAL_RED_GAIN, P_DIGITAL_GREEN_GAIN, P_DIGITAL_BLUE_GAIN, P_MAX_WIDTH, P_MAX_HEIGHT,
    P_GAIN, P_RED_GAIN, P_GREEN1_GAIN, P_GREEN2_GAIN, P_BLUE_GAIN, P_VIDEO_KNEE, P_VIDEO_KNEE2,
    P_VIDEO_TRIGGER, P_THRESHOLD, P_THRESHOLD_HIGH, P_THRESHOLD_LOW, P_BLACK_LEVEL,
    P_SNAPSHOT_EXPOSURE, P_SNAPSHOT_GAIN, P_SNAPSHOT_RED_GAIN, P_SNAPSHOT_GREEN1_GAIN,
    P_SNAPSHOT_GREEN2_GAIN, P_SNAPSHOT_BLUE_GAIN, P_SNAPSHOT_DELAY, P_TRIGGER, P_STROBE_HI_DUR,
    P_SHUTTER_TYPE, P_SNAPSHOT_EXPOSURE0, P_SNAPSHOT_EXPOSURE1, P_SNAPSHOT_EXPOSURE2,
    P_SHARPNESS, P_IRIS, P_FOCUS, P_DEMOSAIC_METHOD, P_COLOR_CORRECTION_MATRIX, P_COLOR_FORMAT,
    P_ABS_FOCUS, P_AE_TARGET, P_AE_MAX_EXP_TIME, P_AE_MAX_GAIN_VALUE, P_TIME_STAMP,
    P_TEMPERATURE, P_TEMPERATURE2, P_LIGHT_FREQUENCY, P_LUMINANCE
    /* the other codes of dll.LucamProperty are absent on these cameras */
};

typedef struct { int cameraId, serialNumber, firmware, fpga, api, driver; } LucamVersion;
typedef struct { int xOffset, yOffset, width, height, pixelFormat; } LucamFrameFormat;
typedef struct { int size, width, height, pixelFormat, imageSize, reserved[8]; } LucamImageFormat;
typedef struct { float exposure, gain, gainRed, gainBlue, gainGreen1, gainGreen2; LucamFrameFormat format; } LucamSnapshot;

typedef struct { int code; float value, min, max, def; unsigned caps, flags; int readOnly; } Property;

static const Property PROPERTIES[] = {
    /* code                     value   min     max    default caps      flags ro */
    { P_EXPOSURE,               10,     0.05f,  1000,  10,     USE|AUTO, 0,    0 },
    { P_BRIGHTNESS,             1,      0,      4,     1,      USE,      0,    0 },
    { P_CONTRAST,               1,      0,      4,     1,      USE,      0,    0 },
    { P_GAMMA,                  1,      0.25f,  4,     1,      USE,      0,    0 },
    { P_HUE,                    0,      -180,   180,   0,      USE,      0,    0 },
    { P_SATURATION,             1,      0,      4,     1,      USE,      0,    0 },
    { P_DIGITAL_GAIN,           1,      0,      4,     1,      USE,      0,    0 },
    { P_DIGITAL_RED_GAIN,       1,      0,      4,     1,      USE,      0,    0 },
    { P_DIGITAL_GREEN_GAIN,     1,      0,      4,     1,      USE,      0,    0 },
    { P_DIGITAL_BLUE_GAIN,      1,      0,      4,     1,      USE,      0,    0 },
    { P_MAX_WIDTH,              1280,   1280,   1280,  1280,   0,        0,    1 },
    { P_MAX_HEIGHT,             1024,   1024,   1024,  1024,   0,        0,    1 },
    { P_GAIN,                   1,      0.5f,   16,    1,      USE|AUTO, 0,    0 },
    { P_RED_GAIN,               1,      0.25f,  8,     1,      USE,      0,    0 },
    { P_GREEN1_GAIN,            1,      0.25f,  8,     1,      USE,      0,    0 },
    { P_GREEN2_GAIN,            1,      0.25f,  8,     1,      USE,      0,    0 },
    { P_BLUE_GAIN,              1,      0.25f,  8,     1,      USE,      0,    0 },
    { P_VIDEO_TRIGGER,          0,      0,      1,     0,      USE,      0,    0 },
    { P_BLACK_LEVEL,            0,      0,      255,   0,      USE,      0,    0 },
    { P_SNAPSHOT_EXPOSURE,      10,     0.05f,  1000,  10,     USE,      0,    0 },
    { P_SNAPSHOT_GAIN,          1,      0.5f,   16,    1,      USE,      0,    0 },
    { P_SNAPSHOT_RED_GAIN,      1,      0.25f,  8,     1,      USE,      0,    0 },
    { P_SNAPSHOT_GREEN1_GAIN,   1,      0.25f,  8,     1,      USE,      0,    0 },
    { P_SNAPSHOT_GREEN2_GAIN,   1,      0.25f,  8,     1,      USE,      0,    0 },
    { P_SNAPSHOT_BLUE_GAIN,     1,      0.25f,  8,     1,      USE,      0,    0 },
    { P_SNAPSHOT_DELAY,         0,      0,      1000,  0,      USE,      0,    0 },
    { P_TRIGGER,                0,      0,      1,     0,      USE,      0,    0 },
    { P_STROBE_HI_DUR,          0,      0,      100,   0,      USE,      0,    0 },
    { P_SHUTTER_TYPE,           0,      0,      1,     0,      USE,      0,    0 },
    { P_SHARPNESS,              0,      0,      4,     0,      USE,      0,    0 },
    { P_DEMOSAIC_METHOD,        2,      0,      4,     2,      USE,      0,    0 },
    { P_COLOR_CORRECTION_MATRIX,1,      0,      4,     1,      USE,      0,    0 },
    { P_COLOR_FORMAT,           0,      0,      0,     0,      USE,      USE,  1 }, /* USE: little endian */
    { P_AE_TARGET,              128,    0,      255,   128,    USE,      0,    0 },
    { P_AE_MAX_EXP_TIME,        500,    1,      1000,  500,    USE,      0,    0 },
    { P_AE_MAX_GAIN_VALUE,      8,      1,      16,    8,      USE,      0,    0 },
    { P_TIME_STAMP,             0,      0,      1,     0,      USE,      0,    0 },
    { P_TEMPERATURE,            35,     -40,    125,   35,     0,        0,    1 },
    { P_LIGHT_FREQUENCY,        0,      0,      2,     0,      USE,      0,    0 },
    { P_LUMINANCE,              0,      0,      255,   0,      0,        0,    1 }, /* measured */
};
#define NPROP (int)(sizeof PROPERTIES / sizeof PROPERTIES[0])

static const float FRAME_RATES[] = { 1.875f, 3.75f, 7.5f, 15, 30 };
#define NRATES (int)(sizeof FRAME_RATES / sizeof FRAME_RATES[0])

/* The scene: channel levels per ms of exposure at gain 1, as a fraction of full scale */
#define LIGHT 0.05f
#define SCENE_R 0.5f
#define SCENE_G 0.8f
#define SCENE_B 0.4f
#define SCENE_LUMA ((SCENE_R + 2 * SCENE_G + SCENE_B) / 4)

#define MAX_CAMERAS 16
#define PERMANENT_BUFFER_SIZE 2048
#define MAX_SYNC 8
#define MAX_SYNC_CAMERAS 2

typedef struct {
    int iface, id, serial, open;
    Property props[NPROP];
    LucamFrameFormat format;
    float rate;
    int streaming, fastFrames;
    unsigned lastError;
    unsigned char permanent[PERMANENT_BUFFER_SIZE];
} Camera;

typedef struct { int active, count, handles[MAX_SYNC_CAMERAS]; LucamSnapshot settings[MAX_SYNC_CAMERAS]; } Sync;

static Camera cameras[MAX_CAMERAS];
static int numListed = -1;
static int selectedInterface = IF_USB2;
static unsigned lastError;
static Sync syncs[MAX_SYNC];

static void loadCameras(void)
{
    const char *path = getenv("LUCAMAPI_CAMERAS");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[256], name[16];
    numListed = 0;
    if (!f) return;
    while (numListed < MAX_CAMERAS && fgets(line, sizeof line, f)) {
        Camera *c = &cameras[numListed];
        if (line[0] == '#' || sscanf(line, "%15s %d %d", name, &c->id, &c->serial) != 3) continue;
        if (strcmp(name, "usb2") == 0) c->iface = IF_USB2;
        else if (strcmp(name, "gige") == 0) c->iface = IF_GIGE;
        else continue;
        numListed++;
    }
    fclose(f);
}

static int fail(Camera *c, unsigned error)
{
    lastError = error;
    if (c) c->lastError = error;
    return 0;
}

/* The camera of an open handle, or NULL; a handle is the camera's slot + 1 */
static Camera *opened(int h)
{
    if (numListed < 0) loadCameras();
    return h >= 1 && h <= numListed && cameras[h - 1].open ? &cameras[h - 1] : NULL;
}

static Camera *camera(int h)
{
    Camera *c = opened(h);
    if (!c) fail(NULL, InvalidHandle);
    return c;
}

static Property *property(Camera *c, int code)
{
    for (int i = 0; i < NPROP; i++)
        if (c->props[i].code == code) return &c->props[i];
    fail(c, PropertyUnsupported);
    return NULL;
}

static float value(Camera *c, int code) { return property(c, code)->value; }

static float clamp(float v, float lo, float hi) { return v < lo ? lo : v > hi ? hi : v; }

static void powerOn(Camera *c)
{
    memcpy(c->props, PROPERTIES, sizeof PROPERTIES);
    c->format.xOffset = c->format.yOffset = 0;
    c->format.width = (int)value(c, P_MAX_WIDTH);
    c->format.height = (int)value(c, P_MAX_HEIGHT);
    c->format.pixelFormat = PF_8;
    c->rate = 15;
    c->streaming = c->fastFrames = 0;
    c->lastError = NoError;
}

static int validFormat(Camera *c, const LucamFrameFormat *f)
{
    return f->pixelFormat >= PF_8 && f->pixelFormat <= PF_48 && f->xOffset >= 0 && f->yOffset >= 0
        && f->width > 0 && f->height > 0 && f->xOffset + f->width <= (int)value(c, P_MAX_WIDTH)
        && f->yOffset + f->height <= (int)value(c, P_MAX_HEIGHT);
}

static int validRegion(const LucamFrameFormat *f, int x, int y, int width, int height)
{
    return x >= 0 && y >= 0 && width > 0 && height > 0 && x + width <= f->width && y + height <= f->height;
}

static int bytesPerPixel(int pf) { return pf == PF_8 ? 1 : pf == PF_16 ? 2 : pf == PF_24 ? 3 : pf == PF_32 ? 4 : 6; }

/* Mean scene level (0..255) that the sensor sees at the current video exposure and gain */
static float luminance(Camera *c)
{
    return clamp(255 * SCENE_LUMA * LIGHT * value(c, P_EXPOSURE) * value(c, P_GAIN), 0, 255);
}

static void version(const Camera *c, LucamVersion *v)
{
    v->cameraId = c->id;
    v->serialNumber = c->serial;
    v->firmware = 102;
    v->fpga = 201;
    v->api = 500;
    v->driver = c->iface == IF_GIGE ? 300 : 200;
}

static Camera *listed(int index)
{
    for (int i = 0; i < numListed; i++)
        if (cameras[i].iface == selectedInterface && --index == 0) return &cameras[i];
    return NULL;
}

int LucamNumCameras(void)
{
    int n = 0, busy = 0;
    /* while no camera is open, cameras added to or removed from the file are picked up */
    for (int i = 0; i < numListed; i++) busy |= cameras[i].open;
    if (!busy) loadCameras();
    while (listed(n + 1)) n++;
    return n;
}

int LucamEnumCameras(LucamVersion *list, int count)
{
    int n = 0;
    Camera *c;
    if (numListed < 0) loadCameras();
    if (!list) return fail(NULL, InvalidParameter);
    for (; n < count && (c = listed(n + 1)); n++)
        version(c, &list[n]);
    return n;
}

int LucamSelectExternInterface(int iface)
{
    if (numListed < 0) loadCameras();
    if (iface != IF_USB2 && iface != IF_GIGE) return fail(NULL, InvalidParameter);
    for (int i = 0; i < numListed; i++)
        if (cameras[i].open) return fail(NULL, InvalidState);
    selectedInterface = iface;
    return 1;
}

int LucamCameraOpen(int index)
{
    Camera *c;
    if (numListed < 0) loadCameras();
    if (index < 1 || !(c = listed(index))) return fail(NULL, NoSuchIndex);
    if (c->open) return fail(NULL, InvalidState);
    powerOn(c);
    c->open = 1;
    return (int)(c - cameras) + 1;
}

int LucamCameraClose(int h)
{
    Camera *c = camera(h);
    if (!c) return 0;
    c->open = c->streaming = c->fastFrames = 0;
    return 1;
}

int LucamCameraReset(int h)
{
    Camera *c = camera(h);
    if (!c) return 0;
    powerOn(c);
    return 1;
}

int LucamQueryVersion(int h, LucamVersion *v)
{
    Camera *c = camera(h);
    if (!c) return 0;
    version(c, v);
    return 1;
}

unsigned LucamGetLastError(void) { return lastError; }

unsigned LucamGetLastErrorForCamera(int h)
{
    Camera *c = opened(h);
    return c ? c->lastError : InvalidHandle;
}

int LucamGetTruePixelDepth(int h, int *depth)
{
    Camera *c = camera(h);
    if (!c) return 0;
    /* 16 and 48 bit formats carry the sensor's 12 bits, the others 8 */
    *depth = c->format.pixelFormat == PF_16 || c->format.pixelFormat == PF_48 ? 12 : 8;
    return 1;
}

int LucamGetFormat(int h, LucamFrameFormat *format, float *rate)
{
    Camera *c = camera(h);
    if (!c) return 0;
    *format = c->format;
    *rate = c->rate;
    return 1;
}

int LucamSetFormat(int h, const LucamFrameFormat *format, float rate)
{
    Camera *c = camera(h);
    int best = 0;
    if (!c) return 0;
    if (!format || !validFormat(c, format) || rate <= 0) return fail(c, InvalidParameter);
    for (int i = 1; i < NRATES; i++)
        if ((FRAME_RATES[i] - rate) * (FRAME_RATES[i] - rate) < (FRAME_RATES[best] - rate) * (FRAME_RATES[best] - rate)) best = i;
    c->format = *format;
    c->rate = FRAME_RATES[best];
    return 1;
}

int LucamGetVideoImageFormat(int h, LucamImageFormat *image)
{
    Camera *c = camera(h);
    if (!c) return 0;
    if (!image || image->size != (int)sizeof(LucamImageFormat)) return fail(c, InvalidParameter);
    image->width = c->format.width;
    image->height = c->format.height;
    image->pixelFormat = c->format.pixelFormat;
    image->imageSize = c->format.width * c->format.height * bytesPerPixel(c->format.pixelFormat);
    return 1;
}

int LucamEnumAvailableFrameRates(int h, int count, float *rates)
{
    Camera *c = camera(h);
    if (!c) return 0;
    for (int i = 0; rates && i < count && i < NRATES; i++) rates[i] = FRAME_RATES[i];
    return NRATES;
}

int LucamGetProperty(int h, int code, float *v, unsigned *flags)
{
    Camera *c = camera(h);
    Property *p = c ? property(c, code) : NULL;
    if (!p) return 0;
    if (code == P_LUMINANCE) p->value = luminance(c);
    *v = p->value;
    *flags = p->flags;
    return 1;
}

int LucamSetProperty(int h, int code, float v, unsigned flags)
{
    Camera *c = camera(h);
    Property *p = c ? property(c, code) : NULL;
    if (!p) return 0;
    if (p->readOnly) return fail(c, ReadOnly);
    if (v < p->min || v > p->max) return fail(c, OutOfRange);
    if (flags & ~p->caps) return fail(c, InvalidParameter);
    p->value = v;
    p->flags = flags;
    return 1;
}

int LucamPropertyRange(int h, int code, float *min, float *max, float *def, unsigned *caps)
{
    Camera *c = camera(h);
    Property *p = c ? property(c, code) : NULL;
    if (!p) return 0;
    *min = p->min;
    *max = p->max;
    *def = p->def;
    *caps = p->caps;
    return 1;
}

int LucamStreamVideoControl(int h, int mode, int hWnd)
{
    Camera *c = camera(h);
    (void)hWnd; /* nothing is displayed */
    if (!c) return 0;
    if (mode != 0 && mode != 1) return fail(c, InvalidParameter);
    if (mode == 0 && !c->streaming) return fail(c, InvalidState);
    c->streaming = mode;
    return 1;
}

int LucamEnableFastFrames(int h, LucamSnapshot *settings)
{
    Camera *c = camera(h);
    if (!c) return 0;
    if (!settings || !validFormat(c, &settings->format) || settings->exposure <= 0 || settings->gain <= 0)
        return fail(c, InvalidParameter);
    if (c->fastFrames) return fail(c, InvalidState);
    c->fastFrames = 1;
    return 1;
}

int LucamDisableFastFrames(int h)
{
    Camera *c = camera(h);
    if (!c) return 0;
    if (!c->fastFrames) return fail(c, InvalidState);
    c->fastFrames = 0;
    return 1;
}

/* The one-shot automatics measure the video stream: without it they have nothing to measure */
static Camera *measuring(int h, int x, int y, int width, int height)
{
    Camera *c = camera(h);
    if (!c) return NULL;
    if (!c->streaming) { fail(c, PropertyUnsupported); return NULL; }
    if (!validRegion(&c->format, x, y, width, height)) { fail(c, InvalidParameter); return NULL; }
    return c;
}

int LucamOneShotAutoWhiteBalance(int h, int x, int y, int width, int height)
{
    Camera *c = measuring(h, x, y, width, height);
    Property *red, *blue;
    if (!c) return 0;
    red = property(c, P_RED_GAIN);
    blue = property(c, P_BLUE_GAIN);
    /* red and blue are made to match green */
    red->value = clamp(value(c, P_GREEN1_GAIN) * SCENE_G / SCENE_R, red->min, red->max);
    blue->value = clamp(value(c, P_GREEN1_GAIN) * SCENE_G / SCENE_B, blue->min, blue->max);
    return 1;
}

int LucamOneShotAutoExposure(int h, int target, int x, int y, int width, int height)
{
    Camera *c = measuring(h, x, y, width, height);
    Property *exposure, *aeTarget;
    if (!c) return 0;
    aeTarget = property(c, P_AE_TARGET);
    if (target < aeTarget->min || target > aeTarget->max) return fail(c, OutOfRange);
    exposure = property(c, P_EXPOSURE);
    /* the exposure at which the scene's luminance reaches the target */
    exposure->value = clamp(target / (255 * SCENE_LUMA * LIGHT * value(c, P_GAIN)),
                            exposure->min, value(c, P_AE_MAX_EXP_TIME));
    return 1;
}

/* Channel of a Bayer site: rows R G R G ..., then G B G B ... */
static int site(int x, int y) { return (y & 1) ? ((x & 1) ? 2 : 1) : ((x & 1) ? 1 : 0); }

int LucamAdjustWhiteBalanceFromSnapshot(int h, LucamSnapshot *s, const unsigned char *data, float redOverGreen,
                                        float blueOverGreen, int x, int y, int width, int height)
{
    Camera *c = camera(h);
    double sum[3] = { 0, 0, 0 }, n[3] = { 0, 0, 0 };
    Property *red, *blue;
    if (!c) return 0;
    if (!s || !data || (s->format.pixelFormat != PF_8 && s->format.pixelFormat != PF_16)
        || !validRegion(&s->format, x, y, width, height))
        return fail(c, InvalidParameter);
    for (int j = y; j < y + height; j++)
        for (int i = x; i < x + width; i++) {
            long at = (long)j * s->format.width + i;
            sum[site(i, j)] += s->format.pixelFormat == PF_8 ? data[at] : data[2 * at] | data[2 * at + 1] << 8;
            n[site(i, j)]++;
        }
    if (sum[0] == 0 || sum[1] == 0 || sum[2] == 0) return fail(c, InvalidParameter);
    /* red and blue gains that bring their channel's mean to green's */
    red = property(c, P_SNAPSHOT_RED_GAIN);
    blue = property(c, P_SNAPSHOT_BLUE_GAIN);
    s->gainRed = red->value = clamp((float)(redOverGreen * sum[1] / n[1] / (sum[0] / n[0])), red->min, red->max);
    s->gainBlue = blue->value = clamp((float)(blueOverGreen * sum[1] / n[1] / (sum[2] / n[2])), blue->min, blue->max);
    return 1;
}

/* The part of an open camera's permanent buffer that a read or write covers, or NULL */
static unsigned char *permanentPart(int h, const void *data, int offset, int length)
{
    Camera *c = camera(h);
    if (!c) return NULL;
    if (!data) { fail(c, InvalidParameter); return NULL; }
    if (offset < 0 || length < 0 || offset + length > PERMANENT_BUFFER_SIZE) { fail(c, OutOfRange); return NULL; }
    return c->permanent + offset;
}

int LucamPermanentBufferRead(int h, unsigned char *data, int offset, int length)
{
    unsigned char *part = permanentPart(h, data, offset, length);
    if (!part) return 0;
    memcpy(data, part, length);
    return 1;
}

int LucamPermanentBufferWrite(int h, const unsigned char *data, int offset, int length)
{
    unsigned char *part = permanentPart(h, data, offset, length);
    if (!part) return 0;
    memcpy(part, data, length);
    return 1;
}

int LucamEnableSynchronousSnapshots(int count, const int *handles, LucamSnapshot **settings)
{
    Sync *s = NULL;
    if (count < 1 || count > MAX_SYNC_CAMERAS || !handles || !settings) return fail(NULL, InvalidParameter);
    for (int i = 0; i < count; i++) {
        Camera *c = camera(handles[i]);
        if (!c) return 0;
        if (!settings[i] || !validFormat(c, &settings[i]->format) || (i > 0 && handles[i] == handles[0]))
            return fail(c, InvalidParameter);
    }
    for (int i = 0; i < MAX_SYNC && !s; i++)
        if (!syncs[i].active) s = &syncs[i];
    if (!s) return fail(NULL, InvalidState);
    s->active = 1;
    s->count = count;
    for (int i = 0; i < count; i++) {
        s->handles[i] = handles[i];
        s->settings[i] = *settings[i];
    }
    return (int)(s - syncs) + 1;
}

static Sync *syncOf(int syncHandle)
{
    if (syncHandle < 1 || syncHandle > MAX_SYNC || !syncs[syncHandle - 1].active) { fail(NULL, InvalidHandle); return NULL; }
    return &syncs[syncHandle - 1];
}

/* One frame of the scene as the settings expose it: raw Bayer for 8 and 16 bits, BGR(A) for colour */
static void expose(const LucamSnapshot *s, unsigned char *out)
{
    const LucamFrameFormat *f = &s->format;
    int pf = f->pixelFormat, wide = pf == PF_16 || pf == PF_48, full = wide ? 4095 : 255;
    int channels = pf == PF_8 || pf == PF_16 ? 1 : pf == PF_32 ? 4 : 3;
    float level[4];
    level[0] = SCENE_R * s->gainRed;
    level[1] = SCENE_G * s->gainGreen1;
    level[2] = SCENE_B * s->gainBlue;
    level[3] = SCENE_G * s->gainGreen2;
    for (int y = 0; y < f->height; y++)
        for (int x = 0; x < f->width; x++)
            for (int k = 0; k < channels; k++) {
                int channel = channels == 1 ? (site(x, y) == 1 && (y & 1) ? 3 : site(x, y)) : k == 3 ? -1 : 2 - k;
                float v = channel < 0 ? full : clamp(full * level[channel] * LIGHT * s->exposure * s->gain, 0, full);
                long at = ((long)y * f->width + x) * channels + k;
                if (wide) { out[2 * at] = (int)v & 0xff; out[2 * at + 1] = (int)v >> 8; }
                else out[at] = (unsigned char)v;
            }
}

int LucamTakeSynchronousSnapshots(int syncHandle, unsigned char **buffers)
{
    Sync *s = syncOf(syncHandle);
    if (!s) return 0;
    if (!buffers) return fail(NULL, InvalidParameter);
    for (int i = 0; i < s->count; i++) {
        if (!camera(s->handles[i])) return 0;
        if (!buffers[i]) return fail(NULL, InvalidParameter);
    }
    for (int i = 0; i < s->count; i++) expose(&s->settings[i], buffers[i]);
    return 1;
}

int LucamDisableSynchronousSnapshots(int syncHandle)
{
    Sync *s = syncOf(syncHandle);
    if (!s) return 0;
    s->active = 0;
    return 1;
}
