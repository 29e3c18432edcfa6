/* Stand-in for Windows' user32.dll: Mono loads it as libuser32.so. It exports the functions that
   DrareRix imports (Program.SetProcessDPIAware and ForegroundWindow's calls); there are no Win32
   windows here, so each one answers success and changes nothing. */
#include <stdint.h>

int SetProcessDPIAware(void) { return 1; }
int SetForegroundWindow(void *hWnd) { return 1; }
void *GetForegroundWindow(void) { return 0; }
uint32_t GetWindowThreadProcessId(void *hWnd, uint32_t *processId) { if (processId) *processId = 0; return 0; }
int AttachThreadInput(uint32_t idAttach, uint32_t idAttachTo, int attach) { return 1; }
int BringWindowToTop(void *hWnd) { return 1; }
