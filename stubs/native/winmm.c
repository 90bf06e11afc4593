/* Stands in for winmm.dll (Windows multimedia timer): timeGetTime, milliseconds since boot. */
#include <time.h>

unsigned int timeGetTime(void)
{
	struct timespec ts;

	clock_gettime(CLOCK_MONOTONIC, &ts);
	return (unsigned int)(ts.tv_sec * 1000ULL + ts.tv_nsec / 1000000);
}
