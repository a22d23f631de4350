/*
 * Заглушка для работы с псевдотерминалом вместо настоящего COM-порта (не часть программы).
 * Подгружается через LD_PRELOAD только при запуске на псевдотерминале (stubs/with-device).
 * Mono при открытии SerialPort выставляет DTR и RTS запросами TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC,
 * которые псевдотерминал отвергает. Здесь такие запросы считаются выполненными.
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
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return result;
}
