/* Stand-in for the two Kernel32.dll counters that LinearProgramming's PrecisionTimer imports,
   which Mono does not have (LinearProgramming.dll.config maps Kernel32.dll to this library).
   The counter is the monotonic clock in nanoseconds, so the frequency is 10^9 per second. */
#include <time.h>

int QueryPerformanceCounter(long long *value)
{
    struct timespec now;
    if (clock_gettime(CLOCK_MONOTONIC, &now) != 0) return 0;
    *value = (long long)now.tv_sec * 1000000000LL + now.tv_nsec;
    return 1;
}

int QueryPerformanceFrequency(long long *value)
{
    *value = 1000000000LL;
    return 1;
}
