/*
 * Runs If/ElseIf/Else blocks of an interpreted program held line by line in _p_statements, and
 * evaluates the logical and comparison parts of their conditions. ProcessIfBlock first finds the
 * matching end line with FindClosingToken. It then evaluates conditions with EvaluateExpression,
 * which descends ParseOr, ParseAnd and ParseComparison and computes values while parsing, each
 * returning a two-item array of value and next token position. The chosen branch is run line by
 * line through Tokenize and ExecuteLine, and FindNextIfBranch skips false branches. All of these
 * share _p_lineindex, _p_statements and _p_tokens, so each Tokenize call replaces the tokens of
 * the previous line.
 */
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global
{
    /// <summary>
    /// Runs the If statement at _p_lineindex. On a normal exit _p_lineindex is left on the end line
    /// of the block, or on the line ExecuteLine moved it to when that lies past the block.
    /// </summary>
    public static void ProcessIfBlock()
    {
        // The search starts on the next line, so the If on this line is not counted as a nested
        // opener. A result of 0 means no matching end line was found.
        Primitive closeLine = FindClosingToken(_p__if, _p__endif, _p_lineindex + 1);
        if (closeLine == 0)
        {
            ReportError("'" + _p__endif + "' مفقودة", _p_lineindex, 1);
            return;
        }
        // Token 1 is the keyword, so the condition starts at token 2. Element 2 of the result is
        // the first token the expression did not use.
        Primitive expr = EvaluateExpression(2);
        Primitive pos = Primitive.GetArrayValue(expr, 2);
        // Only tokens before the last one are reported. One trailing token, such as a closing
        // keyword, is allowed, so with 5 tokens a stop at 5 passes and a stop at 4 fails.
        if (pos < ArrayEx.GetCount(_p_tokens))
        {
            ReportError("'" + Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, pos), 3) + "' غير متوقعة هنا", _p_lineindex, pos);
            return;
        }

        if(IsTrue(Primitive.GetArrayValue(expr, 1)))
        {
            _p_lineindex = _p_lineindex + 1;
            while(_p_lineindex <= ArrayEx.GetCount(_p_statements))
            {
                Tokenize(Primitive.GetArrayValue(_p_statements, _p_lineindex), _p_lineindex, _p__commentsymbol);
                // Lines with no tokens are skipped without running anything.
                if(ArrayEx.GetCount(_p_tokens) > 0)
                {
                    Primitive nextToken = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, 1), 3);
                    if(nextToken == _p__endif)
                    {
                        return;
                    }
                    else if(Primitive.op_Or(nextToken == _p__elseif, nextToken == _p__else))
                    {
                        // The first ElseIf or Else ends the true branch. Control then jumps to the
                        // block's end line after the loop.
                        break;
                    }

                    // ExecuteLine may move _p_lineindex itself, for example past a nested block it
                    // handled. The loop resumes from wherever it was left.
                    ExecuteLine();
                    // When an executed line moved control beyond this block, the If returns
                    // without resetting the index.
                    if(_p_lineindex > closeLine)
                    {
                        return;
                    }
                }

                _p_lineindex = _p_lineindex + 1;
            }

            // Leaves the index on the end line, so the caller's next step goes past the whole
            // block.
            _p_lineindex = closeLine;
        }
        else
        {
            Primitive token = default(Primitive);
            while(true)
            {
                // FindNextIfBranch stops at the next ElseIf, Else or end line at this nesting
                // depth. Branches of nested Ifs are skipped.
                _p_lineindex = FindNextIfBranch(_p_lineindex + 1);
                Tokenize(Primitive.GetArrayValue(_p_statements, _p_lineindex), _p_lineindex, _p__commentsymbol);
                token = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, 1), 3);
                // Anything other than ElseIf ends the search here: either Else, handled below, or
                // the end line, which runs nothing.
                if(token != _p__elseif)
                {
                    break;
                }
                // The ElseIf line is already tokenized, so its condition is read from the fresh
                // _p_tokens, again starting at token 2.
                expr = EvaluateExpression(2);
                pos = Primitive.GetArrayValue(expr, 2);
                if(pos < ArrayEx.GetCount(_p_tokens))
                {
                    ReportError("'" + Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, pos), 3) + "' غير متوقعة هنا", _p_lineindex, pos);
                    return;
                }
                if(IsTrue(Primitive.GetArrayValue(expr, 1)))
                {
                    _p_lineindex = _p_lineindex + 1;
                    while(_p_lineindex <= ArrayEx.GetCount(_p_statements))
                    {
                        Tokenize(Primitive.GetArrayValue(_p_statements, _p_lineindex), _p_lineindex, _p__commentsymbol);
                        if(ArrayEx.GetCount(_p_tokens) > 0)
                        {
                            Primitive nextToken = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, 1), 3);
                            if(nextToken == _p__endif)
                            {
                                return;
                            }
                            else if(Primitive.op_Or(nextToken == _p__elseif, nextToken == _p__else))
                            {
                                break;
                            }

                            ExecuteLine();
                            if(_p_lineindex > closeLine)
                            {
                                return;
                            }
                        }

                        _p_lineindex = _p_lineindex + 1;
                    }

                    // After a true ElseIf branch, the later branches are skipped by moving
                    // straight to the end line.
                    _p_lineindex = closeLine;
                    return;
                }
            }
            // The Else body runs up to the end line. A later ElseIf or Else inside it is not
            // treated as a stop and would be executed as a line.
            if(token == _p__else)
            {
                _p_lineindex = _p_lineindex + 1;
                while(_p_lineindex <= ArrayEx.GetCount(_p_statements))
                {
                    Tokenize(Primitive.GetArrayValue(_p_statements, _p_lineindex), _p_lineindex, _p__commentsymbol);
                    if(ArrayEx.GetCount(_p_tokens) > 0)
                    {
                        if(Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, 1), 3) == _p__endif)
                        {
                            return;
                        }

                        ExecuteLine();
                        if(_p_lineindex > closeLine)
                        {
                            return;
                        }
                    }
                    _p_lineindex = _p_lineindex + 1;
                }
            }
        }
    }

    /// <summary>
    /// A value counts as true when Primitive.op_Or treats it as true, or when Text.AreEquals
    /// matches it with the language's true keyword.
    /// </summary>
    public static Primitive IsTrue(Primitive value)
    {
        return Primitive.op_Or(value, Text.AreEquals(value, _p__true, "False"));
    }

    public static Primitive FindClosingToken(Primitive openToken, Primitive closeToken, Primitive startLine)
    {
        Primitive openCount = 0;
        Primitive lineCount = Text.ToNumber(ArrayEx.GetCount(_p_statements));
        Primitive sign = 1;
        Primitive i = Text.ToNumber(startLine);
        while (i <= lineCount)
        {
            Primitive statement = Text.Trim(Primitive.GetArrayValue(_p_statements, i));
            // The same-kind checks come first. When searching for an If's end, nested Ifs are
            // counted here instead of reaching the recursive If case below.
            if(StartsWithToken(statement, openToken))
            {
                openCount = openCount + 1;
            }
            else if(StartsWithToken(statement, closeToken))
            {
                if(openCount == 0)
                {
                    return i;
                }
                openCount = openCount - 1;
            }
            else if(StartsWithToken(statement, _p__if))
            {
                // The index jumps to the nested block's closer, and the increment below then
                // resumes on the following line.
                i = FindClosingToken(_p__if, _p__endif, i + 1);
                if(i == 0)
                {
                    return 0;
                }
            }
            else if(StartsWithToken(statement, _p__while))
            {
                i = FindClosingToken(_p__while, _p__wend, i + 1);
                if(i == 0)
                {
                    return 0;
                }
            }
            else if(StartsWithToken(statement, _p__for))
            {
                i = FindClosingToken(_p__for, _p__next, i + 1);
                if(i == 0)
                {
                    return 0;
                }
            }
            else if(Primitive.op_Or(Primitive.op_Or(StartsWithToken(statement, _p__endif), StartsWithToken(statement, _p__wend)), StartsWithToken(statement, _p__next)))
            {
                // A closer of another block kind at this level means the nesting is mismatched, so
                // the search reports failure.
                return 0;
            }

            i = i + sign;
        }
        return 0;
    }

    /// <summary>
    /// Returns the first line at the current If's depth that starts with ElseIf, Else or the end
    /// keyword, or 0 if there is none. Lines inside nested Ifs are ignored through ifCounter.
    /// </summary>
    public static Primitive FindNextIfBranch(Primitive startLine)
    {
        Primitive ifCounter = 0;
        Primitive lineCount = Text.ToNumber(ArrayEx.GetCount(_p_statements));
        Primitive sign = 1;
        Primitive i = Text.ToNumber(startLine);
        while(i <= lineCount)
        {
            Primitive statement = Text.Trim(Primitive.GetArrayValue(_p_statements, i));
            if(StartsWithToken(statement, _p__if))
            {
                ifCounter = ifCounter + 1;
            }
            else if(StartsWithToken(statement, _p__endif))
            {
                if(ifCounter == 0)
                {
                    return i;
                }
                ifCounter = ifCounter - 1;
            }
            else if(ifCounter == 0)
            {
                // ElseIf and Else only count at depth 0. Those belonging to a nested If leave the
                // counter unchanged.
                if(Primitive.op_Or(StartsWithToken(statement, _p__elseif), StartsWithToken(statement, _p__else)))
                {
                    return i;
                }
            }
            i = i + sign;
        }
        return 0;
    }

    /// <summary>
    /// Tells whether a trimmed statement begins with token as a whole word. The character right
    /// after the token must not be a letter, digit or underscore. With token "ab", "ab(x)" matches
    /// but "abc = 1" does not, which also keeps a longer keyword from matching a shorter one that
    /// prefixes it.
    /// </summary>
    public static Primitive StartsWithToken(Primitive statement, Primitive token)
    {
        if(Text.StartsWith(statement, token) == "False")
        {
            return "False";
        }
        else if(statement == token)
        {
            return "True";
        }
        // Characters are read 1-based, so position length+1 is the first character after the
        // token.
        Primitive nextChar = Primitive.GetArrayValue(statement, Text.GetLength(token) + 1);
        return Primitive.op_Or(Primitive.op_Or(nextChar == "_", Chars.IsDigit(nextChar)), Chars.IsLetter(nextChar)) == "False";
    }

    /// <summary>
    /// Parses from token start and returns the value and the next token position. When the next
    /// token is a comment, the position is moved one past it, so the caller's leftover-token check
    /// does not report the comment.
    /// </summary>
    public static Primitive EvaluateExpression(Primitive start)
    {
        Primitive exprPos = ParseExpression(start);
        Primitive pos = Primitive.GetArrayValue(exprPos, 2);
        Primitive nextToken = Text.Trim(Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, pos), 3));
        // Only the first character of the trimmed token is compared with the comment symbol.
        if(Primitive.GetArrayValue(nextToken, 1) == _p__commentsymbol)
        {
            Primitive expr = "";
            // Builds a new two-item result: the value at index 1 and the advanced position
            // appended as index 2.
            expr = Primitive.SetArrayValue(Primitive.GetArrayValue(exprPos, 1), expr, 1);
            Array.AddNextItem(expr, pos + 1);
            return expr;
        }
        return exprPos;
    }

    /// <summary>
    /// Entry point of the precedence chain. Or binds loosest, then And, then comparisons.
    /// </summary>
    public static Primitive ParseExpression(Primitive pos)
    {
        return ParseOr(pos);
    }

    /// <summary>
    /// Parses And-terms joined by the Or keyword from left to right. Every term is parsed and
    /// evaluated, because parsing is what advances the position.
    /// </summary>
    public static Primitive ParseOr(Primitive pos)
    {
        Primitive exprPos = ParseAnd(pos);
        Primitive expr = Primitive.GetArrayValue(exprPos, 1);
        pos = Primitive.GetArrayValue(exprPos, 2);
        Primitive tokenCount = ArrayEx.GetCount(_p_tokens);
        // The bound check comes first so the loop stops at the end of the token list.
        while (Primitive.op_And(pos <= tokenCount, Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, pos), 3) == _p__or))
        {
            pos = pos + 1;
            Primitive exprPos2 = ParseAnd(pos);
            expr = Primitive.op_Or(expr, Primitive.GetArrayValue(exprPos2, 1));
            pos = Primitive.GetArrayValue(exprPos2, 2);
        }
        Primitive expr2 = "";
        expr2 = Primitive.SetArrayValue(expr, expr2, 1);
        Array.AddNextItem(expr2, pos);
        return expr2;
    }

    /// <summary>
    /// Same shape as ParseOr one level down, combining comparison results with Primitive.op_And.
    /// </summary>
    public static Primitive ParseAnd(Primitive pos)
    {
        Primitive exprPos = ParseComparison(pos);
        Primitive expr = Primitive.GetArrayValue(exprPos, 1);
        pos = Primitive.GetArrayValue(exprPos, 2);
        Primitive tokenCount = ArrayEx.GetCount(_p_tokens);
        while (Primitive.op_And(pos <= tokenCount, Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, pos), 3) == _p__and))
        {
            pos = pos + 1;
            Primitive exprPos2 = ParseComparison(pos);
            expr = Primitive.op_And(expr, Primitive.GetArrayValue(exprPos2, 1));
            pos = Primitive.GetArrayValue(exprPos2, 2);
        }
        Primitive expr2 = "";
        expr2 = Primitive.SetArrayValue(expr, expr2, 1);
        Array.AddNextItem(expr2, pos);
        return expr2;
    }

    /// <summary>
    /// Parses one operand and at most one comparison after it. A second comparison, as in "a &lt; b
    /// &lt; c", is left as the next token for the callers.
    /// </summary>
    public static Primitive ParseComparison(Primitive pos)
    {
        Primitive exprPos = ParseAddExpr(pos);
        Primitive expr = Primitive.GetArrayValue(exprPos, 1);
        pos = Primitive.GetArrayValue(exprPos, 2);
        if(pos <= ArrayEx.GetCount(_p_tokens))
        {
            Primitive comparer = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, pos), 3);
            // A two-token operator is formed by looking at the token after <, > or =.
            if(Primitive.op_And(pos != "", Primitive.op_Or(Primitive.op_Or(comparer == "<", comparer == ">"), comparer == "=")))
            {
                Primitive nextComparer = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, pos + 1), 3);
                // Any operator followed by = or > uses two tokens. For example "<" then ">" is
                // read as not-equal.
                if(Primitive.op_Or(nextComparer == "=", nextComparer == ">"))
                {
                    pos = pos + 2;
                }
                else
                {
                    pos = pos + 1;
                }
                Primitive exprPos2 = ParseAddExpr(pos);
                Primitive expr2 = Primitive.GetArrayValue(exprPos2, 1);
                pos = Primitive.GetArrayValue(exprPos2, 2);
                if(comparer == "<")
                {
                    if(nextComparer == "=")
                    {
                        expr = expr <= expr2;
                    }
                    else if(nextComparer == ">")
                    {
                        // "<>" is the negation of AreEquals.
                        expr = AreEquals(expr, expr2) == "False";
                    }
                    else
                    {
                        expr = expr < expr2;
                    }
                }
                else if(comparer == ">")
                {
                    if(nextComparer == "=")
                    {
                        expr = expr >= expr2;
                    }
                    else
                    {
                        expr = expr > expr2;
                    }
                }
                else
                {
                    // "=" is equality, and so is "=" followed by another "=".
                    expr = AreEquals(expr, expr2);
                }
            }
        }
        // Wraps the value and next position in the two-item result shape the callers expect.
        Primitive expr3 = "";
        expr3 = Primitive.SetArrayValue(expr, expr3, 1);
        Array.AddNextItem(expr3, pos);
        return expr3;
    }
}
