/*
 * Runs small programs through the real editor and Run menu of one shared app instance and checks
 * the text window output against the expected text. Most tests only look at the start of the
 * output or at a fragment of it. The tests cover evaluation, branches, loops and input, faults
 * that stop a run, a stopped run, and waiting and sounds. Every successful run ends its output
 * with End.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.SmallVisualBasic.Library;
using Xunit;

/// <summary>Programs pasted into the editor and run from the Run menu, their text window being the console.</summary>
[Collection("Sahla")]
public class InterpreterTests
{
    /// <summary>
    /// The window adds this text after a program ends on its own, so its presence marks a run that
    /// was not stopped.
    /// </summary>
    const string End = "انتهى البرنامج.. اضغط أي زر لإغلاقه...";

    [Fact]
    public void RunsTheReadmeExampleWithItsInputLoopAndIf()
    {
        // With input "3" the loop prints one line for each counter value from 1 to 3. After the
        // program's last line break the window adds an empty line before End, which gives the two
        // line breaks. Line endings are made plain "\n" before comparing.
        string code = "ن = اقرأ عددا\nمن ع = 1 إلى ن\n    لو ع % 2 = 0\n        اكتب سطرا ع + \" زوجي\"\n    وإلا\n        اكتب سطرا ع + \" فردي\"\n    فقط\nزد ع";
        Assert.Equal("1 فردي\n2 زوجي\n3 فردي\n\n" + End, SahlaApp.Run(code, "3\n").Replace("\r\n", "\n"));
    }

    [Fact]
    public void AFaultyProgramStopsWithItsMessageAndTheWordSelected()
    {
        string output = SahlaApp.Run("س = 5\nاكتب سطرا س\nاكتب سطرا ص\nاكتب سطرا \"بعد\"");
        Assert.Contains("خطأ عند الكلمة رقم 3 في السطر رقم 3:\nالكلمة 'ص' غير معروفة\n" + End, output);
        Assert.DoesNotContain("بعد", output);
        // The editor's selection must be read on the UI thread, so OnUi is used.
        Assert.Equal("ص", SahlaApp.OnUi(() => ((System.Windows.Forms.TextBox)SahlaApp.Native("frmmain", "txteditor")).SelectedText));
    }

    [Fact]
    public async Task ClosingTheTextWindowStopsARunningProgram()
    {
        // Run blocks until the endless loop ends, so it runs on a pool thread. The 500 ms delay
        // lets the program start before the window is closed.
        var run = Task.Run(() => SahlaApp.Run("ع = 0\nبينما نعم\n    ع = ع + 1\nكرر"));
        await Task.Delay(500);
        TextWindow.Close();
        // WhenAny returns run only if the program ended within 5 seconds of closing the window.
        Assert.Same(run, await Task.WhenAny(run, Task.Delay(5000)));
        Assert.DoesNotContain(End, await run);
    }

    /// <summary>
    /// The cases show that × is multiplication, ÷ is integer division (7 ÷ 2 = 3) and / keeps the
    /// fraction (3.5). 7 % 3 + 2 ^ 3 is 1 + 8 = 9. A comparison prints one of two words for false
    /// and true.
    /// </summary>
    [Theory]
    [InlineData("اكتب سطرا 2 + 3 * 4", "14")]
    [InlineData("اكتب سطرا (2 + 3) × 4 - 1", "19")]
    [InlineData("اكتب سطرا 7 ÷ 2", "3")]
    [InlineData("اكتب سطرا 7 / 2", "3.5")]
    [InlineData("اكتب سطرا 7 % 3 + 2 ^ 3", "9")]
    [InlineData("اكتب سطرا 1 < 2 و 3 >= 4", "لا")]
    [InlineData("اكتب سطرا 1 > 2 أو 3 <= 3", "نعم")]
    [InlineData("اكتب سطرا 4 <> 5", "نعم")]
    [InlineData("س = نعم\nاكتب سطرا س = نعم", "نعم")]
    [InlineData("اكتب \"أ\"\nاكتب سطرا \"ب\" + 1", "أب1")]
    [InlineData("اكتب سطرا \"أ # ب\"   # تعليق\n# سطر تعليق", "أ # ب")]
    public void EvaluatesExpressions(string code, string expected)
    {
        Assert.StartsWith(expected + Environment.NewLine, SahlaApp.Run(code));
    }

    /// <summary>
    /// A step of 4 from 1 to 10 prints 1, 5, 9. A loop from 3 to 1 with no step counts down. After
    /// an exit the counter keeps its value, so exiting at once prints 1. When a number is read, the
    /// first line is not a number and is not taken, so 7 gives 14.
    /// </summary>
    [Theory]
    [InlineData("س = 2\nلو س = 1\n    اكتب \"واحد\"\nأو لو س = 2\n    اكتب \"اثنان\"\nوإلا\n    اكتب \"غيرهما\"\nفقط", "", "اثنان")]
    [InlineData("س = 5\nلو س = 1\n    اكتب \"واحد\"\nأو لو س = 2\n    اكتب \"اثنان\"\nوإلا\n    اكتب \"غيرهما\"\nفقط", "", "غيرهما")]
    [InlineData("من ع = 1 حتى 10 بزيادة 4\n    اكتب ع\nزد ع", "", "159")]
    [InlineData("من ع = 3 إلى 1\n    اكتب ع\nزد ع", "", "321")]
    [InlineData("من ع = 1 إلى 3\n    من ي = 1 إلى 2\n        اكتب ع * ي\n    زد ي\nزد ع", "", "122436")]
    [InlineData("ع = 0\nبينما ع < 10\n    ع = ع + 1\n    لو ع = 3\n        اخرج\n    فقط\nكرر\nاكتب ع", "", "3")]
    [InlineData("من ع = 1 إلى 10\n    اخرج\nزد ع\nاكتب ع", "", "1")]
    [InlineData("ن = اقرأ نصا\nاكتب \"مرحبا \" + ن", "سالم\n", "مرحبا سالم")]
    [InlineData("ن = اقرأ عددا\nاكتب ن * 2", "سبعة\n7\n", "14")]
    public void RunsBranchesLoopsAndInput(string code, string input, string expected)
    {
        Assert.StartsWith(expected + "\n" + End, SahlaApp.Run(code, input));
    }

    [Fact]
    public void WaitsAndPlaysSounds()
    {
        // Sounds are written to the error stream, which is why their names are looked for in
        // errors.
        string errors;
        var clock = Stopwatch.StartNew();
        SahlaApp.Run("انتظر 300\nصوت بيب\nصوت \"ding.wav\"", "", out errors);
        Assert.True(clock.ElapsedMilliseconds >= 300);
        Assert.Contains("Beep", errors);
        Assert.Contains("ding.wav", errors);
    }

    [Theory]
    [InlineData("لو 1 = 1\n    اكتب 1", "'فقط' مفقودة")]
    [InlineData("بينما 1 = 1\n    اكتب 1", "'كرر' مفقودة")]
    [InlineData("من ع = 1 إلى 2\n    اكتب ع", "'زد ع' مفقودة")]
    [InlineData("من ع = 1 إلى 2\nزد ي", "اسم العداد 'ي' غير صحيح")]
    [InlineData("زد ع", "لا توجد حلقة تكرار مفتوحة")]
    [InlineData("اخرج", "لا توجد حلقة مفتوحة للخروج منها.")]
    [InlineData("فقط", "جملة الشرط 'لو' غير موجودة")]
    [InlineData("مرحبا", "أمر غير معروف: مرحبا")]
    [InlineData("اكتب (1 + 2", "قوس الإغلاق مفقود")]
    [InlineData("اكتب 1 +", "الحد الثاني للعملية مفقود")]
    [InlineData("اكتب 1 $ 2", "المعامل '$' غير معروف")]
    [InlineData("اكتب لو", "هي كلمة أساسية")]
    [InlineData("انتظر \"طويلا\"", "لا تصلح كمدة زمنية")]
    [InlineData("اكتب", "يجب أن تكتب الرسالة")]
    [InlineData("صوت", "يجب أن تكتب اسم الصوت")]
    [InlineData("من ع = 1", "أقصر من اللازم")]
    [InlineData("من ع = 1 بزيادة 2 3", "وجود الكلمة 'إلى'")]
    [InlineData("س$ = 1", "بسبب وجود الرمز '$'")]
    [InlineData("_ = 1", "العلامة _ لا تصلح بمفردها")]
    [InlineData("من 1 = 1 إلى 2\nزد 1", "لأنه يبدأ برقم")]
    public void ReportsFaults(string code, string message)
    {
        // Each message starts with the word and line position, then the fault's own text. Only a
        // fragment of the text is matched.
        string output = SahlaApp.Run(code);
        Assert.Contains("خطأ عند الكلمة رقم", output);
        Assert.Contains(message, output);
    }
}
