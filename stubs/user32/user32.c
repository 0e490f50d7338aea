/*
 * Stand-in for Windows' user32.dll under Mono on Linux, built as libuser32.so beside the
 * assemblies that call it. Only the three functions Win32.Api declares:
 * PtInRect does the real test; GetForegroundWindow has no window manager to ask and returns NULL;
 * SendMessage cannot deliver a message, so it writes one line to stderr and returns 0.
 */
#include <stdint.h>
#include <stdio.h>

typedef struct { int left, top, right, bottom; } RECT;
typedef struct { int x, y; } POINT;

int PtInRect(const RECT *rect, POINT pt)
{
    return pt.x >= rect->left && pt.x < rect->right && pt.y >= rect->top && pt.y < rect->bottom;
}

void *GetForegroundWindow(void)
{
    return NULL;
}

int SendMessage(void *hwnd, int msg, unsigned int wParam, int lParam)
{
    fprintf(stderr, "SendMessage hwnd=0x%lx msg=0x%x wParam=0x%x lParam=0x%x\n",
            (unsigned long)(uintptr_t)hwnd, (unsigned int)msg, wParam, (unsigned int)lParam);
    return 0;
}
