/*
 * Entry point that begins the application, initializes globals and then the main form, and finally
 * pauses and closes the text window.
 */
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.Library.Internal;

internal sealed class _SmallVisualBasic_Program {
    static void Main() { _Main(); }

    internal static void _Main() {
        SmallBasicApplication.BeginProgram();
        Global.Initialize();
        _SmallVisualBasic_frmmain.Initialize();
        TextWindow.PauseThenClose();
    }
}
