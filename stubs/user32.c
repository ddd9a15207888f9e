/* Stand-in for user32, a part of Windows, built off Windows only for the tests: one window in
   front, whose text it holds. SetWindowText names it. Text is UTF-16, as CharSet.Unicode passes
   it. */
#include <stdint.h>

static uint16_t window_text[512];
static int window_length = 0;

void *GetForegroundWindow(void)
{
    return (void *)1;
}

int GetWindowTextLength(void *hwnd)
{
    return window_length;
}

int GetWindowText(int hwnd, uint16_t *text, int size)
{
    int count = 0;
    if (size < 1)
    {
        return 0;
    }
    while (count < size - 1 && count < window_length)
    {
        text[count] = window_text[count];
        count++;
    }
    text[count] = 0;
    return count;
}

int SetWindowText(void *hwnd, const uint16_t *text)
{
    window_length = 0;
    while (text[window_length] != 0 && window_length < 511)
    {
        window_text[window_length] = text[window_length];
        window_length++;
    }
    return 1;
}
