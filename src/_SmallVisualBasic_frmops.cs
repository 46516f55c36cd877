/*
 * Runs a font and color options dialog loaded from a XAML file. Initialize loads the form, wires
 * each control's events, fills the font and size lists, and copies the current settings from
 * Global.Ops into the controls. While the dialog is open, each handler applies a change to the
 * preview text box at once, so the user sees it before committing. The two color labels act as
 * swatches, and each label's back color holds its chosen color. BtnOk_OnClick validates the form,
 * writes every control value back into the settings array, then stores and saves it, while Cancel
 * closes without changing the settings.
 */
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.WinForms;
internal sealed class _SmallVisualBasic_frmops
{
  private static Primitive _p_me;
  private static Primitive _p_label1;
  private static Primitive _p_label2;
  private static Primitive _p_lblbackcolor;
  private static Primitive _p_label6;
  private static Primitive _p_chkunderlined;
  private static Primitive _p_chkbold;
  private static Primitive _p_chkitalic;
  private static Primitive _p_lblforecolor;
  private static Primitive _p_label8;
  private static Primitive _p_cmbfont;
  private static Primitive _p_cmbsize;
  private static Primitive _p_label9;
  private static Primitive _p_label10;
  private static Primitive _p_btnok;
  private static Primitive _p_btncancel;
  private static Primitive _p_lblframe;
  private static Primitive _p_txtpreview;
  private static Primitive _p_textbox2;
  private static Primitive _p__path;
  private static Primitive _p_frmops;
  private static Primitive _p_ops;
  private static Primitive __tmparray__85;
  [HideFromIntellisense]
  public static void Initialize()
  {
    // Controls are addressed by name strings, not object references, and each name joins the form
    // name to a control name from the loaded form.
    _p_me = "frmops";
    _p_label1 = "frmops.label1";
    _p_label2 = "frmops.label2";
    _p_lblbackcolor = "frmops.lblbackcolor";
    _p_label6 = "frmops.label6";
    _p_chkunderlined = "frmops.chkunderlined";
    _p_chkbold = "frmops.chkbold";
    _p_chkitalic = "frmops.chkitalic";
    _p_lblforecolor = "frmops.lblforecolor";
    _p_label8 = "frmops.label8";
    _p_cmbfont = "frmops.cmbfont";
    _p_cmbsize = "frmops.cmbsize";
    _p_label9 = "frmops.label9";
    _p_label10 = "frmops.label10";
    _p_btnok = "frmops.btnok";
    _p_btncancel = "frmops.btncancel";
    _p_lblframe = "frmops.lblframe";
    _p_txtpreview = "frmops.txtpreview";
    _p_textbox2 = "frmops.textbox2";
    _p__path = Program.Directory + @"\FrmOps.xaml";
    _p_frmops = Forms.LoadForm("FrmOps", _p__path);
    // The caller's arguments are taken from the named stack entry, so they must be pushed before
    // this runs.
    Form.SetArgsArr(_p_frmops, Stack.PopValue("_frmops_argsArr"));
    // The subscriptions after each HandleEvents call belong to that control, so keep each
    // HandleEvents call ahead of its handlers.
    Control.HandleEvents(_p_btnok);
    Control.OnClick += BtnOk_OnClick;
    Control.HandleEvents(_p_btncancel);
    Control.OnClick += BtnCancel_OnClick;
    Control.HandleEvents(_p_lblbackcolor);
    Control.OnClick += LblBackColor_OnClick;
    Control.HandleEvents(_p_chkbold);
    CheckBox.OnCheck += ChkBold_OnCheck;
    Control.HandleEvents(_p_chkitalic);
    CheckBox.OnCheck += ChkItalic_OnCheck;
    Control.HandleEvents(_p_chkunderlined);
    CheckBox.OnCheck += ChkUnderlined_OnCheck;
    Control.HandleEvents(_p_lblforecolor);
    Control.OnClick += LblForeColor_OnClick;
    Control.HandleEvents(_p_cmbfont);
    ComboBox.OnSelection += CmbFont_OnSelection;
    Control.OnLostFocus += CmbFont_OnLostFocus;
    Control.HandleEvents(_p_cmbsize);
    ComboBox.OnSelection += CmbSize_OnSelection;
    Control.OnLostFocus += CmbSize_OnLostFocus;
    Form.Show(_p_me);
    Form.SetIcon(_p_me, "s.ico");
    ComboBox.AddItem(_p_cmbfont, Global.FontNames);
    // The size list starts empty, gets 8 at index 1, and then has 9 through 72 appended, giving 21
    // sizes.
    __tmparray__85 = "";
    __tmparray__85 = Primitive.SetArrayValue(8, __tmparray__85, 1);
    Array.AddNextItem(__tmparray__85, 9);
    Array.AddNextItem(__tmparray__85, 10);
    Array.AddNextItem(__tmparray__85, 11);
    Array.AddNextItem(__tmparray__85, 12);
    Array.AddNextItem(__tmparray__85, 14);
    Array.AddNextItem(__tmparray__85, 16);
    Array.AddNextItem(__tmparray__85, 18);
    Array.AddNextItem(__tmparray__85, 20);
    Array.AddNextItem(__tmparray__85, 22);
    Array.AddNextItem(__tmparray__85, 24);
    Array.AddNextItem(__tmparray__85, 26);
    Array.AddNextItem(__tmparray__85, 28);
    Array.AddNextItem(__tmparray__85, 32);
    Array.AddNextItem(__tmparray__85, 36);
    Array.AddNextItem(__tmparray__85, 40);
    Array.AddNextItem(__tmparray__85, 44);
    Array.AddNextItem(__tmparray__85, 48);
    Array.AddNextItem(__tmparray__85, 56);
    Array.AddNextItem(__tmparray__85, 64);
    Array.AddNextItem(__tmparray__85, 72);
    ComboBox.AddItem(_p_cmbsize, __tmparray__85);
    _p_ops = Global.Ops;
    // Settings are read by key, and BtnOk_OnClick writes back under the same keys.
    ComboBox.SetText(_p_cmbfont, Primitive.GetArrayValue(_p_ops, "FontName"));
    ComboBox.SetText(_p_cmbsize, Primitive.GetArrayValue(_p_ops, "FontSize"));
    CheckBox.SetChecked(_p_chkbold, Primitive.GetArrayValue(_p_ops, "Bold"));
    CheckBox.SetChecked(_p_chkitalic, Primitive.GetArrayValue(_p_ops, "Italic"));
    CheckBox.SetChecked(_p_chkunderlined, Primitive.GetArrayValue(_p_ops, "Underlined"));
    // Colors live only in the swatch labels' back colors, and those are what the OK handler saves.
    Control.SetBackColor(_p_lblforecolor, Primitive.GetArrayValue(_p_ops, "ForeColor"));
    Control.SetBackColor(_p_lblbackcolor, Primitive.GetArrayValue(_p_ops, "BackColor"));
  }
  public static void LblBackColor_OnClick()
  {
    // The chooser stores the picked color in the label, and the label's color is then copied to
    // the preview.
    Control.ChooseBackColor(_p_lblbackcolor);
    Control.SetBackColor(_p_txtpreview, Control.GetBackColor(_p_lblbackcolor));
  }
  public static void LblForeColor_OnClick()
  {
    // The same back-color chooser serves the text color, so the label shows the color and the
    // preview receives it as its fore color.
    Control.ChooseBackColor(_p_lblforecolor);
    Control.SetForeColor(_p_txtpreview, Control.GetBackColor(_p_lblforecolor));
  }
  public static void ChkBold_OnCheck()
  {
    Control.SetFontBold(_p_txtpreview, CheckBox.GetChecked(_p_chkbold));
  }
  public static void ChkItalic_OnCheck()
  {
    Control.SetFontItalic(_p_txtpreview, CheckBox.GetChecked(_p_chkitalic));
  }
  public static void ChkUnderlined_OnCheck()
  {
    TextBox.SetUnderlined(_p_txtpreview, CheckBox.GetChecked(_p_chkunderlined));
  }
  public static void CmbFont_OnSelection()
  {
    Control.SetFontName(_p_txtpreview, ComboBox.GetSelectedItem(_p_cmbfont));
  }
  public static void CmbSize_OnSelection()
  {
    Control.SetFontSize(_p_txtpreview, ComboBox.GetSelectedItem(_p_cmbsize));
  }
  public static void CmbSize_OnLostFocus()
  {
    Primitive _v_n = ComboBox.GetText(_p_cmbsize);
    // Rejects non-numeric text, zero or less, and anything above 100. For example, "abc", "0" or
    // "150" set the error, while a typed "13" passes even though it is not in the list.
    if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(Text.IsNumeric(_v_n) == "False", (_v_n <= 0)), (_v_n > 100))))
    {
      Control.SetError(_p_cmbsize, "Invalid font size.");
    }
    else
    {
      Control.SetError(_p_cmbsize, "");
      Control.SetFontSize(_p_txtpreview, ComboBox.GetText(_p_cmbsize));
    }
  }
  public static void CmbFont_OnLostFocus()
  {
    // An index of 0 is treated as no listed font, so typed text that matches no item is flagged.
    if (Primitive.ConvertToBoolean(ComboBox.GetSelectedIndex(_p_cmbfont) == 0))
    {
      Control.SetError(_p_cmbfont, "You must choose a defined font name.");
    }
    else
    {
      Control.SetError(_p_cmbfont, "");
    }
  }
  public static void BtnOk_OnClick()
  {
    // If validation fails, the dialog stays open and nothing is saved.
    if (Primitive.ConvertToBoolean(Form.Validate(_p_me) == "False"))
    {
      return;
    }
    // SetArrayValue returns the updated array, so every result is assigned back to _p_ops.
    _p_ops = Primitive.SetArrayValue(ComboBox.GetText(_p_cmbfont), _p_ops, "FontName");
    _p_ops = Primitive.SetArrayValue(ComboBox.GetText(_p_cmbsize), _p_ops, "FontSize");
    _p_ops = Primitive.SetArrayValue(CheckBox.GetChecked(_p_chkbold), _p_ops, "Bold");
    _p_ops = Primitive.SetArrayValue(CheckBox.GetChecked(_p_chkitalic), _p_ops, "Italic");
    _p_ops = Primitive.SetArrayValue(CheckBox.GetChecked(_p_chkunderlined), _p_ops, "Underlined");
    _p_ops = Primitive.SetArrayValue(Control.GetBackColor(_p_lblforecolor), _p_ops, "ForeColor");
    _p_ops = Primitive.SetArrayValue(Control.GetBackColor(_p_lblbackcolor), _p_ops, "BackColor");
    // FirstTime is set to "False" on each successful save.
    _p_ops = Primitive.SetArrayValue("False", _p_ops, "FirstTime");
    // The global copy is updated before saving, so the rest of the program sees the new values.
    Global.Ops = _p_ops;
    Global.SaveSettings(_p_ops);
    // The OK result is set only on this path, and Cancel closes without setting any result.
    Form.SetDialogResult(_p_me, DialogResults.OK);
    Form.Close(_p_me);
  }
  public static void BtnCancel_OnClick()
  {
    Form.Close(_p_me);
  }
}
