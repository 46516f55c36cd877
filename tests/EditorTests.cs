/*
 * Drives Sahla's main window directly. Each test puts code and a caret into the shared editor text
 * box, calls one of the window's generated event handlers itself, and then reads back the editor
 * text, the caret or native controls found by form and control name. SahlaApp.OnUi runs control
 * reads and drawing on the UI thread. The xUnit collection stops these tests from running in
 * parallel with others that touch the same single window.
 */
using System;
using System.Threading;
using Microsoft.SmallVisualBasic.Library;
using Xunit;

/// <summary>What the main window does: start, indentation, colouring, conversion; through its menu and editor events.</summary>
[Collection("Sahla")]
public class EditorTests
{
    /// <summary>
    /// Uses plain \n line breaks; the tests turn them into \r\n before pasting and compare results
    /// with \r\n turned back into \n.
    /// </summary>
    const string Program = "# برنامج\nن = اقرأ عددا\nمن ع = 1 إلى ن بزيادة 2\n    لو ع > 2 و ن <> 0\n        اكتب سطرا ع ÷ 2\n    وإلا\n        اكتب \"ع\"\n    فقط\nزد ع\nبينما ن > 0\n    ن = ن - 1\nكرر\nانتظر 100\nصوت بيب";

    static string Editor { get { return Microsoft.SmallVisualBasic.WinForms.TextBox.GetText(Global.EditorTextBox).ToString(); } }

    /// <summary>
    /// Sets the caret after the text, so the index points into the new text.
    /// </summary>
    static void Paste(string code, int caret)
    {
        Microsoft.SmallVisualBasic.WinForms.TextBox.SetText(Global.EditorTextBox, code);
        Microsoft.SmallVisualBasic.WinForms.TextBox.SetCaretIndex(Global.EditorTextBox, caret);
    }

    [Fact]
    public void StartsWithTheEditorInTheSettingsLook()
    {
        var editor = SahlaApp.Native("frmmain", "txteditor");
        Assert.True(SahlaApp.OnUi(() => editor.FindForm().Visible && editor.Focused));
        Assert.Equal(float.Parse(Primitive.GetArrayValue(Global.Ops, "FontSize").ToString()), editor.Font.Size);
        // ToArgb formatted as X8 gives eight upper-case hex digits with alpha first, so opaque
        // white compares as "#FFFFFFFF".
        Assert.Equal(Primitive.GetArrayValue(Global.Ops, "BackColor").ToString(), "#" + editor.BackColor.ToArgb().ToString("X8"));
        Assert.Equal(Primitive.GetArrayValue(Global.Ops, "ForeColor").ToString(), "#" + editor.ForeColor.ToArgb().ToString("X8"));
    }

    [Fact]
    public void ANewLineReindentsTheBlocksKeepingTheCaretOnItsWord()
    {
        string code = "بينما س < 3\r\nمن ع = 1 إلى 2\r\nلو ع = 1\r\nاكتب ع\r\nفقط\r\nزد ع\r\nكرر";
        // The caret sits one past the start of the inner statement; reindenting adds 4 + 8 + 12 =
        // 24 spaces before it, and the expected caret moves by exactly that.
        Paste(code, code.IndexOf("اكتب") + 1);
        _SmallVisualBasic_frmmain.TxtEditor_OnTextChanged();
        string indented = "بينما س < 3\r\n    من ع = 1 إلى 2\r\n        لو ع = 1\r\n            اكتب ع\r\n        فقط\r\n    زد ع\r\nكرر";
        Assert.Equal(indented, Editor);
        Assert.Equal((indented.IndexOf("اكتب") + 1).ToString(), Microsoft.SmallVisualBasic.WinForms.TextBox.GetCaretIndex(Global.EditorTextBox).ToString());
    }

    /// <summary>
    /// Draws the control into a bitmap on the UI thread and scans every pixel for the exact opaque
    /// colour 0x7777FF, returning true at the first match.
    /// </summary>
    static bool ShowsKeywordColour(string label)
    {
        return SahlaApp.OnUi(() =>
        {
            var control = SahlaApp.Native("frmmain", label);
            using (var bitmap = new System.Drawing.Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, new System.Drawing.Rectangle(0, 0, control.Width, control.Height));
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == System.Drawing.Color.FromArgb(0x77, 0x77, 0xff).ToArgb()) return true;
                return false;
            }
        });
    }

    [Fact]
    public void ColoursTheKeywordsOfTheLineAndOfTheCode()
    {
        // The first line "س = 1" is 5 characters plus \r\n, so caret 1 falls on a line without a
        // keyword and caret 11 falls on the second line, which starts with one.
        Paste("س = 1\r\nلو س > 0\r\n", 1);
        _SmallVisualBasic_frmmain.TxtEditor_OnTextChanged();
        Assert.Equal("س = 1", SahlaApp.Native("frmmain", "lblline").Text);
        Assert.False(ShowsKeywordColour("lblline"));
        Paste("س = 1\r\nلو س > 0\r\n", 11);
        _SmallVisualBasic_frmmain.TxtEditor_OnTextChanged();
        Assert.Equal("لو س > 0", SahlaApp.Native("frmmain", "lblline").Text);
        Assert.True(ShowsKeywordColour("lblline"));
        // The keyword here is inside quotes, so it must not be coloured.
        Paste("ص = \"لو\"", 3);
        _SmallVisualBasic_frmmain.TxtEditor_OnTextChanged();
        Assert.False(ShowsKeywordColour("lblline"));
        Paste("لو س > 0\r\nاكتب 1", 11);
        _SmallVisualBasic_frmmain.TxtEditor_OnTextChanged();
        // The label shows the current line already indented by four spaces under its block.
        Assert.Equal("    اكتب 1", SahlaApp.Native("frmmain", "lblline").Text);
        // Polls for up to 3 seconds, every 50 ms, because the formatted label may catch up with
        // the editor only after the handler has returned.
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (SahlaApp.Native("frmmain", "lblformat").Text != Editor && clock.ElapsedMilliseconds < 3000) Thread.Sleep(50);
        Assert.Equal(Editor, SahlaApp.Native("frmmain", "lblformat").Text);
        Assert.True(ShowsKeywordColour("lblformat"));
    }

    [Fact]
    public void ConvertsToSmallBasic()
    {
        Paste(Program.Replace("\n", "\r\n"), 1);
        _SmallVisualBasic_frmmain.MnuToSmallBasic_OnClick();
        // The expected output shows that the Arabic loop variable becomes _3_, that ÷ becomes
        // Math.Truncate of a division, and that the spacing left by the conversion is kept
        // exactly.
        Assert.Equal("' برنامج\nn = TW.ReadNumber()\nFor _3_ = 1 To n Step 2\n    If   _3_ > 2 And  n <> 0 Then\n        TW.WriteLine(Math.Truncate(_3_ / 2))\n    Else\n        TW.Write(\"ع\")\n    EndIf\nNext\nWhile  n > 0\n    n =  n - 1\nWend\nProgram.Delay(100)\nSound.PlayBeep()", Editor.Replace("\r\n", "\n"));
    }

    [Fact]
    public void ConvertsToEnglishSahlaAndBack()
    {
        // The extra first line checks renaming: ص comes out as ss_ in English and comes back as
        // سس_, so the round trip does not restore the original names.
        Paste("ص = 1\n" + Program.Replace("\n", "\r\n"), 1);
        _SmallVisualBasic_frmmain.MnuToEnSahla_OnClick();
        Assert.Equal("ss_ = 1\n' برنامج\nn = Read Number\nFor _3_ = 1 To n Step 2\n    If   _3_ > 2 And  n <> 0\n        Write Line  _3_ \\ 2\n    Else\n        Write \"ع\"\n    EndIf\nNext _3_\nWhile  n > 0\n    n =  n - 1\nWend\nWait 100\nPlay Beep", Editor.Replace("\r\n", "\n"));
        _SmallVisualBasic_frmmain.MnuToArSahla_OnClick();
        Assert.Equal("سس_ = 1\n# برنامج\nن = اقرأ عددا\nمن _3_ = 1 إلى ن بزيادة 2\n    لو   _3_ > 2 و  ن <> 0\n        اكتب سطرا  _3_ ÷ 2\n    وإلا\n        اكتب \"ع\"\n    فقط\nزد _3_\nبينما  ن > 0\n    ن =  ن - 1\nكرر\nانتظر 100\nصوت بيب", Editor.Replace("\r\n", "\n"));
    }
}
