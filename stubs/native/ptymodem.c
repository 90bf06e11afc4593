/* Stands in for a serial port's modem lines on a pseudo-terminal (LD_PRELOAD): TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC that a pty refuses succeed on a per-descriptor line state. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

#define MAX_FD 1024

static int lines[MAX_FD];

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
	if (result != -1 || errno != ENOTTY || fd < 0 || fd >= MAX_FD)
		return result;

	switch (request) {
	case TIOCMGET:
		*(int *)arg = lines[fd];
		return 0;
	case TIOCMSET:
		lines[fd] = *(int *)arg;
		return 0;
	case TIOCMBIS:
		lines[fd] |= *(int *)arg;
		return 0;
	case TIOCMBIC:
		lines[fd] &= ~*(int *)arg;
		return 0;
	}
	return result;
}
