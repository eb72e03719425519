/*
 * Stand-in serial shim: an LD_PRELOAD library for running the program on the display stand-in's
 * pseudo-terminal. A pty has no modem lines, so the ioctls Mono's SerialPort uses for DTR/RTS
 * (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) fail there with ENOTTY and the port will not open.
 * Where the real call fails with ENOTTY or EINVAL, this makes them succeed, TIOCMGET answering 0.
 * Every other ioctl, and every descriptor where they work, goes to the real call unchanged.
 * Build: gcc -shared -fPIC -o ptyshim.so ptyshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
