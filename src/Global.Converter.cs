public sealed partial class Global
{
  /// <summary>
  ///   Converts the editor's code: to Small Basic, to English Sahla, or English Sahla back to Arabic Sahla
  /// </summary>
  [Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.String)]
  public static Microsoft.SmallVisualBasic.Library.Primitive ConvertSahlaCode(Microsoft.SmallVisualBasic.Library.Primitive code, Microsoft.SmallVisualBasic.Library.Primitive toEnSahla, Microsoft.SmallVisualBasic.Library.Primitive forwardConversion)
  {
    // Windows line breaks are turned into bare line feeds, so splitting on the line feed alone
    // below leaves no trailing carriage return on any line. A carriage return left on a line could
    // become part of its last token.
    Microsoft.SmallVisualBasic.Library.Primitive _p_code = Microsoft.SmallVisualBasic.Library.Text.Replace(code, Microsoft.SmallVisualBasic.WinForms.Chars.CrLf, Microsoft.SmallVisualBasic.WinForms.Chars.Lf);
    return Global._ConvertSahlaCode(_p_code, toEnSahla, forwardConversion);
  }

  /// <summary>
  ///   Converts Sahla code line by line, keeping each line's leading spaces
  /// </summary>
  [Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.String)]
  private static Microsoft.SmallVisualBasic.Library.Primitive _ConvertSahlaCode(Microsoft.SmallVisualBasic.Library.Primitive code, Microsoft.SmallVisualBasic.Library.Primitive toEnSahla, Microsoft.SmallVisualBasic.Library.Primitive forwardConversion)
  {
    // ConvertLine takes no arguments, so every per-conversion setting, this flag included, is
    // placed in shared fields before the line loop starts.
    _p_converttoensahla = toEnSahla;
    // The token tables must be filled before the loop, because the Tokenize call below reads the
    // source-language comment symbol out of _p_orgtokes. Rebuilding them on every call lets
    // consecutive calls run in opposite directions.
    Global.InitTransTokes(forwardConversion);
    Global.MapLetters(forwardConversion);
    // Clearing the shared variable table keeps names collected during an earlier conversion out of
    // this one.
    _p_vars = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    
    // Every line of the source becomes one element of the shared statements array. The output
    // keeps one line for each element.
    _p_statements = Microsoft.SmallVisualBasic.Library.Text.Split(code, Microsoft.SmallVisualBasic.WinForms.Chars.Lf, "False", "False");
    // _p_lineindex counts source lines from 1 and is passed to Tokenize alongside each line. It
    // moves in step with the loop counter.
    _p_lineindex = 1;
    Microsoft.SmallVisualBasic.Library.Primitive _p_outputlines = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    
    // The loop walks the array's own index list, so it follows whatever keys Split produced
    // instead of assuming they run 1..n.
    Microsoft.SmallVisualBasic.Library.Primitive statementsArr = _p_statements;
    Microsoft.SmallVisualBasic.Library.Primitive statementIndices = Microsoft.SmallVisualBasic.Library.Array.GetAllIndices(statementsArr);
    Microsoft.SmallVisualBasic.Library.Primitive statementCount = Microsoft.SmallVisualBasic.Library.Array.GetItemCount(statementIndices);
    
    Microsoft.SmallVisualBasic.Library.Primitive _p_loopIndex;
    for (_p_loopIndex = 1;
    Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(_p_loopIndex <= statementCount); _p_loopIndex = (_p_loopIndex + 1))
    {
      Microsoft.SmallVisualBasic.Library.Primitive _p_Line = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(statementsArr, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(statementIndices, _p_loopIndex));
      
      // Indentation is measured here and put back after conversion, so the converted code keeps
      // its shape whatever ConvertLine returns.
      Microsoft.SmallVisualBasic.Library.Primitive _p_leadingspaces = 0;
      // The line text is treated as an array of its characters. Its indices are walked like those
      // of any other array.
      Microsoft.SmallVisualBasic.Library.Primitive lineArr = _p_Line;
      Microsoft.SmallVisualBasic.Library.Primitive charIndices = Microsoft.SmallVisualBasic.Library.Array.GetAllIndices(lineArr);
      Microsoft.SmallVisualBasic.Library.Primitive charCount = Microsoft.SmallVisualBasic.Library.Array.GetItemCount(charIndices);
      
      Microsoft.SmallVisualBasic.Library.Primitive _p_charLoopIndex;
      for (_p_charLoopIndex = 1;
      Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(_p_charLoopIndex <= charCount); _p_charLoopIndex = (_p_charLoopIndex + 1))
      {
        Microsoft.SmallVisualBasic.Library.Primitive _p_ch = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(lineArr, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(charIndices, _p_charLoopIndex));
        // Only the plain space character counts, and the first other character ends the scan. For
        // example, "   x = 1" gives 3, and a line made only of spaces counts all of them. A tab
        // stops the count at once.
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((_p_ch == " ")))
        {
          _p_leadingspaces = (_p_leadingspaces + 1);
        }
        else
        {
          break;
        }
      }
      // The comment symbol is looked up under its English key in _p_orgtokes, which holds
      // source-language words. The symbol handed to Tokenize is therefore the one written in the
      // code being read, in either direction.
      Global.Tokenize(_p_Line, _p_lineindex, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p_orgtokes, _p__encommentsymbol));
      // Exactly the counted number of spaces is put in front of the converted text. Indentation
      // therefore survives even if ConvertLine trims it away.
      Microsoft.SmallVisualBasic.WinForms.ArrayEx.Append(_p_outputlines, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Text.Repeat(" ", _p_leadingspaces), Global.ConvertLine()));
      _p_lineindex = (_p_lineindex + 1);
    }
    // Output lines are joined with Windows line breaks, although the input was reduced to bare
    // line feeds earlier.
    return Microsoft.SmallVisualBasic.WinForms.ArrayEx.Join(_p_outputlines, Microsoft.SmallVisualBasic.WinForms.Chars.CrLf);
  }
  
  /// <summary>
  ///   Map Unicode characters to their Latin equivalents
  /// </summary>
  public static void MapLetters(Microsoft.SmallVisualBasic.Library.Primitive forwardConversion)
  {
    // The map is emptied first because the two directions use completely different key sets.
    // Without the reset, entries from a previous call in the other direction would still match
    // letters.
    _p_lettersmap = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(forwardConversion))
    {
      // In the forward map each key is a single Arabic letter and its value is a Latin spelling.
      // ConvertVarName's two-character lookup therefore never matches in this direction, and names
      // are spelled one letter at a time. Letters without a one-letter spelling get a longer form
      // ending in an underscore.
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("a", _p_lettersmap, "ا");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("a_", _p_lettersmap, "أ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("aa_", _p_lettersmap, "آ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("a1_", _p_lettersmap, "إ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("a2_", _p_lettersmap, "ء");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("a3_", _p_lettersmap, "ئ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("a4_", _p_lettersmap, "ؤ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("b", _p_lettersmap, "ب");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("t", _p_lettersmap, "ت");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("th_", _p_lettersmap, "ث");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("g", _p_lettersmap, "ج");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("hh_", _p_lettersmap, "ح");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("kh_", _p_lettersmap, "خ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("d", _p_lettersmap, "د");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("the_", _p_lettersmap, "ذ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("r", _p_lettersmap, "ر");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("z", _p_lettersmap, "ز");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("s", _p_lettersmap, "س");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("sh_", _p_lettersmap, "ش");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ss_", _p_lettersmap, "ص");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("dh_", _p_lettersmap, "ض");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("t1_", _p_lettersmap, "ط");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("zh_", _p_lettersmap, "ظ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("_3_", _p_lettersmap, "ع");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("gh_", _p_lettersmap, "غ");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("f", _p_lettersmap, "ف");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("q", _p_lettersmap, "ق");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("k", _p_lettersmap, "ك");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("l", _p_lettersmap, "ل");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("m", _p_lettersmap, "م");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("n", _p_lettersmap, "ن");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("h", _p_lettersmap, "ه");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("o", _p_lettersmap, "و");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("y", _p_lettersmap, "ي");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("t2_", _p_lettersmap, "ة");
    }
    else
    {
      // In the reverse map the keys are Latin letters or letter pairs and the values are Arabic
      // letters. Several keys share a value: "ce", "ci", "cy" and "s" all become س. The pairs
      // ("ce" through "ow") are the entries ConvertVarName tries before single letters, so "sh"
      // yields ش rather than س followed by ه.
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("س", _p_lettersmap, "ce");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("س", _p_lettersmap, "ci");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("س", _p_lettersmap, "cy");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ش", _p_lettersmap, "ch");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ش", _p_lettersmap, "sh");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ف", _p_lettersmap, "ph");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("غ", _p_lettersmap, "gh");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ذ", _p_lettersmap, "th");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ي", _p_lettersmap, "ie");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ي", _p_lettersmap, "ei");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ي", _p_lettersmap, "ea");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("و", _p_lettersmap, "ou");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("و", _p_lettersmap, "ow");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ا", _p_lettersmap, "a");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ب", _p_lettersmap, "b");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ك", _p_lettersmap, "c");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("د", _p_lettersmap, "d");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ي", _p_lettersmap, "e");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ف", _p_lettersmap, "f");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ج", _p_lettersmap, "g");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ه", _p_lettersmap, "h");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ي", _p_lettersmap, "i");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ج", _p_lettersmap, "j");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ك", _p_lettersmap, "k");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ل", _p_lettersmap, "l");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("م", _p_lettersmap, "m");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ن", _p_lettersmap, "n");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("و", _p_lettersmap, "o");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ب", _p_lettersmap, "p");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ق", _p_lettersmap, "q");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ر", _p_lettersmap, "r");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("س", _p_lettersmap, "s");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ت", _p_lettersmap, "t");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("و", _p_lettersmap, "u");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ف", _p_lettersmap, "v");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("و", _p_lettersmap, "w");
      // "x" is the only key whose value has two Arabic letters, so one Latin letter can grow into
      // two characters of output.
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("كس", _p_lettersmap, "x");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ي", _p_lettersmap, "y");
      _p_lettersmap = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue("ز", _p_lettersmap, "z");
    }
  }

  /// <summary>
  ///   Fill the words to convert from and to, keyed by their English names
  /// </summary>
  public static void InitTransTokes(Microsoft.SmallVisualBasic.Library.Primitive forwardConversion)
  {
    // Both tables are rebuilt from empty on every call, so no word from the other direction stays
    // behind.
    _p_orgtokes = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    _p_desttokes = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
    // Each call pairs the English field with its Arabic counterpart. Adding a word to the
    // conversion takes one more line here with both spellings.
    Global._AddTransToke(_p__entrue, _p__true, forwardConversion);
    Global._AddTransToke(_p__enfalse, _p__false, forwardConversion);
    Global._AddTransToke(_p__enif, _p__if, forwardConversion);
    Global._AddTransToke(_p__enelseif, _p__elseif, forwardConversion);
    Global._AddTransToke(_p__enelse, _p__else, forwardConversion);
    Global._AddTransToke(_p__enendif, _p__endif, forwardConversion);
    Global._AddTransToke(_p__enand, _p__and, forwardConversion);
    Global._AddTransToke(_p__enor, _p__or, forwardConversion);
    Global._AddTransToke(_p__enwhile, _p__while, forwardConversion);
    Global._AddTransToke(_p__enwend, _p__wend, forwardConversion);
    Global._AddTransToke(_p__enfor, _p__for, forwardConversion);
    // Words with two accepted forms, such as to, line, text and number, are registered as separate
    // pairs, each under its own English key.
    Global._AddTransToke(_p__ento1, _p__to1, forwardConversion);
    Global._AddTransToke(_p__ento2, _p__to2, forwardConversion);
    Global._AddTransToke(_p__enstep, _p__step, forwardConversion);
    Global._AddTransToke(_p__ennext, _p__next, forwardConversion);
    Global._AddTransToke(_p__enexitloop, _p__exitloop, forwardConversion);
    Global._AddTransToke(_p__enwrite, _p__write, forwardConversion);
    Global._AddTransToke(_p__enline1, _p__line1, forwardConversion);
    Global._AddTransToke(_p__enline2, _p__line2, forwardConversion);
    Global._AddTransToke(_p__enread, _p__read, forwardConversion);
    Global._AddTransToke(_p__entext1, _p__text1, forwardConversion);
    Global._AddTransToke(_p__entext2, _p__text2, forwardConversion);
    Global._AddTransToke(_p__ennumber1, _p__number1, forwardConversion);
    Global._AddTransToke(_p__ennumber2, _p__number2, forwardConversion);
    Global._AddTransToke(_p__enrandom, _p__random, forwardConversion);
    Global._AddTransToke(_p__enwait, _p__wait, forwardConversion);
    Global._AddTransToke(_p__ensound, _p__sound, forwardConversion);
    Global._AddTransToke(_p__enbeep, _p__beep, forwardConversion);
    Global._AddTransToke(_p__enbell, _p__bell, forwardConversion);
    Global._AddTransToke(_p__ending, _p__ding, forwardConversion);
    Global._AddTransToke(_p__enclick, _p__click, forwardConversion);
    Global._AddTransToke(_p__enchime, _p__chime, forwardConversion);
    Global._AddTransToke(_p__enintegraldivision, _p__integraldivision, forwardConversion);
    Global._AddTransToke(_p__encommentsymbol, _p__commentsymbol, forwardConversion);
  }

  /// <summary>
  /// Both tables are keyed by the English field value. Going forward, _p_orgtokes holds the Arabic
  /// word and _p_desttokes the English word, so Arabic source becomes English. In reverse the two
  /// roles swap: _p_orgtokes holds the English word and _p_desttokes the Arabic word. A word's
  /// source and destination forms can therefore always be found under the same key.
  /// </summary>
  private static void _AddTransToke(Microsoft.SmallVisualBasic.Library.Primitive enWord, Microsoft.SmallVisualBasic.Library.Primitive arWord, Microsoft.SmallVisualBasic.Library.Primitive forwardConversion)
  {
    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(forwardConversion))
    {
      _p_orgtokes = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(arWord, _p_orgtokes, enWord);
      _p_desttokes = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(enWord, _p_desttokes, enWord);
    }
    else
    {
      _p_orgtokes = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(enWord, _p_orgtokes, enWord);
      _p_desttokes = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(arWord, _p_desttokes, enWord);
    }
  }

  /// <summary>
  ///   Spell a variable name through the letters map: two letters that have an entry go together
  /// </summary>
  [Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.String)]
  public static Microsoft.SmallVisualBasic.Library.Primitive ConvertVarName(Microsoft.SmallVisualBasic.Library.Primitive varName)
  {
    // An empty name skips the loop and returns an empty string.
    Microsoft.SmallVisualBasic.Library.Primitive _p_result = "";
    Microsoft.SmallVisualBasic.Library.Primitive _p_length = Microsoft.SmallVisualBasic.Library.Text.GetLength(varName);
    Microsoft.SmallVisualBasic.Library.Primitive _p_i = 1;
    while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(_p_i <= _p_length))
    {
      // A two-character window is tried first. Near the end of the name GetSubText returns just
      // one character, which the length check below keeps from being treated as a pair.
      Microsoft.SmallVisualBasic.Library.Primitive _p_letters = Microsoft.SmallVisualBasic.Library.Text.GetSubText(varName, _p_i, 2);
      // A pair is taken only if it has its own map entry. Otherwise just the single character at
      // the current position is used, and the position moves by one.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_And(Microsoft.SmallVisualBasic.Library.Text.GetLength(_p_letters) == 2, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p_lettersmap, _p_letters) != "")))
      {
        _p_i = _p_i + 2;
      }
      else
      {
        // The name is indexed as a character array here, taking the single character at position
        // i.
        _p_letters = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(varName, _p_i);
        _p_i = _p_i + 1;
      }
      // Characters with no map entry, such as digits or symbols, are copied through unchanged. For
      // example, in reverse mode "shape" reads "sh" as ش, "a" as ا, "p" as ب and the final "e" as
      // ي, giving شابي.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p_lettersmap, _p_letters) != ""))
      {
        _p_letters = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p_lettersmap, _p_letters);
      }
      _p_result = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(_p_result, _p_letters);
    }
    return _p_result;
  }
}
