/*
 * Stand-in for a serial line's modem-control lines, for the tests only: a socat pty has no
 * DTR/RTS/CTS, and Mono's SerialPort.Open fails when the line ioctls answer ENOTTY. Preloaded
 * (LD_PRELOAD) into the test host, this makes TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC succeed on such
 * a pty (reading all lines as low) and passes every other ioctl through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET
            || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
