/* Stand-in for Windows' user32.dll, which Linux lacks: only MessageBox, the one member
   Table.LoadContent calls. It writes the caption and the text to standard error and
   answers IDOK (1), as if OK was pressed. Built beside the game as user32.dll.so. */
#include <stdio.h>

unsigned int MessageBox(void *hWnd, const char *text, const char *caption, unsigned int type)
{
    fprintf(stderr, "%s: %s\n", caption, text);
    return 1;
}
