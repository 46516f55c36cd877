public sealed partial class Global
{
    /// <summary>
    /// Each property in this group is a plain static get and set over its matching _p_ field, with
    /// no checks and no conversion. The attribute only records the Small Visual Basic type the
    /// value is declared to hold, which here is a control, so the setter still accepts any
    /// Primitive.
    /// </summary>
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Control)]
    public static Microsoft.SmallVisualBasic.Library.Primitive LblFormat
    {
        get
        {
            return _p_lblformat;
        }
        set
        {
            _p_lblformat = value;
        }
    }
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Control)]
    public static Microsoft.SmallVisualBasic.Library.Primitive LblLine
    {
        get
        {
            return _p_lblline;
        }
        set
        {
            _p_lblline = value;
        }
    }
    /// <summary>
    /// Run resets the backing field to False at the start of every run, before any line is
    /// tokenized or executed.
    /// </summary>
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Boolean)]
    public static Microsoft.SmallVisualBasic.Library.Primitive Terminated
    {
        get
        {
            return _p_terminated;
        }
        set
        {
            _p_terminated = value;
        }
    }
    /// <summary>
    /// The value is declared as an Integer but is stored as a Primitive, and the setter neither
    /// validates nor rounds it, so readers must convert it themselves.
    /// </summary>
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Integer)]
    public static Microsoft.SmallVisualBasic.Library.Primitive IndentLevel
    {
        get
        {
            return _p_indentlevel;
        }
        set
        {
            _p_indentlevel = value;
        }
    }
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Array)]
    public static Microsoft.SmallVisualBasic.Library.Primitive CounterNames
    {
        get
        {
            return _p_counternames;
        }
        set
        {
            _p_counternames = value;
        }
    }
    /// <summary>
    /// This Boolean-typed value is stored as a Primitive, as other flags in this class are, which
    /// is why code here tests such flags through ConvertToBoolean instead of comparing C# bools.
    /// </summary>
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Boolean)]
    public static Microsoft.SmallVisualBasic.Library.Primitive ConvertToEnSahla
    {
        get
        {
            return _p_converttoensahla;
        }
        set
        {
            _p_converttoensahla = value;
        }
    }
    /// <summary>
    /// This Array-typed property returns the stored Primitive itself, so its items are read with
    /// Primitive.GetArrayValue in the same way _p_tokens is read in Tokenize.
    /// </summary>
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Array)]
    public static Microsoft.SmallVisualBasic.Library.Primitive LettersMap
    {
        get
        {
            return _p_lettersmap;
        }
        set
        {
            _p_lettersmap = value;
        }
    }
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Array)]
    public static Microsoft.SmallVisualBasic.Library.Primitive OrgTokes
    {
        get
        {
            return _p_orgtokes;
        }
        set
        {
            _p_orgtokes = value;
        }
    }
    [Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(Microsoft.SmallVisualBasic.VariableType.Array)]
    public static Microsoft.SmallVisualBasic.Library.Primitive DestTokes
    {
        get
        {
            return _p_desttokes;
        }
        set
        {
            _p_desttokes = value;
        }
    }

    /// <summary>
    /// Sets the shared Timer to raise Tick every 20 milliseconds and routes each tick to
    /// ManageCodeColoring. It also sets _p__initializing to False before subscribing, so the flag
    /// already reads False when the first tick arrives.
    /// </summary>
    public static void StartColoringTimer()
    {
        _p__initializing = ((Microsoft.SmallVisualBasic.Library.Primitive)("False"));
        Microsoft.SmallVisualBasic.Library.Timer.Interval = ((Microsoft.SmallVisualBasic.Library.Primitive)(20));
        // The += adds one more subscription on each call, so calling this method twice makes
        // ManageCodeColoring run twice per tick.
        Microsoft.SmallVisualBasic.Library.Timer.Tick += new Microsoft.SmallVisualBasic.Library.SmallVisualBasicCallback(ManageCodeColoring);
    }

    /// <summary>
    /// Splits one source line into tokens and stores them in _p_tokens as a 1-based array. Each
    /// entry is itself an array: slot 1 holds the line number, slot 2 the 1-based start column and
    /// slot 3 the token text. Spaces separate words but are not kept, and each operator character
    /// becomes its own token. A quoted string stays one token with its quotes, a comment runs to
    /// the end of the line, and an empty line leaves _p_tokens empty.
    /// </summary>
    public static void Tokenize(Microsoft.SmallVisualBasic.Library.Primitive lineText, Microsoft.SmallVisualBasic.Library.Primitive lineNumber, Microsoft.SmallVisualBasic.Library.Primitive commentChar)
    {
        // The reset comes first because entries are written by index. Without it, a shorter line
        // would keep stale tokens from the previous call above its own last index.
        _p_tokens = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
        // Slot where the next token goes. It advances only after a token is stored, so it is
        // always one past the last filled slot.
        Microsoft.SmallVisualBasic.Library.Primitive tokensCount = ((Microsoft.SmallVisualBasic.Library.Primitive)(1));
        Microsoft.SmallVisualBasic.Library.Primitive currentToken = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
        // Column of the first character of currentToken, set when a token starts, so the stored
        // position is where the token began and not where it ended.
        Microsoft.SmallVisualBasic.Library.Primitive currentTokenStart = ((Microsoft.SmallVisualBasic.Library.Primitive)(0));
        Microsoft.SmallVisualBasic.Library.Primitive inQuotes = ((Microsoft.SmallVisualBasic.Library.Primitive)("False"));
        Microsoft.SmallVisualBasic.Library.Primitive lineLength = Microsoft.SmallVisualBasic.Library.Text.GetLength(lineText);
        Microsoft.SmallVisualBasic.Library.Primitive lastIndex = Microsoft.SmallVisualBasic.Library.Text.ToNumber(lineLength);
        Microsoft.SmallVisualBasic.Library.Primitive step = ((Microsoft.SmallVisualBasic.Library.Primitive)(1));
        for (Microsoft.SmallVisualBasic.Library.Primitive index = Microsoft.SmallVisualBasic.Library.Text.ToNumber(((Microsoft.SmallVisualBasic.Library.Primitive)(1))); Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((index <= lastIndex)); index = (index + step))
        {
            Microsoft.SmallVisualBasic.Library.Primitive character = Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(lineText, index);
            // Carriage return and line feed are skipped without ending the current token. Run
            // already splits on line feeds, so this mostly removes a leftover carriage return.
            if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((Microsoft.SmallVisualBasic.Library.Primitive.op_Or((character == Microsoft.SmallVisualBasic.WinForms.Chars.Cr), (character == Microsoft.SmallVisualBasic.WinForms.Chars.Lf)))))
            {
                continue;
            }
            else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((character == ((Microsoft.SmallVisualBasic.Library.Primitive)("\"")))))
            {
                // On an opening quote, any word being built right before it, as in abc followed
                // directly by a quote, is stored first. A string token then starts at the quote
                // itself, so its text includes that quote.
                if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((inQuotes == ((Microsoft.SmallVisualBasic.Library.Primitive)("False")))))
                {
                    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((currentToken != ((Microsoft.SmallVisualBasic.Library.Primitive)("")))))
                    {
                        Microsoft.SmallVisualBasic.Library.Primitive tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                        tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                        Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentTokenStart);
                        Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentToken);
                        _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
                        tokensCount = (tokensCount + ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                    }
                    inQuotes = ((Microsoft.SmallVisualBasic.Library.Primitive)("True"));
                    currentTokenStart = index;
                    currentToken = character;
                }
                else
                {
                    // On the closing quote, the quote is appended and the whole string, both
                    // quotes included, is stored at the opening quote's column. For print followed
                    // by a space and a quoted hi, the string token starts at column 7.
                    currentToken = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(currentToken, character);
                    Microsoft.SmallVisualBasic.Library.Primitive tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                    tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentTokenStart);
                    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentToken);
                    _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
                    tokensCount = (tokensCount + ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                    currentToken = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                    inQuotes = ((Microsoft.SmallVisualBasic.Library.Primitive)("False"));
                }
            }
            else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(inQuotes))
            {
                // Inside a string every character is kept as it is, so spaces, operators and the
                // comment character neither split the string nor end it.
                currentToken = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(currentToken, character);
            }
            else
            {
                // The comment character counts only outside quotes, because quoted text never
                // reaches this branch.
                if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((character == commentChar)))
                {
                    Microsoft.SmallVisualBasic.Library.Primitive tokenInfo;
                    // Any word that ends right at the comment character is stored first as its own
                    // token.
                    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((currentToken != ((Microsoft.SmallVisualBasic.Library.Primitive)("")))))
                    {
                        tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                        tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                        Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentTokenStart);
                        Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentToken);
                        _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
                        tokensCount = (tokensCount + ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                    }
                    // The backward scan below moves index from the comment character to just after
                    // the last non-space character before it. The comment token therefore also
                    // covers the spaces that lead up to it.
                    Microsoft.SmallVisualBasic.Library.Primitive searchFirst = Microsoft.SmallVisualBasic.Library.Text.ToNumber(((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                    Microsoft.SmallVisualBasic.Library.Primitive searchStep = Microsoft.SmallVisualBasic.Library.Text.ToNumber(-((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                    Microsoft.SmallVisualBasic.Library.Primitive searchIndex = Microsoft.SmallVisualBasic.Library.Text.ToNumber((index - ((Microsoft.SmallVisualBasic.Library.Primitive)(1))));
                    while (true)
                    {
                        Microsoft.SmallVisualBasic.Library.Primitive current = searchIndex;
                        Microsoft.SmallVisualBasic.Library.Primitive limit = searchFirst;
                        // searchStep is fixed at -1, so only the current >= limit test applies,
                        // and the scan stops once searchIndex drops below 1.
                        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((searchStep < ((Microsoft.SmallVisualBasic.Library.Primitive)(0)))))
                        {
                            if (!Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((current >= limit)))
                            {
                                break;
                            }
                        }
                        else if (!Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((current <= limit)))
                        {
                            break;
                        }
                        // The comment starts one column after the first non-space character found
                        // walking left. Take x = 1, then two spaces, then the comment character at
                        // column 8: the scan checks 7 and 6, both spaces, stops at 5 and sets
                        // index to 6. The token then starts at 6 and its text is the two spaces
                        // plus the comment. If only spaces come before it, or it sits at column 1,
                        // index stays on the comment character.
                        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(lineText, searchIndex) != ((Microsoft.SmallVisualBasic.Library.Primitive)(" ")))))
                        {
                            index = (searchIndex + ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                            break;
                        }
                        searchIndex = (searchIndex + searchStep);
                    }
                    // The comment token takes slot tokensCount without advancing it. The rest of
                    // the line is already inside the comment text, so the method returns without
                    // finishing the loop or running the final flush.
                    Microsoft.SmallVisualBasic.Library.Primitive commentInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                    commentInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, commentInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(commentInfo, index);
                    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(commentInfo, Microsoft.SmallVisualBasic.Library.Text.GetSubTextToEnd(lineText, index));
                    _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(commentInfo, _p_tokens, tokensCount);
                    return;
                }
                else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((character == ((Microsoft.SmallVisualBasic.Library.Primitive)(" ")))))
                {
                    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((currentToken != ((Microsoft.SmallVisualBasic.Library.Primitive)("")))))
                    {
                        // Merge rule for this case: exactly one token has been stored (tokensCount
                        // is 2), its text equals _p__or, and the word ending at this space equals
                        // _p__if. The pair is then replaced by one token with text _p__elseif at
                        // the first token's column. tokensCount stays 2, so the next token lands
                        // in slot 2. This fires only for these two words at the very start of the
                        // line, and only when a space follows the second word.
                        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_And(Microsoft.SmallVisualBasic.Library.Primitive.op_And((tokensCount == ((Microsoft.SmallVisualBasic.Library.Primitive)(2))), (Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p_tokens, ((Microsoft.SmallVisualBasic.Library.Primitive)(1))), ((Microsoft.SmallVisualBasic.Library.Primitive)(3))) == _p__or)), (currentToken == _p__if))))
                        {
                            Microsoft.SmallVisualBasic.Library.Primitive tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                            tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                            Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p_tokens, ((Microsoft.SmallVisualBasic.Library.Primitive)(1))), ((Microsoft.SmallVisualBasic.Library.Primitive)(2))));
                            Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, _p__elseif);
                            _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                        }
                        else
                        {
                            Microsoft.SmallVisualBasic.Library.Primitive tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                            tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                            Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentTokenStart);
                            Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentToken);
                            _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
                            tokensCount = (tokensCount + ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                        }
                        // Spaces are never stored. Clearing the token here means a run of spaces
                        // between words yields no empty tokens, and the next non-space character
                        // starts a fresh token with a fresh column.
                        currentToken = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                    }
                }
                else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((Microsoft.SmallVisualBasic.WinForms.ArrayEx.ContainsValue(_p_operators, character))))
                {
                    // Each character found in _p_operators becomes a single-character token at its
                    // own column, after any pending word is stored. A two-character operator whose
                    // characters are both listed therefore comes out as two tokens.
                    Microsoft.SmallVisualBasic.Library.Primitive tokenInfo;
                    if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((currentToken != ((Microsoft.SmallVisualBasic.Library.Primitive)("")))))
                    {
                        tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                        tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                        Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentTokenStart);
                        Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentToken);
                        _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
                        tokensCount = (tokensCount + ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                        currentToken = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                    }
                    tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                    tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, index);
                    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, character);
                    _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
                    tokensCount = (tokensCount + ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                }
                else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((currentToken == ((Microsoft.SmallVisualBasic.Library.Primitive)("")))))
                {
                    // The first character after a space, an operator, a string or the line start
                    // opens a new token and records its column.
                    currentTokenStart = index;
                    currentToken = character;
                }
                else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.Primitive.op_And((Microsoft.SmallVisualBasic.Library.Primitive.op_Or((character == ((Microsoft.SmallVisualBasic.Library.Primitive)("."))), Microsoft.SmallVisualBasic.WinForms.Chars.IsDigit(character)) == ((Microsoft.SmallVisualBasic.Library.Primitive)("False"))), Microsoft.SmallVisualBasic.WinForms.TextEx.GetIsNumeric(currentToken))))
                {
                    Microsoft.SmallVisualBasic.Library.Primitive tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
                    tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
                    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentTokenStart);
                    Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentToken);
                    _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
                    tokensCount = (tokensCount + ((Microsoft.SmallVisualBasic.Library.Primitive)(1)));
                    currentTokenStart = index;
                    currentToken = character;
                }
                else
                {
                    // Letters and digits that continue a non-numeric word, and digits or dots that
                    // continue a number, are appended to the current token.
                    currentToken = Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(currentToken, character);
                }
            }
        }
        // An unclosed string is stored with a closing quote appended, so string tokens always end
        // with a quote even when the line itself does not.
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(inQuotes))
        {
            Microsoft.SmallVisualBasic.Library.Primitive tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
            tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
            Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentTokenStart);
            Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(currentToken, ((Microsoft.SmallVisualBasic.Library.Primitive)("\""))));
            _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
        }
        else if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((currentToken != ((Microsoft.SmallVisualBasic.Library.Primitive)("")))))
        {
            Microsoft.SmallVisualBasic.Library.Primitive tokenInfo = ((Microsoft.SmallVisualBasic.Library.Primitive)(""));
            tokenInfo = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(lineNumber, tokenInfo, (Microsoft.SmallVisualBasic.Library.Primitive)(1));
            Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentTokenStart);
            Microsoft.SmallVisualBasic.Library.Array.AddNextItem(tokenInfo, currentToken);
            _p_tokens = Microsoft.SmallVisualBasic.Library.Primitive.SetArrayValue(tokenInfo, _p_tokens, tokensCount);
        }
    }

    /// <summary>
    /// Runs the program in the editor one line at a time. It resets the run state, splits the
    /// editor text into lines in _p_statements, and for each line calls Tokenize and then
    /// ExecuteLine, with _p_lineindex as the shared cursor. The run ends after the last line with
    /// the message in _p_proendmsg, or ends early without it when the text window is closed.
    /// </summary>
    public static void Run()
    {
        _p_terminated = ((Microsoft.SmallVisualBasic.Library.Primitive)("False"));
        Microsoft.SmallVisualBasic.Library.TextWindow.Clear();
        // Variables and the while and for stacks are cleared so that nothing from an earlier run
        // carries over into this one.
        _p_vars = Microsoft.SmallVisualBasic.Library.Array.EmptyArray;
        Microsoft.SmallVisualBasic.Library.Stack.Clear(_p_whilestack);
        Microsoft.SmallVisualBasic.Library.Stack.Clear(_p_forstack);
        // CRLF is turned into LF first, so that splitting on LF alone leaves no carriage return at
        // the end of each line.
        Microsoft.SmallVisualBasic.Library.Primitive code = Microsoft.SmallVisualBasic.Library.Text.Replace(Microsoft.SmallVisualBasic.WinForms.TextBox.GetText(_p_editortextbox), Microsoft.SmallVisualBasic.WinForms.Chars.CrLf, Microsoft.SmallVisualBasic.WinForms.Chars.Lf);
        _p_statements = Microsoft.SmallVisualBasic.Library.Text.Split(code, Microsoft.SmallVisualBasic.WinForms.Chars.Lf, ((Microsoft.SmallVisualBasic.Library.Primitive)("False")), ((Microsoft.SmallVisualBasic.Library.Primitive)("False")));
        _p_lineindex = ((Microsoft.SmallVisualBasic.Library.Primitive)(1));
        // This count is read once for the loop condition, while the increment guard below rereads
        // the live count of _p_statements.
        Microsoft.SmallVisualBasic.Library.Primitive linesCount = Microsoft.SmallVisualBasic.WinForms.ArrayEx.GetCount(_p_statements);
        while (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((_p_lineindex <= linesCount)))
        {
            Tokenize(Microsoft.SmallVisualBasic.Library.Primitive.GetArrayValue(_p_statements, _p_lineindex), _p_lineindex, _p__commentsymbol);
            ExecuteLine();
            // The cursor steps to the next line only while it is still within the statements. If
            // it has been moved past the end during the line, it is left as it is and the loop
            // condition then stops the run.
            if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean((_p_lineindex <= Microsoft.SmallVisualBasic.WinForms.ArrayEx.GetCount(_p_statements))))
            {
                _p_lineindex += ((Microsoft.SmallVisualBasic.Library.Primitive)(1));
            }
            // This check runs after every line. A closed text window, whether the user closed it
            // or a Terminate call made while the line ran closed it, stops the run at once without
            // printing the end message.
            if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallVisualBasic.Library.TextWindow.IsClosed))
            {
                Microsoft.SmallVisualBasic.WinForms.Control.Focus(_p_editortextbox);
                return;
            }
        }
        // On normal completion this takes the same path as EndProgram, then returns focus to the
        // editor.
        Terminate(_p_proendmsg, ((Microsoft.SmallVisualBasic.Library.Primitive)("False")));
        Microsoft.SmallVisualBasic.WinForms.Control.Focus(_p_editortextbox);
    }

    /// <summary>
    /// Ends with the normal end message rather than an error. Unlike the ending of Run, it does not
    /// move focus back to the editor.
    /// </summary>
    public static void EndProgram()
    {
        Terminate(_p_proendmsg, ((Microsoft.SmallVisualBasic.Library.Primitive)("False")));
    }

    /// <summary>
    /// Shows the message on a new line, waits for a key, then closes the text window. With
    /// errorFlag true the message goes through AppendFormatted using Colors.Red and Colors.Yellow;
    /// otherwise it is written with a plain Write.
    /// </summary>
    public static void Terminate(Microsoft.SmallVisualBasic.Library.Primitive message, Microsoft.SmallVisualBasic.Library.Primitive errorFlag)
    {
        if (Microsoft.SmallVisualBasic.Library.Primitive.ConvertToBoolean(errorFlag))
        {
            Microsoft.SmallVisualBasic.Library.TextWindow.AppendFormatted(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.WinForms.Chars.Lf, message), ((Microsoft.SmallVisualBasic.Library.Primitive)("")), ((Microsoft.SmallVisualBasic.Library.Primitive)(20)), ((Microsoft.SmallVisualBasic.Library.Primitive)("True")), ((Microsoft.SmallVisualBasic.Library.Primitive)("False")), ((Microsoft.SmallVisualBasic.Library.Primitive)("False")), Microsoft.SmallVisualBasic.WinForms.Colors.Red, Microsoft.SmallVisualBasic.WinForms.Colors.Yellow);
        }
        else
        {
            Microsoft.SmallVisualBasic.Library.TextWindow.Write(Microsoft.SmallVisualBasic.Library.Primitive.op_Concatenate(Microsoft.SmallVisualBasic.WinForms.Chars.Lf, message));
        }
        // The pause keeps the final message readable until a key is pressed. The Close after it is
        // what the IsClosed check in Run detects, so a Terminate call made while a line runs ends
        // the loop after that line.
        Microsoft.SmallVisualBasic.Library.TextWindow.PauseWithoutMessage();
        Microsoft.SmallVisualBasic.Library.TextWindow.Close();
    }
}
