/*
 * Runs the main window of a code editor whose layout is loaded from FrmMain.xaml in the program
 * directory. Initialize must run first: it fills the static control-name fields the handlers read,
 * attaches the handlers, gives the editor and two labels to Global, applies font options, shows
 * the form and starts Global's coloring timer. Menu items run the code, open the options dialog,
 * or rewrite the editor text through Global.ConvertSahlaCode.
 */
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.WinForms;
internal sealed class _SmallVisualBasic_frmmain
{
  private static Primitive _p_me;
  private static Primitive _p_mnurun;
  private static Primitive _p_mnuoptions;
  private static Primitive _p_mnutosmallbasic;
  private static Primitive _p_mnutoensahla;
  private static Primitive _p_mnutoarsahla;
  private static Primitive _p_txteditor;
  private static Primitive _p_lblline;
  private static Primitive _p_lblformat;
  private static Primitive _p__path;
  private static Primitive _p_frmmain;
  private static Primitive _p_ops;
  [HideFromIntellisense]
  public static void Initialize()
  {
    _p_me = "frmmain";
    _p_mnurun = "frmmain.mnurun";
    _p_mnuoptions = "frmmain.mnuoptions";
    _p_mnutosmallbasic = "frmmain.mnutosmallbasic";
    _p_mnutoensahla = "frmmain.mnutoensahla";
    _p_mnutoarsahla = "frmmain.mnutoarsahla";
    _p_txteditor = "frmmain.txteditor";
    _p_lblline = "frmmain.lblline";
    _p_lblformat = "frmmain.lblformat";
    _p__path = Program.Directory + @"\FrmMain.xaml";
    _p_frmmain = Forms.LoadForm("FrmMain", _p__path);
    // The form takes the argument array popped from the Stack under "_frmmain_argsArr".
    Form.SetArgsArr(_p_frmmain, Stack.PopValue("_frmmain_argsArr"));
    // Each OnClick subscription follows the HandleEvents call for its own control.
    Control.HandleEvents(_p_mnurun);
    Control.OnClick += MnuRun_OnClick;
    Control.HandleEvents(_p_mnuoptions);
    Control.OnClick += MnuOptions_OnClick;
    Control.HandleEvents(_p_mnutosmallbasic);
    Control.OnClick += MnuToSmallBasic_OnClick;
    Control.HandleEvents(_p_mnutoensahla);
    Control.OnClick += MnuToEnSahla_OnClick;
    Control.HandleEvents(_p_mnutoarsahla);
    Control.OnClick += MnuToArSahla_OnClick;
    Control.HandleEvents(_p_txteditor);
    TextBox.OnTextChanged += TxtEditor_OnTextChanged;
    Global.EditorTextBox = _p_txteditor;
    Global.LblFormat = _p_lblformat;
    Global.LblLine = _p_lblline;
    ApplyOps();
    Form.Show(_p_me);
    Form.SetIcon(_p_me, "s.ico");
    Control.Focus(_p_txteditor);
    Global.StartColoringTimer();
  }
  public static void ApplyOps()
  {
    _ApplyOps(_p_txteditor);
    _ApplyOps(_p_lblformat);
    _ApplyOps(_p_lblline);
  }
  /// <summary>
  /// Reads Global.Ops again on every call, so options saved by the dialog take effect; Ops is keyed
  /// by FontName, FontSize, Bold, Italic, Underlined, ForeColor and BackColor.
  /// </summary>
  private static void _ApplyOps(Primitive control)
  {
    _p_ops = Global.Ops;
    Control.SetFontName(control, Primitive.GetArrayValue(_p_ops, "FontName"));
    Control.SetFontSize(control, Primitive.GetArrayValue(_p_ops, "FontSize"));
    Control.SetFontBold(control, Primitive.GetArrayValue(_p_ops, "Bold"));
    Control.SetFontItalic(control, Primitive.GetArrayValue(_p_ops, "Italic"));
    TextBox.SetUnderlined(control, Primitive.GetArrayValue(_p_ops, "Underlined"));
    Control.SetForeColor(control, Primitive.GetArrayValue(_p_ops, "ForeColor"));
    Control.SetBackColor(control, Primitive.GetArrayValue(_p_ops, "BackColor"));
  }
  public static void MnuRun_OnClick()
  {
    Global.Run();
  }
  public static void MnuOptions_OnClick()
  {
    // Only an OK result reapplies the options; any other result leaves fonts and colors unchanged.
    if (Primitive.ConvertToBoolean(Forms.ShowDialog("FrmOps", "") == DialogResults.OK))
    {
      ApplyOps();
    }
  }
  /// <summary>
  /// The three conversion items differ only in the two flags passed: False/True here, True/True and
  /// True/False below.
  /// </summary>
  public static void MnuToSmallBasic_OnClick()
  {
    TextBox.SetText(_p_txteditor, Global.ConvertSahlaCode(TextBox.GetText(_p_txteditor), "False", "True"));
  }
  public static void MnuToEnSahla_OnClick()
  {
    TextBox.SetText(_p_txteditor, Global.ConvertSahlaCode(TextBox.GetText(_p_txteditor), "True", "True"));
  }
  public static void MnuToArSahla_OnClick()
  {
    TextBox.SetText(_p_txteditor, Global.ConvertSahlaCode(TextBox.GetText(_p_txteditor), "True", "False"));
  }
  public static void TxtEditor_OnTextChanged()
  {
    // If the character before the caret is a line feed, Enter was just typed, so the code is
    // indented before the current line is recolored.
    if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(TextBox.GetText(_p_txteditor), TextBox.GetCaretIndex(_p_txteditor) - 1) == Chars.Lf))
    {
      Global.IndentCode();
    }
    Global.ColorLine(TextBox.GetCurrentLine(_p_txteditor));
  }
}
