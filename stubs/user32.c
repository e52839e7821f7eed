/* Stand-in for Windows' user32, which Mono lacks: the two calls of MyRouter's NativeMethods. */

/* The same string always gives the same message id, in 0xC000 to 0xFFFF. */
int RegisterWindowMessage(const char *message)
{
    unsigned int hash = 5381;
    while (*message)
        hash = hash * 33 + (unsigned char)*message++;
    return 0xC000 + hash % 0x4000;
}

/* There is no other window to post to: the message is taken as posted. */
int PostMessage(void *hwnd, int msg, void *wparam, void *lparam)
{
    return 1;
}
