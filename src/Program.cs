using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.Library.Internal;

internal sealed class _SmallVisualBasic_Program {
    internal static void _Main() {
        SmallBasicApplication.BeginProgram();
        _SmallVisualBasic_frmmain.Initialize();
        TextWindow.PauseThenClose();
    }
}
