using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.Library.Internal;
using Xunit;

/// <summary>Starts Sahla once, the way _Main does, with its settings in a folder of its own.</summary>
public sealed class SahlaApp : IDisposable
{
    /// <summary>
    /// A fresh folder for each run keeps the user's own settings and other runs apart.
    /// </summary>
    public static readonly string SettingsFolder = Path.Combine(Path.GetTempPath(), "sahla-tests-" + Guid.NewGuid().ToString("N"));
    public static string SettingsFile { get { return Path.Combine(SettingsFolder, "Sahla.settings"); } }

    public SahlaApp()
    {
        Directory.CreateDirectory(SettingsFolder);
        // Must come before Global.Initialize so the settings are read from and saved to
        // SettingsFolder.
        Environment.SetEnvironmentVariable("LOCALAPPDATA", SettingsFolder);
        SmallBasicApplication.BeginProgram();
        Global.Initialize();
        _SmallVisualBasic_frmmain.Initialize();
    }

    public void Dispose()
    {
        // The forms are closed on their own thread before their settings folder is deleted.
        OnUi(() => { foreach (var form in Application.OpenForms.Cast<Form>().ToList()) form.Close(); });
        Directory.Delete(SettingsFolder, true);
    }

    /// <summary>The Windows Forms control of a Sahla form, to look at it as the user sees it.</summary>
    public static System.Windows.Forms.Control Native(string form, string control)
    {
        // First throws when the form or the control is not open.
        var f = Application.OpenForms.Cast<Form>().First(x => x.Name == form);
        return f.Controls.Find(control, true).First();
    }

    public static T OnUi<T>(Func<T> func)
    {
        // Any open form serves to reach the UI thread. With no form open, First throws.
        var f = Application.OpenForms.Cast<Form>().First();
        return f.InvokeRequired ? (T)f.Invoke(func) : func();
    }

    public static void OnUi(Action action) { OnUi(() => { action(); return 0; }); }

    /// <summary>Pastes the code into the editor, runs it from the Run menu with this input, and gives back what the text window showed.</summary>
    public static string Run(string code, string input = "")
    {
        string errors;
        return Run(code, input, out errors);
    }

    public static string Run(string code, string input, out string errors)
    {
        // The console streams stand for the text window during the run and are put back in the
        // finally block, even when the run throws.
        var output = new StringWriter();
        var error = new StringWriter();
        TextReader oldIn = Console.In;
        TextWriter oldOut = Console.Out, oldError = Console.Error;
        TextWindowIO(new StringReader(input), output, error);
        try
        {
            // The editor keeps "\r\n" line breaks.
            Microsoft.SmallVisualBasic.WinForms.TextBox.SetText(Global.EditorTextBox, code.Replace("\n", "\r\n"));
            _SmallVisualBasic_frmmain.MnuRun_OnClick();
        }
        finally
        {
            TextWindowIO(oldIn, oldOut, oldError);
        }
        errors = error.ToString();
        return output.ToString();
    }

    static void TextWindowIO(TextReader input, TextWriter output, TextWriter error)
    {
        Console.SetIn(input);
        Console.SetOut(output);
        Console.SetError(error);
    }
}

/// <summary>
/// One SahlaApp is shared by all three test classes. xUnit runs tests of the same collection one at
/// a time, which these need because they share the console, the forms and Global.
/// </summary>
[CollectionDefinition("Sahla")]
public sealed class SahlaCollection : ICollectionFixture<SahlaApp> { }
