/* Stand-in for Windows' kernel32.dll console calls, for running under Mono on Linux.
   The process already writes to the terminal it was started from, so attaching succeeds. */

int AttachConsole(int processId)
{
    (void)processId;
    return 1;
}

int AllocConsole(void)
{
    return 1;
}
