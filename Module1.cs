using System;
using System.Runtime.InteropServices;

/// <summary>
/// C runtime helpers that COMMONCOM and CloseForm call: clock() times the waits in milliseconds,
/// and @new hands out the raw memory behind CloseForm's MoveForm state.
/// </summary>
internal static class Module1
{
    public static int clock()
    {
        return Environment.TickCount;
    }

    public static unsafe void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }
}

/// <summary>
/// CloseForm's drag state: byte 0 is the drag flag, the ints at 4 and 8 the grab point.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct MoveForm
{
}
