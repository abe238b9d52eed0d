/*
 * Stand-in for the modem lines (DTR, RTS, CTS, DSR, CD, RI) of a serial port when the "port" is a
 * pseudo terminal, e.g. one end of `socat pty,raw,echo=0 pty,raw,echo=0` playing an instrument.
 * A pty has no modem lines, so the kernel answers TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with ENOTTY
 * and Mono's SerialPort.Open() fails ("Inappropriate ioctl for device"). Preloaded into the
 * process (LD_PRELOAD=libSerialPtyDevice.so), this library passes every ioctl to the real one and
 * answers only those four requests itself when the real call fails with ENOTTY, keeping the line
 * bits in one variable per process. Any other failure is reported unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

static int modem_lines;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);

    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY || arg == NULL)
        return result;

    switch (request) {
    case TIOCMGET:
        *(int *)arg = modem_lines;
        return 0;
    case TIOCMSET:
        modem_lines = *(int *)arg;
        return 0;
    case TIOCMBIS:
        modem_lines |= *(int *)arg;
        return 0;
    case TIOCMBIC:
        modem_lines &= ~*(int *)arg;
        return 0;
    default:
        return result;
    }
}
