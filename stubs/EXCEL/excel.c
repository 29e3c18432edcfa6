/* Stand-in for Microsoft Excel: a native process named EXCEL (so that Mono's process list shows
   that name) that runs until it is ended. DrareRix waits for it to end and starts it again. */
#include <unistd.h>

int main(void)
{
    for (;;)
        pause();
    return 0;
}
