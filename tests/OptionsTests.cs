/*
 * Drives the options dialog through its handlers and checks the dialog's preview, the main editor,
 * the settings file and Global.Ops. OpenOptions starts the menu handler on a pool thread and polls
 * until the dialog is visible. That task completes only when OK or Cancel closes the dialog. One
 * test saves settings, reloads them through Global.Initialize, then wires the main window's
 * controls back. The other test checks that bad values keep the dialog open and that Cancel
 * changes nothing.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;
using Xunit;

/// <summary>The options dialog, opened from the main window's Options menu.</summary>
[Collection("Sahla")]
public class OptionsTests
{
    /// <summary>
    /// The menu handler does not return while the dialog is open, so it runs off the test thread.
    /// The loop polls every 50 ms for up to 5 seconds.
    /// </summary>
    static Task OpenOptions()
    {
        var dialog = Task.Run(() => _SmallVisualBasic_frmmain.MnuOptions_OnClick());
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!IsOpen() && clock.ElapsedMilliseconds < 5000) Thread.Sleep(50);
        Assert.True(IsOpen());
        return dialog;
    }

    static bool IsOpen()
    {
        // Forms belong to the UI thread, so the lookup runs there through OnUi.
        return SahlaApp.OnUi(() => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Any(f => f.Name == "frmops" && f.Visible));
    }

    static System.Drawing.Font Font(string form, string control) { return SahlaApp.OnUi(() => SahlaApp.Native(form, control).Font); }

    [Fact]
    public async Task OkSavesAndAppliesTheOptionsAndTheNextStartHasThem()
    {
        var dialog = OpenOptions();
        // The size box starts with the size stored in Global.Ops.
        Assert.Equal(Primitive.GetArrayValue(Global.Ops, "FontSize").ToString(), ComboBox.GetText("frmops.cmbsize").ToString());
        ComboBox.SetText("frmops.cmbfont", "DejaVu Sans");
        // The lost-focus handlers take in the typed text. The tests call them directly after
        // setting the text.
        _SmallVisualBasic_frmops.CmbFont_OnLostFocus();
        ComboBox.SetText("frmops.cmbsize", "30");
        _SmallVisualBasic_frmops.CmbSize_OnLostFocus();
        CheckBox.SetChecked("frmops.chkbold", "True");
        CheckBox.SetChecked("frmops.chkunderlined", "True");
        Control.SetBackColor("frmops.lblbackcolor", "#FF112233");
        // The preview shows bold, underline and size before OK is pressed.
        Assert.True(Font("frmops", "txtpreview").Bold && Font("frmops", "txtpreview").Underline);
        Assert.Equal(30f, Font("frmops", "txtpreview").Size);
        _SmallVisualBasic_frmops.BtnOk_OnClick();
        Assert.Same(dialog, await Task.WhenAny(dialog, Task.Delay(5000)));

        var editor = Font("frmmain", "txteditor");
        Assert.True(editor.Bold && editor.Underline && !editor.Italic && editor.Size == 30f);
        Assert.Equal("DejaVu Sans", editor.Name);
        // 0xFF112233 is larger than int.MaxValue, so an unchecked cast is needed to compare it
        // with ToArgb's signed value.
        Assert.Equal(unchecked((int)0xFF112233), SahlaApp.OnUi(() => SahlaApp.Native("frmmain", "lblformat").BackColor.ToArgb()));
        // The settings file holds one value per line, and its first eight lines are checked in
        // order.
        Assert.Equal(new[] { "DejaVu Sans", "30", "True", "False", "True", "#FF000000", "#FF112233", "False" },
            System.IO.File.ReadAllLines(SahlaApp.SettingsFile).Take(8));

        Global.Initialize(); // the next start reads them back
        Assert.Equal("30", Primitive.GetArrayValue(Global.Ops, "FontSize").ToString());
        Assert.Equal("#FF112233", Primitive.GetArrayValue(Global.Ops, "BackColor").ToString());
        Global.EditorTextBox = "frmmain.txteditor"; // and the main window hands the editor on again
        Global.LblFormat = "frmmain.lblformat";
        Global.LblLine = "frmmain.lblline";
        // This restores the main window's wiring so later tests in the shared collection find the
        // editor as at start.
        Global.StartColoringTimer();
    }

    [Fact]
    public async Task AWrongSizeOrFontIsRefusedAndCancelChangesNothing()
    {
        Primitive ops = Global.Ops;
        var before = Font("frmmain", "txteditor");
        var dialog = OpenOptions();
        // "abc" is not a size, so OK leaves the dialog open.
        ComboBox.SetText("frmops.cmbsize", "abc");
        _SmallVisualBasic_frmops.CmbSize_OnLostFocus();
        _SmallVisualBasic_frmops.BtnOk_OnClick();
        Assert.True(IsOpen());

        ComboBox.SetText("frmops.cmbsize", "44");
        _SmallVisualBasic_frmops.CmbSize_OnLostFocus();
        Assert.Equal(44f, Font("frmops", "txtpreview").Size);
        // The size 44 is still previewed, but an unknown font name also keeps OK from closing the
        // dialog.
        ComboBox.SetText("frmops.cmbfont", "No Such Font");
        _SmallVisualBasic_frmops.CmbFont_OnLostFocus();
        _SmallVisualBasic_frmops.BtnOk_OnClick();
        Assert.True(IsOpen());

        CheckBox.SetChecked("frmops.chkitalic", "True");
        Assert.True(Font("frmops", "txtpreview").Italic);
        _SmallVisualBasic_frmops.BtnCancel_OnClick();
        Assert.Same(dialog, await Task.WhenAny(dialog, Task.Delay(5000)));
        // Ops is compared by its text form, taken before the dialog opened.
        Assert.Equal(ops.ToString(), Global.Ops.ToString());
        Assert.Equal(before, Font("frmmain", "txteditor"));
    }
}
