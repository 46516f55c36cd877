#pragma warning disable 1591

public sealed partial class Global {

/// <summary>
/// Holds whatever text Initialize assigns; the setter replaces it with no check, so any text (or an
/// array) can be stored here.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Primitive)]
public static Microsoft.SmallVisualBasic.Library.Primitive ProEndMsg {
    get {
        return _p_proendmsg;
    }
    set {
        _p_proendmsg = value;
    }
}

/// <summary>
/// The text Initialize assigns ends in a colon and a space, so a command name concatenated after it
/// by a caller is separated from the label.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Primitive)]
public static Microsoft.SmallVisualBasic.Library.Primitive UnknownCommandMsg {
    get {
        return _p_unknowncommandmsg;
    }
    set {
        _p_unknowncommandmsg = value;
    }
}

/// <summary>
/// Hidden from IntelliSense so it is not offered as a callable member. Its order matters: keyword
/// fields are assigned before the lists that read them, and the settings path is stored before
/// ReadLines uses it and before SaveSettings can write to it.
/// </summary>
[Microsoft.SmallVisualBasic.Library.HideFromIntellisense]
public static void Initialize() {
    _p_proendmsg = (Microsoft.SmallVisualBasic.Library.Primitive)"انتهى البرنامج.. اضغط أي زر لإغلاقه...";
    _p_unknowncommandmsg = (Microsoft.SmallVisualBasic.Library.Primitive)"أمر غير معروف: ";
    // Each keyword lives in its own field so the lists below and the code that uses them refer to
    // it by name. Changing a keyword text here changes every list entry built from it, because the
    // lists are built only after these assignments have run.
    _p__true = (Microsoft.SmallVisualBasic.Library.Primitive)"نعم";
    _p__false = (Microsoft.SmallVisualBasic.Library.Primitive)"لا";
    _p__if = (Microsoft.SmallVisualBasic.Library.Primitive)"لو";
    _p__elseif = (Microsoft.SmallVisualBasic.Library.Primitive)"أو لو";
    _p__else = (Microsoft.SmallVisualBasic.Library.Primitive)"وإلا";
    _p__endif = (Microsoft.SmallVisualBasic.Library.Primitive)"فقط";
    _p__and = (Microsoft.SmallVisualBasic.Library.Primitive)"و";
    _p__or = (Microsoft.SmallVisualBasic.Library.Primitive)"أو";
    _p__while = (Microsoft.SmallVisualBasic.Library.Primitive)"بينما";
    _p__wend = (Microsoft.SmallVisualBasic.Library.Primitive)"كرر";
    _p__for = (Microsoft.SmallVisualBasic.Library.Primitive)"من";
    _p__to1 = (Microsoft.SmallVisualBasic.Library.Primitive)"إلى";
    _p__to2 = (Microsoft.SmallVisualBasic.Library.Primitive)"حتى";
    _p__step = (Microsoft.SmallVisualBasic.Library.Primitive)"بزيادة";
    _p__next = (Microsoft.SmallVisualBasic.Library.Primitive)"زد";
    _p__exitloop = (Microsoft.SmallVisualBasic.Library.Primitive)"اخرج";
    _p__write = (Microsoft.SmallVisualBasic.Library.Primitive)"اكتب";
    _p__line1 = (Microsoft.SmallVisualBasic.Library.Primitive)"سطرا";
    _p__line2 = (Microsoft.SmallVisualBasic.Library.Primitive)"السطر";
    _p__read = (Microsoft.SmallVisualBasic.Library.Primitive)"اقرأ";
    _p__text1 = (Microsoft.SmallVisualBasic.Library.Primitive)"نصا";
    _p__text2 = (Microsoft.SmallVisualBasic.Library.Primitive)"النص";
    _p__number1 = (Microsoft.SmallVisualBasic.Library.Primitive)"عددا";
    _p__number2 = (Microsoft.SmallVisualBasic.Library.Primitive)"العدد";
    _p__random = (Microsoft.SmallVisualBasic.Library.Primitive)"عشوائي";
    _p__wait = (Microsoft.SmallVisualBasic.Library.Primitive)"انتظر";
    _p__sound = (Microsoft.SmallVisualBasic.Library.Primitive)"صوت";
    _p__beep = (Microsoft.SmallVisualBasic.Library.Primitive)"بيب";
    _p__bell = (Microsoft.SmallVisualBasic.Library.Primitive)"جرس";
    _p__ding = (Microsoft.SmallVisualBasic.Library.Primitive)"رنة";
    _p__click = (Microsoft.SmallVisualBasic.Library.Primitive)"ضغطة";
    _p__chime = (Microsoft.SmallVisualBasic.Library.Primitive)"نغمة";
    // This symbol is also read when the Operators list is built, so changing it here changes that
    // list's eleventh entry as well.
    _p__integraldivision = (Microsoft.SmallVisualBasic.Library.Primitive)"÷";
    _p__commentsymbol = (Microsoft.SmallVisualBasic.Library.Primitive)"#";
    // Each list starts as empty text, SetArrayValue at index 1 turns it into an array holding the
    // first item, and every AddNextItem appends the next one, so entries get indexes 1, 2, 3… in
    // the order written. Building in a temporary and assigning to the field once means the field
    // only ever holds the finished list.
    __tmparray__1 = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    // BasicWords ends with 32 entries, true at index 1 and chime at 32. The integral-division and
    // comment symbols are not among them, and the order differs from the assignments above: else
    // (4) comes before elseif (5), and wait (25) before random (26).
    __tmparray__1 = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(_p__true, __tmparray__1, (Microsoft.SmallVisualBasic.Library.Primitive)1d);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__false);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__if);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__else);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__elseif);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__endif);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__and);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__or);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__while);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__wend);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__for);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__to1);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__to2);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__step);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__next);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__exitloop);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__write);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__line1);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__line2);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__read);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__text1);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__text2);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__number1);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__number2);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__wait);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__random);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__sound);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__beep);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__bell);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__ding);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__click);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__1, _p__chime);
    _p_basicwords = __tmparray__1;
    // CommandsCompletionList ends with 18 entries, write at index 1. Some entries are two-word
    // phrases made by joining two keyword fields with one space, such as write followed by line2,
    // and sound followed by each of beep, bell, ding, click and chime.
    __tmparray__2 = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    __tmparray__2 = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(_p__write, __tmparray__2, (Microsoft.SmallVisualBasic.Library.Primitive)1d);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p__write, (Microsoft.SmallVisualBasic.Library.Primitive)" "), _p__line2));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__if);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__else);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__elseif);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__endif);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__while);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__wend);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__for);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__next);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__exitloop);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__wait);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, _p__sound);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p__sound, (Microsoft.SmallVisualBasic.Library.Primitive)" "), _p__beep));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p__sound, (Microsoft.SmallVisualBasic.Library.Primitive)" "), _p__bell));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p__sound, (Microsoft.SmallVisualBasic.Library.Primitive)" "), _p__ding));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p__sound, (Microsoft.SmallVisualBasic.Library.Primitive)" "), _p__click));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__2, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p__sound, (Microsoft.SmallVisualBasic.Library.Primitive)" "), _p__chime));
    _p_commandscompletionlist = __tmparray__2;
    __tmparray__3 = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    // OperatorsCompletionList ends with 9 entries: read joined with text1, read joined with
    // number1 (the first forms, not text2 or number2), then or, true, false, to1, to2, step and
    // random.
    __tmparray__3 = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p__read, (Microsoft.SmallVisualBasic.Library.Primitive)" "), _p__text1), __tmparray__3, (Microsoft.SmallVisualBasic.Library.Primitive)1d);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__3, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p__read, (Microsoft.SmallVisualBasic.Library.Primitive)" "), _p__number1));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__3, _p__or);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__3, _p__true);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__3, _p__false);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__3, _p__to1);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__3, _p__to2);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__3, _p__step);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__3, _p__random);
    _p_operatorscompletionlist = __tmparray__3;
    __tmparray__4 = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    // Operators ends with 13 single-symbol entries in this order: =, <, >, (, ), +, -, *, ×, /,
    // the integral-division symbol from its field, %, ^. Both * and × are listed, so either
    // multiplication sign is present.
    __tmparray__4 = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive)"=", __tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)1d);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"<");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)">");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"(");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)")");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"+");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"-");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"*");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"×");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"/");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, _p__integraldivision);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"%");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__4, (Microsoft.SmallVisualBasic.Library.Primitive)"^");
    _p_operators = __tmparray__4;
    // The font list is read once here and stored; the FontNames property below returns this stored
    // value.
    _p_fontnames = Microsoft.SmallVisualBasic.Library.Desktop.FontNames;
    // SaveSettings writes to the path held in this field, so reading and saving stay on the same
    // file only through this one assignment.
    _p__settingsfile = (Microsoft.SmallVisualBasic.Library.Primitive)"%LOCALAPPDATA%/Sahla.settings";
    // ReadLines returns the file's lines as an array indexed from 1, which the else branch below
    // reads by position.
    _p__settings = Microsoft.SmallVisualBasic.Library.File.ReadLines(_p__settingsfile);
    // When ReadLines yields empty text the defaults are used: Segoe UI at size 20, no bold, italic
    // or underline, black text on white, and FirstTime set to "True". Booleans are stored as the
    // texts "True" and "False", the same form ConvertToBoolean reads in this check.
    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(_p__settings == (Microsoft.SmallVisualBasic.Library.Primitive)"")) {
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive)"Segoe UI", _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FontName");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive)20d, _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FontSize");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive)"False", _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Bold");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive)"False", _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Italic");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive)"False", _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Underlined");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.WinForms.Colors.Black, _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"ForeColor");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.WinForms.Colors.White, _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"BackColor");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive)"True", _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FirstTime");
    } else {
        // Line n of the file goes to a fixed key: 1 FontName, 2 FontSize, 3 Bold, 4 Italic, 5
        // Underlined, 6 ForeColor, 7 BackColor, 8 FirstTime, exactly the order SaveSettings
        // writes, so both must be reordered together. For example, a file whose second line is 16
        // gives Ops["FontSize"] = 16. Values are taken as read, with no range or format check.
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p__settings, (Microsoft.SmallVisualBasic.Library.Primitive)1d), _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FontName");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p__settings, (Microsoft.SmallVisualBasic.Library.Primitive)2d), _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FontSize");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p__settings, (Microsoft.SmallVisualBasic.Library.Primitive)3d), _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Bold");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p__settings, (Microsoft.SmallVisualBasic.Library.Primitive)4d), _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Italic");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p__settings, (Microsoft.SmallVisualBasic.Library.Primitive)5d), _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Underlined");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p__settings, (Microsoft.SmallVisualBasic.Library.Primitive)6d), _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"ForeColor");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p__settings, (Microsoft.SmallVisualBasic.Library.Primitive)7d), _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"BackColor");
        _p_ops = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p__settings, (Microsoft.SmallVisualBasic.Library.Primitive)8d), _p_ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FirstTime");
    }
    // Statements, Tokens and Vars start as empty arrays, and LineIndex starts at 1, matching the
    // 1-based indexes every array in this file uses.
    _p_statements = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    _p_lineindex = (Microsoft.SmallVisualBasic.Library.Primitive)1d;
    _p_tokens = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    _p_vars = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    // These two fields hold names as text, not collections; the WhileStack and ForStack properties
    // return these names.
    _p_whilestack = (Microsoft.SmallVisualBasic.Library.Primitive)"WhileStack";
    _p_forstack = (Microsoft.SmallVisualBasic.Library.Primitive)"ForStack";
    // The keyword colour is kept as #RRGGBB hex text.
    _p__keywordscolor = (Microsoft.SmallVisualBasic.Library.Primitive)"#7777ff";
    // The editor textbox and the two label fields start as empty text until a control is assigned
    // to them.
    _p_editortextbox = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    _p_lblformat = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    _p_lblline = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    // Runtime flags use the same "True"/"False" text form as the settings. Every flag here starts
    // "False" except _p__initializing, which starts "True".
    _p_terminated = (Microsoft.SmallVisualBasic.Library.Primitive)"False";
    _p__coloringrequested = (Microsoft.SmallVisualBasic.Library.Primitive)"False";
    _p__stillcoloring = (Microsoft.SmallVisualBasic.Library.Primitive)"False";
    _p__initializing = (Microsoft.SmallVisualBasic.Library.Primitive)"True";
    // Sets the form name "module1" as the parent that timers are attached to.
    Microsoft.SmallVisualBasic.WinForms.Forms.TimerParentForm = (Microsoft.SmallVisualBasic.Library.Primitive)"module1";
    _p_indentlevel = (Microsoft.SmallVisualBasic.Library.Primitive)0d;
    // Counter names form a nine-entry list of single letters at indexes 1 to 9, built the same way
    // as the keyword lists.
    __tmparray__46 = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    __tmparray__46 = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive)"ن", __tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)1d);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)"م");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)"ل");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)"ك");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)"و");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)"ي");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)"ت");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)"ج");
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(__tmparray__46, (Microsoft.SmallVisualBasic.Library.Primitive)"د");
    _p_counternames = __tmparray__46;
    // The conversion flag starts "False" and the letters map starts empty.
    _p_converttoensahla = (Microsoft.SmallVisualBasic.Library.Primitive)"False";
    _p_lettersmap = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    // The English keyword texts mirror the Arabic fields one for one. Where the Arabic set has two
    // words for one role (to, line, text, number), the second English form is the first with "2"
    // appended, such as To and To2, so every field keeps a distinct text. The sound field maps to
    // "Play".
    _p__entrue = (Microsoft.SmallVisualBasic.Library.Primitive)"True";
    _p__enfalse = (Microsoft.SmallVisualBasic.Library.Primitive)"False";
    _p__enif = (Microsoft.SmallVisualBasic.Library.Primitive)"If";
    _p__enelseif = (Microsoft.SmallVisualBasic.Library.Primitive)"ElseIf";
    _p__enelse = (Microsoft.SmallVisualBasic.Library.Primitive)"Else";
    _p__enendif = (Microsoft.SmallVisualBasic.Library.Primitive)"EndIf";
    _p__enand = (Microsoft.SmallVisualBasic.Library.Primitive)"And";
    _p__enor = (Microsoft.SmallVisualBasic.Library.Primitive)"Or";
    _p__enwhile = (Microsoft.SmallVisualBasic.Library.Primitive)"While";
    _p__enwend = (Microsoft.SmallVisualBasic.Library.Primitive)"Wend";
    _p__enfor = (Microsoft.SmallVisualBasic.Library.Primitive)"For";
    _p__ento1 = (Microsoft.SmallVisualBasic.Library.Primitive)"To";
    _p__ento2 = (Microsoft.SmallVisualBasic.Library.Primitive)"To2";
    _p__enstep = (Microsoft.SmallVisualBasic.Library.Primitive)"Step";
    _p__ennext = (Microsoft.SmallVisualBasic.Library.Primitive)"Next";
    _p__enexitloop = (Microsoft.SmallVisualBasic.Library.Primitive)"Exit";
    _p__enwrite = (Microsoft.SmallVisualBasic.Library.Primitive)"Write";
    _p__enline1 = (Microsoft.SmallVisualBasic.Library.Primitive)"Line";
    _p__enline2 = (Microsoft.SmallVisualBasic.Library.Primitive)"Line2";
    _p__enread = (Microsoft.SmallVisualBasic.Library.Primitive)"Read";
    _p__entext1 = (Microsoft.SmallVisualBasic.Library.Primitive)"Text";
    _p__entext2 = (Microsoft.SmallVisualBasic.Library.Primitive)"Text2";
    _p__ennumber1 = (Microsoft.SmallVisualBasic.Library.Primitive)"Number";
    _p__ennumber2 = (Microsoft.SmallVisualBasic.Library.Primitive)"Number2";
    _p__enrandom = (Microsoft.SmallVisualBasic.Library.Primitive)"Random";
    _p__enwait = (Microsoft.SmallVisualBasic.Library.Primitive)"Wait";
    _p__ensound = (Microsoft.SmallVisualBasic.Library.Primitive)"Play";
    _p__enbeep = (Microsoft.SmallVisualBasic.Library.Primitive)"Beep";
    _p__enbell = (Microsoft.SmallVisualBasic.Library.Primitive)"Bell";
    _p__ending = (Microsoft.SmallVisualBasic.Library.Primitive)"Ding";
    _p__enclick = (Microsoft.SmallVisualBasic.Library.Primitive)"Click";
    _p__enchime = (Microsoft.SmallVisualBasic.Library.Primitive)"Chime";
    // The C# literal "\\" is a single backslash, which is this set's integral-division symbol. The
    // comment symbol is an apostrophe.
    _p__enintegraldivision = (Microsoft.SmallVisualBasic.Library.Primitive)"\\";
    _p__encommentsymbol = (Microsoft.SmallVisualBasic.Library.Primitive)"'";
    // Both token arrays start empty.
    _p_orgtokes = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    _p_desttokes = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
}

/// <summary>
/// Builds a 1-based array of the eight values taken from ops by key and writes it one value per
/// line to the path Initialize stored. For example, ops["Bold"] = "True" becomes the third line,
/// which Initialize later reads back into Bold. The key order here must match Initialize's read
/// order, or values come back under the wrong keys on the next start. It writes the ops argument,
/// not the Ops field, so a caller must pass the settings it wants to keep.
/// </summary>
public static void SaveSettings(Microsoft.SmallVisualBasic.Library.Primitive ops) {
    // Starts as empty text; the SetArrayValue call at index 1 turns it into the array that the
    // following AddNextItem calls extend.
    Microsoft.SmallVisualBasic.Library.Primitive settings = (Microsoft.SmallVisualBasic.Library.Primitive)"";
    settings = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FontName"), settings, (Microsoft.SmallVisualBasic.Library.Primitive)1d);
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(settings, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FontSize"));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(settings, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Bold"));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(settings, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Italic"));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(settings, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(ops, (Microsoft.SmallVisualBasic.Library.Primitive)"Underlined"));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(settings, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(ops, (Microsoft.SmallVisualBasic.Library.Primitive)"ForeColor"));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(settings, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(ops, (Microsoft.SmallVisualBasic.Library.Primitive)"BackColor"));
    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(settings, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(ops, (Microsoft.SmallVisualBasic.Library.Primitive)"FirstTime"));
    Microsoft.SmallVisualBasic.Library.File.WriteLines(_p__settingsfile, settings);
}

/// <summary>
/// Set by Initialize to the 32-entry keyword list. The setter replaces the whole list with no
/// check.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive BasicWords {
    get {
        return _p_basicwords;
    }
    set {
        _p_basicwords = value;
    }
}

/// <summary>
/// Set by Initialize to the 18-entry list of commands and two-word command phrases.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive CommandsCompletionList {
    get {
        return _p_commandscompletionlist;
    }
    set {
        _p_commandscompletionlist = value;
    }
}

/// <summary>
/// Set by Initialize to the 9-entry list that starts with the two read phrases.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive OperatorsCompletionList {
    get {
        return _p_operatorscompletionlist;
    }
    set {
        _p_operatorscompletionlist = value;
    }
}

/// <summary>
/// Set by Initialize to the 13 operator symbols, including the integral-division symbol taken from
/// its field.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive Operators {
    get {
        return _p_operators;
    }
    set {
        _p_operators = value;
    }
}

/// <summary>
/// Returns the font list stored once by Initialize, not a fresh read of Desktop.FontNames.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive FontNames {
    get {
        return _p_fontnames;
    }
    set {
        _p_fontnames = value;
    }
}

/// <summary>
/// Keyed by FontName, FontSize, Bold, Italic, Underlined, ForeColor, BackColor and FirstTime. These
/// are the eight keys that Initialize fills and SaveSettings reads, so a new setting must be added
/// to both.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive Ops {
    get {
        return _p_ops;
    }
    set {
        _p_ops = value;
    }
}

/// <summary>
/// Starts as an empty array after Initialize.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive Statements {
    get {
        return _p_statements;
    }
    set {
        _p_statements = value;
    }
}

/// <summary>
/// Tagged as a number and set to 1 by Initialize, the first index of a 1-based array.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Number)]
public static Microsoft.SmallVisualBasic.Library.Primitive LineIndex {
    get {
        return _p_lineindex;
    }
    set {
        _p_lineindex = value;
    }
}

/// <summary>
/// Starts as an empty array after Initialize.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive Tokens {
    get {
        return _p_tokens;
    }
    set {
        _p_tokens = value;
    }
}

/// <summary>
/// Starts as an empty array after Initialize.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Array)]
public static Microsoft.SmallVisualBasic.Library.Primitive Vars {
    get {
        return _p_vars;
    }
    set {
        _p_vars = value;
    }
}

/// <summary>
/// Holds the name text "WhileStack" after Initialize, not a collection.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Primitive)]
public static Microsoft.SmallVisualBasic.Library.Primitive WhileStack {
    get {
        return _p_whilestack;
    }
    set {
        _p_whilestack = value;
    }
}

/// <summary>
/// Holds the name text "ForStack" after Initialize, not a collection.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.Primitive)]
public static Microsoft.SmallVisualBasic.Library.Primitive ForStack {
    get {
        return _p_forstack;
    }
    set {
        _p_forstack = value;
    }
}

/// <summary>
/// Tagged as a TextBox, but it holds empty text after Initialize until a control is assigned
/// through the setter.
/// </summary>
[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.TextBox)]
public static Microsoft.SmallVisualBasic.Library.Primitive EditorTextBox {
    get {
        return _p_editortextbox;
    }
    set {
        _p_editortextbox = value;
    }
}

}

#pragma warning restore 1591
