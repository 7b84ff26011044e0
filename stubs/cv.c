/*
 * Stand-in for the USH device's native cv_* library: only the calls that ushwbf and
 * USH_Managed.API reach. The device is a folder named by the environment variable CV_DEVICE,
 * its state plain text files:
 *   smartcard, radio, fingerprint, wbdi  written 1 or 0 by the cv_enable_* calls;
 *   ush_ver                               "NAME:value" lines, read by cv_get_ush_ver;
 *   status                                "NAME:value" lines, read by cv_get_status type 0;
 *   tpm                                   0 or 1, read by cv_get_status type 1.
 * Built with: cc -shared -fPIC -o libcv.so cv.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>

typedef unsigned int cv_status;

#define CV_SUCCESS 0
#define CV_FAILURE 1
#define CV_INVALID_HANDLE 2
#define CV_NO_DEVICE 3

/* Size of the device status text buffer of cv_get_status type 0; API.cs names the same size. */
#define CV_STATUS_TEXT_SIZE 4096

#define CV_MAX_SESSIONS 16

static unsigned int open_handles[CV_MAX_SESSIONS];
static unsigned int next_handle = 1;

/* The slot that holds an open handle, or NULL; with handle 0, a free slot. */
static unsigned int *find_slot(unsigned int handle)
{
    for (int i = 0; i < CV_MAX_SESSIONS; i++)
        if (open_handles[i] == handle)
            return &open_handles[i];
    return NULL;
}

static int is_open(unsigned int handle)
{
    return handle != 0 && find_slot(handle) != NULL;
}

static int device_path(const char *name, char *path, size_t size)
{
    const char *dir = getenv("CV_DEVICE");
    if (dir == NULL || *dir == '\0')
        return 0;
    return snprintf(path, size, "%s/%s", dir, name) < (int)size;
}

/* Reads the device file into buffer, NUL-terminated, at most size bytes in all. */
static cv_status read_text(const char *name, unsigned int size, char *buffer)
{
    char path[4096];
    if (size == 0 || !device_path(name, path, sizeof path))
        return CV_FAILURE;
    FILE *file = fopen(path, "rb");
    if (file == NULL)
        return CV_FAILURE;
    size_t length = fread(buffer, 1, size - 1, file);
    buffer[length] = '\0';
    fclose(file);
    return CV_SUCCESS;
}

static cv_status write_flag(unsigned int handle, const char *name, unsigned char on)
{
    char path[4096];
    if (!is_open(handle))
        return CV_INVALID_HANDLE;
    if (!device_path(name, path, sizeof path))
        return CV_FAILURE;
    FILE *file = fopen(path, "w");
    if (file == NULL)
        return CV_FAILURE;
    int written = fputs(on ? "1" : "0", file) >= 0;
    if (fclose(file) != 0 || !written)
        return CV_FAILURE;
    return CV_SUCCESS;
}

cv_status cv_open(unsigned int flags, void *app_id, void *user_id, void *passphrase, unsigned int *handle)
{
    struct stat info;
    const char *dir = getenv("CV_DEVICE");
    (void)flags; (void)app_id; (void)user_id; (void)passphrase;
    if (dir == NULL || stat(dir, &info) != 0 || !S_ISDIR(info.st_mode))
        return CV_NO_DEVICE;
    unsigned int *slot = find_slot(0);
    if (slot == NULL)
        return CV_FAILURE;
    *slot = next_handle++;
    *handle = *slot;
    return CV_SUCCESS;
}

cv_status cv_close(unsigned int handle)
{
    if (!is_open(handle))
        return CV_INVALID_HANDLE;
    *find_slot(handle) = 0;
    return CV_SUCCESS;
}

cv_status cv_enable_smartcard(unsigned int handle, unsigned char on) { return write_flag(handle, "smartcard", on); }
cv_status cv_enable_radio(unsigned int handle, unsigned char on) { return write_flag(handle, "radio", on); }
cv_status cv_enable_fingerprint(unsigned int handle, unsigned char on) { return write_flag(handle, "fingerprint", on); }
cv_status cv_enable_wbdi(unsigned int handle, unsigned char on) { return write_flag(handle, "wbdi", on); }

cv_status cv_get_ush_ver(unsigned int handle, unsigned int size, unsigned char *buffer)
{
    if (!is_open(handle))
        return CV_INVALID_HANDLE;
    return read_text("ush_ver", size, (char *)buffer);
}

cv_status cv_get_status(unsigned int handle, unsigned int type, void *buffer)
{
    char text[16];
    if (!is_open(handle))
        return CV_INVALID_HANDLE;
    switch (type)
    {
    case 0:
        return read_text("status", CV_STATUS_TEXT_SIZE, buffer);
    case 1:
        if (read_text("tpm", sizeof text, text) != CV_SUCCESS)
            return CV_FAILURE;
        *(unsigned int *)buffer = (unsigned int)strtoul(text, NULL, 10);
        return CV_SUCCESS;
    default:
        return CV_FAILURE;
    }
}
