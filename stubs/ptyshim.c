/* Test shim: Mono's SerialPort uses modem-line ioctls that a pseudo-terminal refuses, and glibc's
 * tcsetattr fails on a pty that drops the parity bit. Loaded with LD_PRELOAD, this lets both
 * succeed on a pty (TIOCMGET reads 0), so the program opens the stand-in board's port at any
 * setting. Every other call goes to the real functions. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

static int (*real_ioctl)(int, unsigned long, void *);

static int is_pty(int fd)
{
    int lines;
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    return real_ioctl(fd, TIOCMGET, &lines) < 0 && errno == ENOTTY;
}

int ioctl(int fd, unsigned long request, ...)
{
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc < 0 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}

int tcsetattr(int fd, int action, const struct termios *t)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    int rc = real_tcsetattr(fd, action, t);
    if (rc < 0 && errno == EINVAL && is_pty(fd))
        return 0;
    return rc;
}
