/*
 * Converts one tokenized source line from one keyword vocabulary to another, choosing the kind of
 * statement from the line's first token and rebuilding it as text. Both methods read shared state:
 * the current line's tokens in _p_tokens, where element 3 of each token holds its text, and the
 * keyword tables _p_orgtokes and _p_desttokes, which are looked up by the same keys. The
 * _p_converttoensahla flag chooses between writing destination keywords and writing fixed call
 * text such as Program.Delay(...). Expression parts are built by BuildExpressionText, and element
 * 1 of its result holds the converted text. Names from assignments and For headers are stored in
 * _p_vars so that a later Next line can reuse the converted loop-variable name.
 */
using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global
{
    /// <summary>
    /// Returns the converted text of the current line. It tests the first token against each source
    /// keyword in turn, and the first match decides the output. Wait, Write, Next, If, ElseIf,
    /// ExitLoop and Sound produce different text depending on _p_converttoensahla. While, Wend,
    /// Else and EndIf take their keyword from _p_desttokes in both directions, so that table must
    /// hold the target keywords for either direction. A line that matches nothing and is not an
    /// assignment is returned unchanged.
    /// </summary>
    [ReturnValueType(VariableType.String)]
    public static Primitive ConvertLine()
    {
      // The count decides the optional forms: a bare Wait, a Write of an empty line, and whether
      // an assignment has a right-hand side.
      Primitive _p_tokencount = ArrayEx.GetCount(_p_tokens);
      // The first token's text is trimmed before any comparison, so surrounding spaces do not stop
      // a keyword match.
      Primitive _p_firsttoken = Text.Trim(Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)1), (Primitive)3));
      // Only the first character is compared with the source comment symbol, so the comment text
      // itself is never tokenized or converted.
      if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(_p_firsttoken, (Primitive)1) == Primitive.GetArrayValue(_p_orgtokes, _p__encommentsymbol)))
      {
        // Replaces character 1 of the trimmed first token with the destination comment symbol, and
        // returns only that token.
        _p_firsttoken = Primitive.SetArrayValue(Primitive.GetArrayValue(_p_desttokes, _p__encommentsymbol), _p_firsttoken, (Primitive)1);
        return _p_firsttoken;
      }
      Primitive _p_expresult;
      // Every keyword test below compares the whole trimmed first token with the source keyword
      // stored under one key.
      if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enwait), (Primitive)"False")))
      {
        // With no operand, the Ensahla side gets the bare keyword, and the other side gets a fixed
        // one-second delay in milliseconds.
        if (Primitive.ConvertToBoolean(_p_tokencount == (Primitive)1))
        {
          if (Primitive.ConvertToBoolean(_p_converttoensahla))
          {
            return Primitive.GetArrayValue(_p_desttokes, _p__enwait);
          }
          else
          {
            return (Primitive)"Program.Delay(1000)";
          }
        }
        // The delay operand starts at token 2, right after the keyword, and runs through whatever
        // BuildExpressionText takes.
        _p_expresult = BuildExpressionText((Primitive)2);
        if (Primitive.ConvertToBoolean(_p_converttoensahla))
        {
          return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enwait), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1));
        }
        else
        {
          return Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"Program.Delay(", Primitive.GetArrayValue(_p_expresult, (Primitive)1)), (Primitive)")");
        }
      }
      else
      {
        // A Write line has three forms: a line keyword followed by nothing, a line keyword
        // followed by an expression, or an expression alone.
        if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enwrite), (Primitive)"False")))
        {
          // Token 2 is checked against two source spellings of the line keyword. Either spelling
          // is written out as the single destination keyword stored under _p__enline1.
          Primitive _p_lastword = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)2), (Primitive)3);
          if (Primitive.ConvertToBoolean(Primitive.op_Or(Text.AreEquals(_p_lastword, Primitive.GetArrayValue(_p_orgtokes, _p__enline1), (Primitive)"False"), Text.AreEquals(_p_lastword, Primitive.GetArrayValue(_p_orgtokes, _p__enline2), (Primitive)"False"))))
          {
            // Exactly two tokens, the keyword and the line word, mean an empty line. This becomes
            // TW.WriteLine("") or the destination Write and line keyword pair.
            if (Primitive.ConvertToBoolean(_p_tokencount == (Primitive)2))
            {
              if (Primitive.ConvertToBoolean(_p_converttoensahla))
              {
                return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enwrite), (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__enline1));
              }
              else
              {
                return (Primitive)("TW.WriteLine(\"\")");
              }
            }
            else
            {
              // The expression starts at token 3 because tokens 1 and 2 are the keyword and the
              // line word.
              _p_expresult = BuildExpressionText((Primitive)3);
              if (Primitive.ConvertToBoolean(_p_converttoensahla))
              {
                return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enwrite), (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__enline1)), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1));
              }
              else
              {
                return Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"TW.WriteLine(", Primitive.GetArrayValue(_p_expresult, (Primitive)1)), (Primitive)")");
              }
            }
          }
          else
          {
            // Without a line word, the output is TW.Write, which writes without ending the line,
            // and the expression starts at token 2.
            _p_expresult = BuildExpressionText((Primitive)2);
            if (Primitive.ConvertToBoolean(_p_converttoensahla))
            {
              return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enwrite), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1));
            }
            else
            {
              return Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"TW.Write(", Primitive.GetArrayValue(_p_expresult, (Primitive)1)), (Primitive)")");
            }
          }
        }
        else
        {
          // For headers need from, to and optional step operands, so they are built separately.
          if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enfor), (Primitive)"False")))
          {
            return ConvertForLoopHeader();
          }
          else
          {
            // Only the Ensahla direction repeats the loop variable after Next. Its converted name
            // is read from _p_vars under token 2's text, so the matching For header must have been
            // converted first.
            if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__ennext), (Primitive)"False")))
            {
              if (Primitive.ConvertToBoolean(_p_converttoensahla))
              {
                return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__ennext), (Primitive)" "), Primitive.GetArrayValue(_p_vars, Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)2), (Primitive)3)));
              }
              else
              {
                return Primitive.GetArrayValue(_p_desttokes, _p__ennext);
              }
            }
            else
            {
              // While is written the same way in both directions: the destination keyword, a
              // space, then the condition built from token 2.
              if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enwhile), (Primitive)"False")))
              {
                _p_expresult = BuildExpressionText((Primitive)2);
                return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enwhile), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1));
              }
              else
              {
                if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enwend), (Primitive)"False")))
                {
                  return Primitive.GetArrayValue(_p_desttokes, _p__enwend);
                }
                else
                {
                  // If and ElseIf differ by direction only in the trailing " Then". It is appended
                  // when not converting to Ensahla and left off when converting.
                  if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enif), (Primitive)"False")))
                  {
                    _p_expresult = BuildExpressionText((Primitive)2);
                    if (Primitive.ConvertToBoolean(_p_converttoensahla))
                    {
                      return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enif), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1));
                    }
                    else
                    {
                      return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enif), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1)), (Primitive)" Then");
                    }
                  }
                  else
                  {
                    // ElseIf follows the same rule as If: the condition starts at token 2, and "
                    // Then" is added only outside the Ensahla direction.
                    if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enelseif), (Primitive)"False")))
                    {
                      _p_expresult = BuildExpressionText((Primitive)2);
                      if (Primitive.ConvertToBoolean(_p_converttoensahla))
                      {
                        return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enelseif), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1));
                      }
                      else
                      {
                        return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enelseif), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1)), (Primitive)" Then");
                      }
                    }
                    else
                    {
                      if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enelse), (Primitive)"False")))
                      {
                        return Primitive.GetArrayValue(_p_desttokes, _p__enelse);
                      }
                      else
                      {
                        if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enendif), (Primitive)"False")))
                        {
                          return Primitive.GetArrayValue(_p_desttokes, _p__enendif);
                        }
                        else
                        {
                          // ExitLoop outside the Ensahla direction is the fixed word ExitLoop
                          // rather than a table entry.
                          if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enexitloop), (Primitive)"False")))
                          {
                            if (Primitive.ConvertToBoolean(_p_converttoensahla))
                            {
                              return Primitive.GetArrayValue(_p_desttokes, _p__enexitloop);
                            }
                            else
                            {
                              return (Primitive)"ExitLoop";
                            }
                          }
                          else
                          {
                            // Sound takes a subtype from token 2. The five named subtypes each map
                            // to a fixed Sound call or to the destination Sound keyword plus the
                            // destination subtype keyword.
                            if (Primitive.ConvertToBoolean(Text.AreEquals(_p_firsttoken, Primitive.GetArrayValue(_p_orgtokes, _p__ensound), (Primitive)"False")))
                            {
                              // Token 2 is compared with the beep, bell, ding, click and chime
                              // keywords in that order. The first match wins.
                              Primitive _p_soundtype = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)2), (Primitive)3);
                              if (Primitive.ConvertToBoolean(Text.AreEquals(_p_soundtype, Primitive.GetArrayValue(_p_orgtokes, _p__enbeep), (Primitive)"False")))
                              {
                                if (Primitive.ConvertToBoolean(_p_converttoensahla))
                                {
                                  return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__ensound), (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__enbeep));
                                }
                                else
                                {
                                  return (Primitive)("Sound.PlayBeep()");
                                }
                              }
                              else
                              {
                                if (Primitive.ConvertToBoolean(Text.AreEquals(_p_soundtype, Primitive.GetArrayValue(_p_orgtokes, _p__enbell), (Primitive)"False")))
                                {
                                  if (Primitive.ConvertToBoolean(_p_converttoensahla))
                                  {
                                    return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__ensound), (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__enbell));
                                  }
                                  else
                                  {
                                    return (Primitive)("Sound.PlayBellRing()");
                                  }
                                }
                                else
                                {
                                  if (Primitive.ConvertToBoolean(Text.AreEquals(_p_soundtype, Primitive.GetArrayValue(_p_orgtokes, _p__ending), (Primitive)"False")))
                                  {
                                    if (Primitive.ConvertToBoolean(_p_converttoensahla))
                                    {
                                      return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__ensound), (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__ending));
                                    }
                                    else
                                    {
                                      return (Primitive)("Sound.PlayDing()");
                                    }
                                  }
                                  else
                                  {
                                    if (Primitive.ConvertToBoolean(Text.AreEquals(_p_soundtype, Primitive.GetArrayValue(_p_orgtokes, _p__enclick), (Primitive)"False")))
                                    {
                                      if (Primitive.ConvertToBoolean(_p_converttoensahla))
                                      {
                                        return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__ensound), (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__enclick));
                                      }
                                      else
                                      {
                                        return (Primitive)("Sound.PlayClick()");
                                      }
                                    }
                                    else
                                    {
                                      if (Primitive.ConvertToBoolean(Text.AreEquals(_p_soundtype, Primitive.GetArrayValue(_p_orgtokes, _p__enchime), (Primitive)"False")))
                                      {
                                        if (Primitive.ConvertToBoolean(_p_converttoensahla))
                                        {
                                          return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__ensound), (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__enchime));
                                        }
                                        else
                                        {
                                          return (Primitive)("Sound.PlayChime()");
                                        }
                                      }
                                      else
                                      {
                                        // Any other token after Sound is treated as an expression
                                        // starting at token 2 and passed to Sound.Play(...), or
                                        // placed after the Sound keyword.
                                        _p_expresult = BuildExpressionText((Primitive)2);
                                        if (Primitive.ConvertToBoolean(_p_converttoensahla))
                                        {
                                          return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__ensound), (Primitive)" "), Primitive.GetArrayValue(_p_expresult, (Primitive)1));
                                        }
                                        else
                                        {
                                          return Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"Sound.Play(", Primitive.GetArrayValue(_p_expresult, (Primitive)1)), (Primitive)")");
                                        }
                                      }
                                    }
                                  }
                                }
                              }
                            }
                            else
                            {
                              // A line is an assignment only when it has at least three tokens and
                              // token 2 is exactly "=". For example, x = y + 1 has five tokens, so
                              // its right-hand side is built from token 3 onward.
                              if (Primitive.ConvertToBoolean(Primitive.op_And(_p_tokencount >= (Primitive)3, Text.AreEquals(Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)2), (Primitive)3), (Primitive)"=", (Primitive)"True"))))
                              {
                                _p_expresult = BuildExpressionText((Primitive)3);
                                // The converted variable name is stored in _p_vars under the
                                // source name, and the output line then reads it back from there.
                                // The right-hand side is built before this store happens.
                                _p_vars = Primitive.SetArrayValue(ConvertVarName(_p_firsttoken), _p_vars, _p_firsttoken);
                                return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_vars, _p_firsttoken), (Primitive)" = "), Primitive.GetArrayValue(_p_expresult, (Primitive)1));
                              }
                              else
                              {
                                // An unrecognized line, such as a call or a label, passes through
                                // as the raw statement text at _p_lineindex, with no conversion.
                                return Primitive.GetArrayValue(_p_statements, _p_lineindex);
                              }
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds a For header: the destination For keyword, the converted loop variable, " = ", the
    /// from operand, the destination To keyword, the to operand, and optionally the destination
    /// Step keyword with the step operand. It assumes the layout For var = from To to [Step step].
    /// It relies on element 2 of a BuildExpressionText result being the index of the token that
    /// ended the expression; that token is skipped before the next operand is built.
    /// </summary>
    [ReturnValueType(VariableType.String)]
    public static Primitive ConvertForLoopHeader()
    {
      Primitive _p_tokencount = ArrayEx.GetCount(_p_tokens);
      // Token 2 is the loop variable. Token 3 is taken to be "=" and is never checked.
      Primitive _p_loopvar = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)2), (Primitive)3);
      // Registering the name here lets a later Next line look up the same converted name.
      _p_vars = Primitive.SetArrayValue(ConvertVarName(_p_loopvar), _p_vars, _p_loopvar);
      // For For i = 1 To 10 Step 2 the tokens are For, i, =, 1, To, 10, Step, 2. The from operand
      // starts at token 4 and ends at To, which is token 5.
      Primitive _p_expresult = BuildExpressionText((Primitive)4);
      Primitive _p_fromoperand = Primitive.GetArrayValue(_p_expresult, (Primitive)1);
      // The index of the token that ended the from operand, which should be To. Its text is never
      // compared with the To keyword; it is simply skipped.
      Primitive _p_nexttokenindex = Primitive.GetArrayValue(_p_expresult, (Primitive)2);
      Primitive _p_nexttoken = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _p_nexttokenindex), (Primitive)3);
      // In the example, the to operand starts at token 6 and ends at token 7, which is Step.
      _p_expresult = BuildExpressionText(_p_nexttokenindex + (Primitive)1);
      Primitive _p_tooperand = Primitive.GetArrayValue(_p_expresult, (Primitive)1);
      _p_nexttokenindex = Primitive.GetArrayValue(_p_expresult, (Primitive)2);
      Primitive _p_isstepone = (Primitive)"True";
      Primitive _p_stepoperand = default(Primitive);
      // If the to operand runs to the end of the line, its index is past the count, no step is
      // read, and _p_isstepone stays "True".
      if (Primitive.ConvertToBoolean(_p_nexttokenindex <= _p_tokencount))
      {
        _p_nexttoken = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _p_nexttokenindex), (Primitive)3);
        // A step operand is used only when the token after the to operand is the source Step
        // keyword. Any other token there is ignored, and the header is written without a step.
        if (Primitive.ConvertToBoolean(Text.AreEquals(_p_nexttoken, Primitive.GetArrayValue(_p_orgtokes, _p__enstep), (Primitive)"False")))
        {
          _p_expresult = BuildExpressionText(_p_nexttokenindex + (Primitive)1);
          _p_stepoperand = Primitive.GetArrayValue(_p_expresult, (Primitive)1);
          _p_isstepone = (Primitive)"False";
        }
      }
      // In the example, this gives the destination For keyword, the converted name of i, " = 1 ",
      // the destination To keyword, and " 10".
      Primitive _p_converteddecl = Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.GetArrayValue(_p_desttokes, _p__enfor), (Primitive)" "), Primitive.GetArrayValue(_p_vars, _p_loopvar)), (Primitive)" = "), _p_fromoperand), (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__ento1)), (Primitive)" "), _p_tooperand);
      if (Primitive.ConvertToBoolean(_p_isstepone))
      {
        return _p_converteddecl;
      }
      else
      {
        // In the example, this appends a space, the destination Step keyword, and " 2". The source
        // text of the step is never kept, only its converted expression.
        return Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(_p_converteddecl, (Primitive)" "), Primitive.GetArrayValue(_p_desttokes, _p__enstep)), (Primitive)" "), _p_stepoperand);
      }
    }
}
