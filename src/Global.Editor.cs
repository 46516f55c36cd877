public sealed partial class Global
{
  /// <summary>
  /// Moves the editor selection onto the token that caused an error. While the text window is still
  /// open, it also ends the run through Terminate with a message built from the token index, the
  /// line number and msg. Only the first call does anything: it sets _p_terminated, and every later
  /// call returns at the guard. tokenIndex is read from _p_tokens, so those tokens must still hold
  /// the failing line when this runs.
  /// </summary>
  public static void ReportError(Microsoft.SmallVisualBasic.Library.Primitive msg, Microsoft.SmallVisualBasic.Library.Primitive line, Microsoft.SmallVisualBasic.Library.Primitive tokenIndex)
  {
    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Global._p_terminated))
      return;
    // The flag is set before the editor is touched. Any report made while this one is still in
    // progress therefore returns at the guard above.
    Global._p_terminated = (Microsoft.SmallVisualBasic.Library.Primitive) "True";
    Microsoft.SmallVisualBasic.Library.Primitive code = Microsoft.SmallVisualBasic.WinForms.TextBox.GetText(Global._p_editortextbox);
    // The token is an array read by index. Element 2 is added to the line's start offset to reach
    // the token, and element 3 is the token's text, whose length sets how wide the selection is.
    Microsoft.SmallVisualBasic.Library.Primitive token = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_tokens, tokenIndex);
    Microsoft.SmallVisualBasic.Library.Primitive position = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
    Microsoft.SmallVisualBasic.Library.Primitive lastLine = Microsoft.SmallVisualBasic.Library.Text.ToNumber(line - (Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
    Microsoft.SmallVisualBasic.Library.Primitive step = (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
    Microsoft.SmallVisualBasic.Library.Primitive lineNo = Microsoft.SmallVisualBasic.Library.Text.ToNumber((Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
    while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(lineNo <= lastLine))
    {
      position = Microsoft.SmallVisualBasic.WinForms.TextEx.IndexOf(code, (Microsoft.SmallVisualBasic.Library.Primitive) Microsoft.SmallVisualBasic.WinForms.Chars.Lf, position + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0, (Microsoft.SmallVisualBasic.Library.Primitive) "False");
      lineNo += step;
    }
    // Adds the token's offset within its line to the index of the preceding line feed, which gives
    // the index where the token starts.
    position += Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(token, (Microsoft.SmallVisualBasic.Library.Primitive) 2.0);
    Microsoft.SmallVisualBasic.WinForms.Control.Focus(Global._p_editortextbox);
    Microsoft.SmallVisualBasic.WinForms.TextBox.SetCaretIndex(Global._p_editortextbox, position);
    // The selection length is the length of the token's text, so the whole token is highlighted.
    Microsoft.SmallVisualBasic.WinForms.TextBox.Select(Global._p_editortextbox, position, Microsoft.SmallVisualBasic.Library.Text.GetLength(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(token, (Microsoft.SmallVisualBasic.Library.Primitive) 3.0)));
    // The message is built and Terminate is called only while the text window is open. Otherwise
    // the method ends once the token is selected.
    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.TextWindow.IsClosed == (Microsoft.SmallVisualBasic.Library.Primitive) "False"))
    {
      Microsoft.SmallVisualBasic.Library.Primitive message = (Microsoft.SmallVisualBasic.Library.Primitive) "";
      // Slot 1 receives the opening Arabic text, "error at word number". AddNextItem then appends
      // the token index, the "on line number" text, the line, a colon, a line feed, msg, another
      // line feed and _p_proendmsg. Join with an empty separator glues them together in that
      // order.
      message = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue((Microsoft.SmallVisualBasic.Library.Primitive) "خطأ عند الكلمة رقم ", message, (Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
      Microsoft.SmallVisualBasic.Library.Array.AddNextItem(message, tokenIndex);
      Microsoft.SmallVisualBasic.Library.Array.AddNextItem(message, (Microsoft.SmallVisualBasic.Library.Primitive) " في السطر رقم ");
      Microsoft.SmallVisualBasic.Library.Array.AddNextItem(message, line);
      Microsoft.SmallVisualBasic.Library.Array.AddNextItem(message, (Microsoft.SmallVisualBasic.Library.Primitive) ":");
      Microsoft.SmallVisualBasic.Library.Array.AddNextItem(message, (Microsoft.SmallVisualBasic.Library.Primitive) Microsoft.SmallVisualBasic.WinForms.Chars.Lf);
      Microsoft.SmallVisualBasic.Library.Array.AddNextItem(message, msg);
      Microsoft.SmallVisualBasic.Library.Array.AddNextItem(message, (Microsoft.SmallVisualBasic.Library.Primitive) Microsoft.SmallVisualBasic.WinForms.Chars.Lf);
      Microsoft.SmallVisualBasic.Library.Array.AddNextItem(message, Global._p_proendmsg);
      Global.Terminate(Microsoft.SmallVisualBasic.Library.Array.Join(message, (Microsoft.SmallVisualBasic.Library.Primitive) ""), (Microsoft.SmallVisualBasic.Library.Primitive) "True");
    }
  }

  /// <summary>
  /// Re-indents the whole editor text line by line and keeps the caret beside the same non-space
  /// characters it was beside before. Each line is trimmed, tokenized by Tokenize into _p_tokens
  /// and rebuilt by _IndentLine, which reads and updates the shared _p_indentlevel. That is why the
  /// level is reset to 0 before the loop and why lines must be handled in order. It does nothing
  /// while _p__initializing is set. At the end it raises _p__coloringrequested so
  /// ManageCodeColoring recolors the new text.
  /// </summary>
  public static void IndentCode()
  {
    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Global._p__initializing))
      return;
    Microsoft.SmallVisualBasic.Library.Primitive code = Microsoft.SmallVisualBasic.WinForms.TextBox.GetText(Global._p_editortextbox);
    // CrLf is folded to Lf before splitting, so no line keeps a stray carriage return. The rebuilt
    // text is joined again with Text.NewLine.
    Microsoft.SmallVisualBasic.Library.Primitive normalized = Microsoft.SmallVisualBasic.WinForms.TextEx.Replace(code, (Microsoft.SmallVisualBasic.Library.Primitive) Microsoft.SmallVisualBasic.WinForms.Chars.CrLf, (Microsoft.SmallVisualBasic.Library.Primitive) Microsoft.SmallVisualBasic.WinForms.Chars.Lf);
    Microsoft.SmallVisualBasic.Library.Primitive lines = Microsoft.SmallVisualBasic.WinForms.TextEx.Split(normalized, (Microsoft.SmallVisualBasic.Library.Primitive) Microsoft.SmallVisualBasic.WinForms.Chars.Lf, (Microsoft.SmallVisualBasic.Library.Primitive) "False", (Microsoft.SmallVisualBasic.Library.Primitive) "False");
    Global._p_statements = lines;
    Microsoft.SmallVisualBasic.Library.Primitive lineCount = Microsoft.SmallVisualBasic.WinForms.ArrayEx.GetCount(Global._p_statements);
    Global._p_indentlevel = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
    Microsoft.SmallVisualBasic.Library.Primitive result = (Microsoft.SmallVisualBasic.Library.Primitive) "";
    // caretLine stays 0 until the line holding the caret is found. caretShift adds up how many
    // characters the rewrite inserts or removes ahead of the caret, and the final caret is caret
    // plus that sum.
    Microsoft.SmallVisualBasic.Library.Primitive caret = Microsoft.SmallVisualBasic.WinForms.TextBox.GetCaretIndex(Global._p_editortextbox);
    Microsoft.SmallVisualBasic.Library.Primitive newCaret = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
    // lineStart is where the current line begins in the original text, on the same scale as caret.
    // It starts at 1 and grows by each line's length plus 2, the width of a CrLf break.
    Microsoft.SmallVisualBasic.Library.Primitive lineStart = (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
    Microsoft.SmallVisualBasic.Library.Primitive caretLine = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
    Microsoft.SmallVisualBasic.Library.Primitive caretShift = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
    Microsoft.SmallVisualBasic.Library.Primitive lastIndex = Microsoft.SmallVisualBasic.Library.Text.ToNumber(lineCount);
    Microsoft.SmallVisualBasic.Library.Primitive lineStep = (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
    Microsoft.SmallVisualBasic.Library.Primitive lineIndex = Microsoft.SmallVisualBasic.Library.Text.ToNumber((Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
    Microsoft.SmallVisualBasic.Library.Primitive indented = default(Microsoft.SmallVisualBasic.Library.Primitive);
    while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(lineIndex <= lastIndex))
    {
      Microsoft.SmallVisualBasic.Library.Primitive statement = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_statements, lineIndex);
      Microsoft.SmallVisualBasic.Library.Primitive length = Microsoft.SmallVisualBasic.Library.Text.GetLength(statement);
      Microsoft.SmallVisualBasic.Library.Primitive caretColumn = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
      // The caret belongs to this line if it falls between the line's start and one past its last
      // character, so a caret sitting at the end of the line counts. caretColumn is then its
      // 1-based column within the line.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_And(caret >= lineStart, caret <= lineStart + length)))
      {
        caretColumn = caret - lineStart + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
        caretLine = lineIndex;
      }
      // Tokenize receives the trimmed line, so the source's own leading and trailing spaces never
      // survive. Indentation comes only from _p_indentlevel.
      Global.Tokenize(Microsoft.SmallVisualBasic.Library.Text.Trim(statement), lineIndex, Global._p__commentsymbol);
      // A line with tokens is rebuilt by _IndentLine. A line without tokens becomes just the
      // current indentation, made of spaces with no text.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.WinForms.ArrayEx.GetCount(Global._p_tokens) > (Microsoft.SmallVisualBasic.Library.Primitive) 0.0))
      {
        indented = Global._IndentLine();
      }
      else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(lineIndex))
      {
        indented = Microsoft.SmallVisualBasic.Library.Text.Repeat((Microsoft.SmallVisualBasic.Library.Primitive) " ", Global._p_indentlevel);
      }
      Microsoft.SmallVisualBasic.Library.Primitive indentedLength = Microsoft.SmallVisualBasic.Library.Text.GetLength(indented);
      // Lines above the caret line shift the caret only by their change in length. Example: a
      // 6-character line rebuilt as 10 characters adds 4 to caretShift. The caret's own line has
      // caretLine set in this same pass, so it takes the next branch instead.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(caretLine == (Microsoft.SmallVisualBasic.Library.Primitive) 0.0))
      {
        caretShift = caretShift + indentedLength - length;
      }
      else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(lineIndex == caretLine))
      {
        // On the caret line, the caret is mapped by content rather than by column. The backward
        // scan from caretColumn down to 1 counts the non-space characters up to and including that
        // column (wordCount). It also counts the spaces between the caret and the nearest
        // non-space character before it (trailingSpaces).
        Microsoft.SmallVisualBasic.Library.Primitive wordCount = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
        Microsoft.SmallVisualBasic.Library.Primitive trailingSpaces = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
        Microsoft.SmallVisualBasic.Library.Primitive stopIndex = Microsoft.SmallVisualBasic.Library.Text.ToNumber((Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
        Microsoft.SmallVisualBasic.Library.Primitive backStep = Microsoft.SmallVisualBasic.Library.Text.ToNumber((Microsoft.SmallVisualBasic.Library.Primitive) (-1.0));
        Microsoft.SmallVisualBasic.Library.Primitive charIndex = Microsoft.SmallVisualBasic.Library.Text.ToNumber(caretColumn);
        while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(backStep < (Microsoft.SmallVisualBasic.Library.Primitive) 0.0) ? Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(charIndex >= stopIndex) : Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(charIndex <= stopIndex))
        {
          if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(statement, charIndex) != (Microsoft.SmallVisualBasic.Library.Primitive) " "))
            wordCount = wordCount + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
          else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(wordCount == (Microsoft.SmallVisualBasic.Library.Primitive) 0.0))
            trailingSpaces = trailingSpaces + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
          charIndex = charIndex + backStep;
        }
        // The forward scan finds the wordCount-th non-space character in the rebuilt line, then
        // keeps up to trailingSpaces of the spaces that follow it. Example: "  If x" with
        // caretColumn 6 gives wordCount 3 and trailingSpaces 0. Rebuilt as "If x", the third
        // non-space character is at position 4, so caretShift changes by 4 - 6 + 0 = -2, the two
        // removed leading spaces. If wordCount is 0 (caret inside leading spaces), wordsSeen never
        // matches and this line adds no shift.
        Microsoft.SmallVisualBasic.Library.Primitive wordsSeen = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
        Microsoft.SmallVisualBasic.Library.Primitive newLength = Microsoft.SmallVisualBasic.Library.Text.ToNumber(indentedLength);
        Microsoft.SmallVisualBasic.Library.Primitive forwardStep = (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
        Microsoft.SmallVisualBasic.Library.Primitive position = Microsoft.SmallVisualBasic.Library.Text.ToNumber((Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
        while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(position <= newLength))
        {
          if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(indented, position) != (Microsoft.SmallVisualBasic.Library.Primitive) " "))
          {
            wordsSeen = wordsSeen + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
            if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(wordsSeen == wordCount))
            {
              Microsoft.SmallVisualBasic.Library.Primitive extraSpaces = (Microsoft.SmallVisualBasic.Library.Primitive) 0.0;
              Microsoft.SmallVisualBasic.Library.Primitive spaceLimit = Microsoft.SmallVisualBasic.Library.Text.ToNumber(trailingSpaces);
              Microsoft.SmallVisualBasic.Library.Primitive spaceStep = (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
              Microsoft.SmallVisualBasic.Library.Primitive spaceIndex = Microsoft.SmallVisualBasic.Library.Text.ToNumber((Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
              while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(spaceIndex <= spaceLimit))
              {
                // Counting stops at the first non-space character, so the caret is never carried
                // past text that follows the spaces.
                if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(indented, position + spaceIndex) == (Microsoft.SmallVisualBasic.Library.Primitive) " "))
                {
                  extraSpaces = extraSpaces + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
                  spaceIndex = spaceIndex + spaceStep;
                }
                else
                  break;
              }
              // Only the first match counts, and the break ends the forward scan there.
              caretShift = caretShift + position - caretColumn + extraSpaces;
              break;
            }
          }
          position = position + forwardStep;
        }
      }
      // Lines are joined with Text.NewLine but nothing follows the last line, so the text does not
      // gain a trailing break.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(lineIndex < lastIndex))
        result = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(result, indented), Microsoft.SmallVisualBasic.Library.Text.NewLine);
      else
        result = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(result, indented);
      lineStart = lineStart + length + (Microsoft.SmallVisualBasic.Library.Primitive) 2.0;
      lineIndex = lineIndex + lineStep;
    }
    // The caret is set after SetText, so newCaret indexes into the rebuilt text.
    newCaret = caret + caretShift;
    Microsoft.SmallVisualBasic.WinForms.TextBox.SetText(Global._p_editortextbox, (Microsoft.SmallVisualBasic.Library.Primitive) result);
    Microsoft.SmallVisualBasic.WinForms.TextBox.SetCaretIndex(Global._p_editortextbox, newCaret);
    // No coloring happens here. The flag lets ManageCodeColoring run ColorCode on its next call.
    Global._p__coloringrequested = (Microsoft.SmallVisualBasic.Library.Primitive) "True";
  }

  [Microsoft.SmallVisualBasic.WinForms.ReturnValueType(Microsoft.SmallVisualBasic.VariableType.String)]
  private static Microsoft.SmallVisualBasic.Library.Primitive _IndentLine()
  {
    Microsoft.SmallVisualBasic.Library.Primitive word = (Microsoft.SmallVisualBasic.Library.Primitive) "";
    Microsoft.SmallVisualBasic.Library.Primitive tokenCount = Microsoft.SmallVisualBasic.WinForms.ArrayEx.GetCount(Global._p_tokens);
    // Handles a line of _p__write and _p__line2 with nothing after them, or with only an empty
    // literal "" as a third token. Such a line has its second token's text replaced by _p__line1,
    // and tokenCount is cut to 2, so the empty literal is left out of the output.
    Microsoft.SmallVisualBasic.Library.Primitive isEmptyText = Microsoft.SmallVisualBasic.Library.Primitive.op_And(tokenCount == (Microsoft.SmallVisualBasic.Library.Primitive) 3.0, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_tokens, (Microsoft.SmallVisualBasic.Library.Primitive) 3.0), (Microsoft.SmallVisualBasic.Library.Primitive) 3.0) == (Microsoft.SmallVisualBasic.Library.Primitive) "\"\"");
    Microsoft.SmallVisualBasic.Library.Primitive isWriteLine = Microsoft.SmallVisualBasic.Library.Primitive.op_And(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_tokens, (Microsoft.SmallVisualBasic.Library.Primitive) 1.0), (Microsoft.SmallVisualBasic.Library.Primitive) 3.0) == Global._p__write, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_tokens, (Microsoft.SmallVisualBasic.Library.Primitive) 2.0), (Microsoft.SmallVisualBasic.Library.Primitive) 3.0) == Global._p__line2);
    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_And(isWriteLine, Microsoft.SmallVisualBasic.Library.Primitive.op_Or(tokenCount == (Microsoft.SmallVisualBasic.Library.Primitive) 2.0, isEmptyText))))
    {
      tokenCount = (Microsoft.SmallVisualBasic.Library.Primitive) 2.0;
      // SetArrayValue returns the updated array. The second token is rebuilt with _p__line1 in
      // slot 3 and then stored back into _p_tokens.
      Global._p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(Global._p__line1, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_tokens, (Microsoft.SmallVisualBasic.Library.Primitive) 2.0), (Microsoft.SmallVisualBasic.Library.Primitive) 3.0), Global._p_tokens, (Microsoft.SmallVisualBasic.Library.Primitive) 2.0);
    }
    Microsoft.SmallVisualBasic.Library.Primitive line = (Microsoft.SmallVisualBasic.Library.Primitive) "";
    // The indent comes from the level on entry. Only the first-token branches below can change it
    // for this line.
    Microsoft.SmallVisualBasic.Library.Primitive indent = Microsoft.SmallVisualBasic.Library.Text.Repeat((Microsoft.SmallVisualBasic.Library.Primitive) " ", Global._p_indentlevel);
    Microsoft.SmallVisualBasic.Library.Primitive lastIndex = Microsoft.SmallVisualBasic.Library.Text.ToNumber(tokenCount);
    Microsoft.SmallVisualBasic.Library.Primitive step = (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
    Microsoft.SmallVisualBasic.Library.Primitive index = Microsoft.SmallVisualBasic.Library.Text.ToNumber((Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
    while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(index <= lastIndex))
    {
      Microsoft.SmallVisualBasic.Library.Primitive separator = (Microsoft.SmallVisualBasic.Library.Primitive) "";
      // The last token gets no separator. Neither does a token followed by one whose trimmed text
      // starts with _p__commentsymbol, so no space is written just before that token.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(index < tokenCount))
      {
        Microsoft.SmallVisualBasic.Library.Primitive nextWord = Microsoft.SmallVisualBasic.Library.Text.Trim(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_tokens, index + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0), (Microsoft.SmallVisualBasic.Library.Primitive) 3.0));
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(nextWord, (Microsoft.SmallVisualBasic.Library.Primitive) 1.0) != Global._p__commentsymbol))
          separator = (Microsoft.SmallVisualBasic.Library.Primitive) " ";
      }
      word = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_tokens, index), (Microsoft.SmallVisualBasic.Library.Primitive) 3.0);
      // Text that starts with a quote is copied as is if it also ends with one. Otherwise a
      // closing quote is appended to it.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(word, (Microsoft.SmallVisualBasic.Library.Primitive) 1.0) == (Microsoft.SmallVisualBasic.Library.Primitive) "\""))
      {
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Text.EndsWith(word, (Microsoft.SmallVisualBasic.Library.Primitive) "\"")))
          line = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(line, word), separator);
        else
          line = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(line, word), (Microsoft.SmallVisualBasic.Library.Primitive) "\""), separator);
      }
      else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.WinForms.TextEx.GetIsNumeric(word)))
      {
        line = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(line, word), separator);
      }
      else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.WinForms.ArrayEx.ContainsValue(Global._p_basicwords, word)))
      {
        Microsoft.SmallVisualBasic.Library.Primitive previousToken = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Global._p_tokens, index - (Microsoft.SmallVisualBasic.Library.Primitive) 1.0);
        // This covers word being _p__number2 while previousToken differs from _p__read, or word
        // being _p__line2 while previousToken differs from _p__write. Such a word skips the indent
        // check below. Both branches write the word the same way.
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_Or(Microsoft.SmallVisualBasic.Library.Primitive.op_And(word == Global._p__number2, previousToken != Global._p__read), Microsoft.SmallVisualBasic.Library.Primitive.op_And(word == Global._p__line2, previousToken != Global._p__write))))
        {
          line = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(line, word), separator);
        }
        else
        {
          line = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(line, word), separator);
          // Indent changes apply only to a keyword that opens the line, and only while the level
          // is above 0. The level moves only in steps of 4 from 0, so this never takes it below 0.
          if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_And(index == (Microsoft.SmallVisualBasic.Library.Primitive) 1.0, Global._p_indentlevel > (Microsoft.SmallVisualBasic.Library.Primitive) 0.0)))
          {
            if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_Or(word == Global._p__elseif, word == Global._p__else)))
              indent = Microsoft.SmallVisualBasic.Library.Text.Repeat((Microsoft.SmallVisualBasic.Library.Primitive) " ", Global._p_indentlevel - (Microsoft.SmallVisualBasic.Library.Primitive) 4.0);
            else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_Or(Microsoft.SmallVisualBasic.Library.Primitive.op_Or(word == Global._p__endif, word == Global._p__next), word == Global._p__wend)))
            {
              // Example: at level 4, a line opening with _p__endif drops the level to 0 and is
              // printed flush left.
              Global._p_indentlevel = Global._p_indentlevel - (Microsoft.SmallVisualBasic.Library.Primitive) 4.0;
              indent = Microsoft.SmallVisualBasic.Library.Text.Repeat((Microsoft.SmallVisualBasic.Library.Primitive) " ", Global._p_indentlevel);
            }
          }
        }
        // The increase is checked for the word at any position, and it comes after this line's
        // indent is fixed, so only later lines move in. When the opener is the last token, a space
        // is written after it.
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_Or(Microsoft.SmallVisualBasic.Library.Primitive.op_Or(word == Global._p__if, word == Global._p__while), word == Global._p__for)))
        {
          Global._p_indentlevel = Global._p_indentlevel + (Microsoft.SmallVisualBasic.Library.Primitive) 4.0;
          if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(index == tokenCount))
            line = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(line, (Microsoft.SmallVisualBasic.Library.Primitive) " ");
        }
      }
      else
        line = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(line, word), separator);
      index = index + step;
    }
    return Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(indent, line);
  }

  /// <summary>
  /// Runs ColorCode only when _p__coloringrequested is set and no coloring is in progress.
  /// Otherwise it returns without work, so repeated calls cost nothing until a new request arrives.
  /// </summary>
  public static void ManageCodeColoring()
  {
    if (!Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_And(Global._p__stillcoloring == (Microsoft.SmallVisualBasic.Library.Primitive) "False", Global._p__coloringrequested)))
      return;
    Global.ColorCode();
  }

  public static void ColorCode()
  {
    // The Timer is paused for the whole pass and resumed at the end, so no tick is delivered while
    // the label is being rebuilt. The request flag is cleared before coloring starts, so a request
    // set after this point survives for the next call.
    Microsoft.SmallVisualBasic.Library.Timer.Pause();
    Global._p__coloringrequested = (Microsoft.SmallVisualBasic.Library.Primitive) "False";
    Global._p__stillcoloring = (Microsoft.SmallVisualBasic.Library.Primitive) "True";
    Microsoft.SmallVisualBasic.Library.Primitive code = Microsoft.SmallVisualBasic.WinForms.TextBox.GetText(Global._p_editortextbox);
    Global._DoColorCode(Global._p_lblformat, code);
    Global._p__stillcoloring = (Microsoft.SmallVisualBasic.Library.Primitive) "False";
    Microsoft.SmallVisualBasic.Library.Timer.Resume();
  }

  /// <summary>
  /// Rewrites targetLabel from code. Runs of letters, digits and underscores found in _p_basicwords
  /// are written in _p__keywordscolor. Everything else, including all text between double quotes,
  /// is written with an empty color argument. Non-keyword text is buffered in plain and written
  /// only when a keyword or the end arrives, which keeps the number of AppendText calls low.
  /// </summary>
  private static void _DoColorCode(Microsoft.SmallVisualBasic.Library.Primitive targetLabel, Microsoft.SmallVisualBasic.Library.Primitive code)
  {
    // The label is emptied first because from here on text is only ever appended.
    Microsoft.SmallVisualBasic.WinForms.Label.SetText(targetLabel, (Microsoft.SmallVisualBasic.Library.Primitive) "");
    Microsoft.SmallVisualBasic.Library.Primitive plain = (Microsoft.SmallVisualBasic.Library.Primitive) "";
    Microsoft.SmallVisualBasic.Library.Primitive word = (Microsoft.SmallVisualBasic.Library.Primitive) "";
    Microsoft.SmallVisualBasic.Library.Primitive inQuotes = (Microsoft.SmallVisualBasic.Library.Primitive) "False";
    // The scan runs one index past the last character. A word that ends the text therefore still
    // reaches the branch that writes it out, as long as that index yields no letter, digit or
    // underscore.
    Microsoft.SmallVisualBasic.Library.Primitive lastIndex = Microsoft.SmallVisualBasic.Library.Text.GetLength(code) + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
    Microsoft.SmallVisualBasic.Library.Primitive index = (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
    while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(index <= lastIndex))
    {
      Microsoft.SmallVisualBasic.Library.Primitive ch = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(code, index);
      // Word characters are gathered only outside quotes. Inside a string every character goes to
      // the else branch, so quoted words are never colored as keywords.
      if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_And(inQuotes == (Microsoft.SmallVisualBasic.Library.Primitive) "False", Microsoft.SmallVisualBasic.Library.Primitive.op_Or(Microsoft.SmallVisualBasic.Library.Primitive.op_Or(ch == (Microsoft.SmallVisualBasic.Library.Primitive) "_", Microsoft.SmallVisualBasic.WinForms.Chars.IsDigit(ch)), Microsoft.SmallVisualBasic.WinForms.Chars.IsLetter(ch)))))
      {
        word = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(word, ch);
      }
      else
      {
        // Example: for "If x", the space after "If" first writes the buffered plain text, then
        // "If" in keyword color. "x" then waits in plain until the final AppendText.
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.WinForms.ArrayEx.ContainsValue(Global._p_basicwords, word)))
        {
          Microsoft.SmallVisualBasic.WinForms.Label.AppendText(targetLabel, plain, (Microsoft.SmallVisualBasic.Library.Primitive) "");
          Microsoft.SmallVisualBasic.WinForms.Label.AppendText(targetLabel, word, Global._p__keywordscolor);
          plain = (Microsoft.SmallVisualBasic.Library.Primitive) "";
        }
        else
          plain = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(plain, word);
        word = (Microsoft.SmallVisualBasic.Library.Primitive) "";
        // A double quote flips inQuotes. The quote itself is still written as plain text, after
        // the word that came before it.
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(ch == (Microsoft.SmallVisualBasic.Library.Primitive) "\""))
          inQuotes = inQuotes == (Microsoft.SmallVisualBasic.Library.Primitive) "False";
        plain = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(plain, ch);
      }
      index = index + (Microsoft.SmallVisualBasic.Library.Primitive) 1.0;
    }
    // Writes whatever plain text is left after the last keyword.
    Microsoft.SmallVisualBasic.WinForms.Label.AppendText(targetLabel, plain, (Microsoft.SmallVisualBasic.Library.Primitive) "");
  }

  /// <summary>
  /// Colors one piece of text into _p_lblline with the same rules used for the editor. It does not
  /// touch the coloring flags or the Timer.
  /// </summary>
  public static void ColorLine(Microsoft.SmallVisualBasic.Library.Primitive inputText)
  {
    Global._DoColorCode(Global._p_lblline, inputText);
  }
}
