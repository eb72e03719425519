using System.Runtime.InteropServices;

/// <summary>
/// CloseForm's drag state: byte 0 is the drag flag, the ints at 4 and 8 the grab point.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
internal struct MoveForm
{
}
