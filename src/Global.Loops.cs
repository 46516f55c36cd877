/*
 * Runs the For and While loop statements of an interpreted program, one source line at a time.
 * Each header handler reads the current line's tokens from _p_tokens, where every token keeps its
 * text at index 3. It evaluates limits or a condition through EvaluateExpression and looks up the
 * matching closing line with FindClosingToken. It then either pushes an entry on _p_forstack or
 * _p_whilestack, or moves _p_lineindex to the closing line. The closing handlers peek the top
 * entry, advance the counter or re-check the condition, and then either point _p_lineindex back at
 * the stored header line or pop the entry. The name checks return the text True or False, not a
 * boolean.
 */
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global
{
    /// <summary>
    /// Parses a For header laid out as: keyword, counter, =, start expression, a To word, end
    /// expression, and optionally a Step word with its expression. The shortest valid form, such as
    /// For i = 1 To 2, has exactly six tokens.
    /// </summary>
    public static void ProcessForLoopHeader()
    {
        Primitive tokenCount = ArrayEx.GetCount((Primitive)_p_tokens);
        // Fewer than six tokens cannot hold keyword, counter, =, start, To word and end, so the
        // line is rejected at token 1.
        if (Primitive.ConvertToBoolean(tokenCount < (Primitive)(6d)))
        {
            ReportError((Primitive)"صيغة حلقة التكرار 'من.. إلى' أقصر من اللازم", _p_lineindex,
         (Primitive)(1d));
            return ;
        }

        Primitive 
            counterName = Primitive.GetArrayValue(
                    Primitive.GetArrayValue(
                        _p_tokens, (Primitive)(2d)), 
                    (Primitive)(3d));
        // IsValidVarName has already reported the problem at token 2, so the header only stops
        // here.
        if (Primitive.ConvertToBoolean(
            IsValidVarName(
                counterName, _p_lineindex, 
                (Primitive)(2d)) 
                == (Primitive)"False"))
        {
            return ;
        }

        if (Primitive.ConvertToBoolean(
            Primitive.GetArrayValue(
                Primitive.GetArrayValue(
                _p_tokens, (Primitive)(3d)), 
                    (Primitive)(3d)) 
                    != (Primitive)"="))
        {
            ReportError((Primitive)"من المفروض وجود العلامة = هنا", 
                        _p_lineindex, 
                        (Primitive)(3d));
            return ;
        }

        // EvaluateExpression returns a two-slot array: slot 1 holds the value, and slot 2 holds
        // the index of the first token it did not consume. That index is where the To word is
        // expected.
        Primitive result = EvaluateExpression((Primitive)(4d));
        Primitive 
            startValue = Primitive.GetArrayValue(result, (Primitive)(1d));
        Primitive 
            tokenIndex = Primitive.GetArrayValue(result, (Primitive)(2d));
        Primitive 
            token = Primitive.GetArrayValue(
                    Primitive.GetArrayValue(
                        _p_tokens, 
                        tokenIndex), 
                        (Primitive)(3d));
        // Either of the two To spellings is accepted, but the error message only names the first
        // one.
        if (Primitive.ConvertToBoolean(
                Primitive.op_And(
                    (token != _p__to1), (token != _p__to2)
                )))
        {
            ReportError(
                Primitive.op_Concatenate(
                    Primitive.op_Concatenate(
                        (Primitive)"من المفروض وجود الكلمة '", _p__to1), 
                        (Primitive)"' هنا"), 
                        _p_lineindex, tokenIndex);
            return ;
        }

        result = EvaluateExpression(
            tokenIndex + (Primitive)(1d));
        Primitive endValue = Primitive.GetArrayValue(result, 
            (Primitive)(1d));
        // When there is no Step clause, the direction comes from the limits. For i = 5 To 1 gets
        // step -1, and For i = 1 To 5 or For i = 3 To 3 gets step 1.
        Primitive stepValue;
        if (Primitive.ConvertToBoolean(
                startValue <= endValue))
        {
            stepValue = (Primitive)(1d);
        }
        else
        {
            stepValue = - (Primitive)(1d);
        }

        tokenIndex = Primitive.GetArrayValue(result, (Primitive)(2d));
        // If any tokens remain after the end expression, they must form a Step clause. Otherwise
        // the default step stands.
        if (Primitive.ConvertToBoolean(tokenIndex <= tokenCount))
        {
            token = Primitive.GetArrayValue(
                        Primitive.GetArrayValue(
                            _p_tokens, tokenIndex), 
                            (Primitive)(3d));
            if (Primitive.ConvertToBoolean(
                    token != _p__step))
            {
                ReportError(
                    Primitive.op_Concatenate(
                        Primitive.op_Concatenate((Primitive)"من المفروض وجود الكلمة '", _p__step),
                        (Primitive)"' هنا"), 
                        _p_lineindex, 
                        tokenIndex);
                return ;
            }

            // A Step word that is the last token of the line has no value after it.
            if (Primitive.ConvertToBoolean(tokenIndex == tokenCount))
            {
                ReportError((Primitive)"مقدار الزيادة مفقود", 
                    _p_lineindex, tokenIndex);
                return ;
            }

            result = EvaluateExpression(
                tokenIndex + (Primitive)(1d));
            tokenIndex = Primitive.GetArrayValue(result, (Primitive)(2d));
            // Once the step expression has been read, any token left over is reported as
            // unexpected at its own index.
            if (Primitive.ConvertToBoolean(tokenIndex <= tokenCount))
            {
                ReportError(
                    Primitive.op_Concatenate(
                        Primitive.op_Concatenate((Primitive)"'", 
                        Primitive.GetArrayValue(
                            Primitive.GetArrayValue(
                                _p_tokens, tokenIndex), 
                            (Primitive)(3d))), (Primitive)("' غير متوقعة هنا")
                        ), _p_lineindex, tokenIndex);
                return ;
            }

            // An explicit step replaces the default even when its sign disagrees with the limits.
            // For i = 1 To 5 Step -1 gets step -1, and the branch below then skips the loop.
            stepValue = Primitive.GetArrayValue(result, (Primitive)(1d));
        }

        // The search starts on the line after the header. A result of 0 means no matching closing
        // line was found, and in that case the counter is never assigned.
        Primitive nextLine = FindClosingToken(_p__for, _p__next, 
            _p_lineindex + (Primitive)(1d));
        if (Primitive.ConvertToBoolean(nextLine 
            == (Primitive)(0d)))
        {
            ReportError(
                Primitive.op_Concatenate(
                    Primitive.op_Concatenate(
                        Primitive.op_Concatenate(
                        Primitive.op_Concatenate(
                            (Primitive)"'", _p__next), 
                            (Primitive)" "), counterName), 
                        (Primitive)"' مفقودة"), _p_lineindex, 
                        (Primitive)(1d));
        }
        else
        {
            // The counter receives the start value before the range test, so it holds that value
            // even when the body is skipped.
            _p_vars = Primitive.SetArrayValue(startValue, 
                _p_vars, counterName);
            // A positive step skips the loop when start is above end. A zero or negative step goes
            // to the else branch and skips when start is below end.
            if (Primitive.ConvertToBoolean(
                stepValue > (Primitive)(0d)))
            {
                if (Primitive.ConvertToBoolean(
                        startValue > endValue))
                {
                    // Sets the current line to the matching Next line, and nothing is pushed, so
                    // no stack entry is left behind for that Next.
                    _p_lineindex = nextLine;
                    return ;
                }
            }
            else if (Primitive.ConvertToBoolean(
                    startValue < endValue))
            {
                _p_lineindex = nextLine;
                return ;
            }

            // Builds the loop record: slot 1 counter name, 2 end value, 3 step, 4 header line, 5
            // closing line. ProcessForLoopNext reads slots 1 to 4.
            Primitive 
                loopInfo = Primitive.SetArrayValue(counterName, 
                    (Primitive)"", (Primitive)(1d));
            Array.AddNextItem(loopInfo, endValue);
            Array.AddNextItem(loopInfo, stepValue);
            Array.AddNextItem(loopInfo, _p_lineindex);
            Array.AddNextItem(loopInfo, nextLine);
            Stack.PushValue(_p_forstack, loopInfo);
        }
    }
  
	/// <summary>
	/// Checks a name element by element and reports the first problem at errorIndex on lineNumber.
	/// It returns the text False after the first failure, or True if all checks pass. The first
	/// element must not be numeric, the name must not be a lone underscore, and each element must
	/// be an underscore, a digit or a letter.
	/// </summary>
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(
        Microsoft.SmallVisualBasic.VariableType.Boolean)]
    public static Primitive IsValidVarName(
        Primitive varName, Primitive lineNumber, 
        Primitive errorIndex)
    {
        if (Primitive.ConvertToBoolean(
            Text.IsNumeric(
                Primitive.GetArrayValue(varName, 
                    (Primitive)(1d)))))
        {
            ReportError(Primitive.op_Concatenate(
                    Primitive.op_Concatenate(
                        (Primitive)"الاسم '", varName), 
                        (Primitive)("' لا يصلح كاسم متغير لأنه يبدأ برقم")),lineNumber, errorIndex);
            return (Primitive)"False";
        }
        else
        {
            if (Primitive.ConvertToBoolean(
                    varName == (Primitive)"_"))
            {
                ReportError((Primitive)"العلامة _ لا تصلح بمفردها كاسم متغير، لكن يمكن أن تستخدم ضصمن اسم متغير", lineNumber, 
                        errorIndex);
                return (Primitive)"False";
            }
            else
            {
                // Walks the name through the indices given by Array.GetAllIndices rather than
                // assuming the positions are 1 to N.
                Primitive indices = Array.GetAllIndices( varName );
                Primitive count = Array.GetItemCount( indices ); 
                Primitive i = (Primitive)(1d);
                while (Primitive.ConvertToBoolean(i <= count))
                {
                    Primitive ch = 
                        Primitive.GetArrayValue(
                            varName, 
                            Primitive.GetArrayValue(indices, i))
                        ;
                    // The counter is advanced before the test, but ch has already been read, so
                    // each element is checked once.
                    i += (Primitive)(1d);
                    {
                        
                        // A digit is allowed here because the leading-digit case was already
                        // rejected above.
                        if (Primitive.ConvertToBoolean(
                            (
                            Primitive.op_Or
                            (Primitive.op_Or(ch == (Primitive)"_", 
                                Chars.IsDigit(ch)), 
                                Chars.IsLetter(ch)) 
                                == (Primitive)"False")))
                        {
                            ReportError(Primitive.op_Concatenate(
                                Primitive.op_Concatenate(
                                    Primitive.op_Concatenate(
                                        Primitive.op_Concatenate(
                                            (Primitive)"الاسم '", 
                                            varName), 
                                        (Primitive)("' لا يصلح كاسم متغير بسبب وجود الرمز '")), 
                                        ch), 
                                    (Primitive)"'"), 
                                    lineNumber, errorIndex);
                            return (Primitive)"False";
                        }

                    }
                }
            }
        }

        return (Primitive)"True";
    }
  
	/// <summary>
	/// Applies the same element rules as IsValidVarName but reports nothing and only returns True
	/// or False. It also rejects a name equal to _p__and. It has no separate lone-underscore test,
	/// so a name made of just an underscore passes the loop and returns True.
	/// </summary>
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(
        Microsoft.SmallVisualBasic.VariableType.Boolean)]
    public static Primitive IsValidVarName2(Primitive varName)
    {
        if (Primitive.ConvertToBoolean(
            Primitive.op_Or(varName == _p__and, 
                Text.IsNumeric(
                    Primitive.GetArrayValue(varName, 
                        (Primitive)(1d))))))
        {
            return (Primitive)"False";
        }

        Primitive indices = Array.GetAllIndices( varName );
        Primitive count = Array.GetItemCount( indices );

        Primitive i = (Primitive)(1d);
        while (Primitive.ConvertToBoolean(i <= count))
        {
            Primitive ch = 
                Primitive.GetArrayValue(
                varName, Primitive.GetArrayValue(indices, i));
            i += (Primitive)(1d);
            {
                if (Primitive.ConvertToBoolean(
                    (
                    Primitive.op_Or(
                    Primitive.op_Or(ch == (Primitive)"_", 
                    Chars.IsDigit(ch)), 
                    Chars.IsLetter(ch)) 
                    == (Primitive)"False")))
                {
                    return (Primitive)"False";
                }
            }
        }

        return (Primitive)"True";
    }
  
    /// <summary>
    /// Handles Next by advancing the innermost For loop's counter by its stored step. It then
    /// either loops back to the header line or closes the loop.
    /// </summary>
    public static void ProcessForLoopNext()
    {
        Primitive 
            counterName = Primitive.GetArrayValue(
                Primitive.GetArrayValue(_p_tokens, 
                (Primitive)(2d)), 
                (Primitive)(3d));
        // With no open For loop, there is no record to read, so the line is rejected.
        if (Primitive.ConvertToBoolean(
                Stack.GetCount(_p_forstack) 
                    == (Primitive)(0d)))
        {
            ReportError((Primitive)"لا توجد حلقة تكرار مفتوحة", _p_lineindex, 
                (Primitive)(1d));
            return ;
        }

        // The record is peeked, not popped, so it stays on the stack for every iteration until the
        // loop ends.
        Primitive loopInfo = Stack.PeekValue(_p_forstack);
        // The counter after Next must match the innermost open loop. Any other name is rejected,
        // and the message names the expected counter.
        if (Primitive.ConvertToBoolean(
                Primitive.GetArrayValue(loopInfo, 
                (Primitive)(1d)) != counterName))
        {
            ReportError(

                Primitive.op_Concatenate(
                Primitive.op_Concatenate(
                Primitive.op_Concatenate(
                Primitive.op_Concatenate(

                Primitive.op_Concatenate(
                Primitive.op_Concatenate(
                    (Primitive)"اسم العداد '", counterName), 
                    (Primitive)"' غير صحيح:"), 
                    Text.NewLine), 
                    (Primitive)"يجب أن تستخدم '"), 
                    Primitive.GetArrayValue(loopInfo, 
                        (Primitive)(1d))), 
                    (Primitive)"'"), 
                    _p_lineindex, 
                    (Primitive)(2d));
            return ;
        }

        Primitive 
            endValue = Primitive.GetArrayValue(loopInfo, 
                (Primitive)(2d));
        Primitive stepValue = Primitive.GetArrayValue(loopInfo, 
            (Primitive)(3d));
        // The counter is read back from _p_vars, so any assignment to it inside the body changes
        // where the next iteration starts.
        Primitive 
            newValue = Primitive.GetArrayValue(_p_vars, counterName) 
                + stepValue;
        _p_vars = Primitive.SetArrayValue(newValue, _p_vars, 
            counterName);
        // For i = 1 To 3 with step 1 gives 2 then 3, both within the limit, so it loops. The next
        // value, 4, exceeds 3, so the record is popped. A zero step meets neither condition, so
        // the loop ends at the first Next.
        if (Primitive.ConvertToBoolean(
            Primitive.op_Or(
                Primitive.op_And((stepValue > (Primitive)(0d)), 
                                 (newValue <= endValue)), 
                Primitive.op_And((stepValue < (Primitive)(0d)), 
                                 (newValue >= endValue))
                )))
        {
            // Sets the current line to the For header's line stored in slot 4. The counter already
            // holds the advanced value, and the limits come from this record.
            _p_lineindex = 
                Primitive.GetArrayValue(loopInfo, (Primitive)(4d));
        }
        else
        {
            // On the last pass the counter keeps the value just past the limit, for example 4 in
            // For i = 1 To 3.
            Stack.PopValue(_p_forstack);
        }
    }
  
    /// <summary>
    /// Parses a While header whose condition starts at token 2. If the condition is true, it pushes
    /// the loop record; if false, it moves the current line to the matching closing line.
    /// </summary>
    public static void ProcessWhileLoopHeader()
    {
        Primitive result = EvaluateExpression((Primitive)(2d));
        Primitive tokenIndex = Primitive.GetArrayValue(result, 
            (Primitive)(2d));
        // Reports the first token left unconsumed by the condition as unexpected.
        if (Primitive.ConvertToBoolean(
            tokenIndex < ArrayEx.GetCount((Primitive)_p_tokens)))
        {
            ReportError(Primitive.op_Concatenate(
                    Primitive.op_Concatenate(
                        (Primitive)"'", 
                        Primitive.GetArrayValue(
                            Primitive.GetArrayValue(
                                _p_tokens, tokenIndex), 
                            (Primitive)(3d))), 
                        (Primitive)("' غير متوقعة هنا")), 
                        _p_lineindex, tokenIndex);
            return ;
        }

        Primitive wendLine = FindClosingToken(_p__while, 
            _p__wend, 
            _p_lineindex + (Primitive)(1d));
        if (Primitive.ConvertToBoolean(wendLine 
            == (Primitive)(0d)))
        {
            ReportError(Primitive.op_Concatenate(
                    Primitive.op_Concatenate(
                        (Primitive)"'", _p__wend), 
                        (Primitive)"' مفقودة"), _p_lineindex, 
                        (Primitive)(1d));
            return ;
        }

        Primitive condition = Primitive.GetArrayValue(result, 
            (Primitive)(1d));
        // IsTrue decides whether the body runs on this first visit.
        if (Primitive.ConvertToBoolean(IsTrue(condition)))
        {
            // The While record holds the header line in slot 1 and the closing line in slot 2.
            Primitive loopInfo = Primitive.SetArrayValue(_p_lineindex, 
                (Primitive)"", (Primitive)(1d));
            Array.AddNextItem(loopInfo, wendLine);
            Stack.PushValue(_p_whilestack, loopInfo);
        }
        else
        {
            // A false condition skips the body by moving the current line to the matching closing
            // line. The header's line is kept only for reporting.
            Primitive startLine = _p_lineindex;
            _p_lineindex = FindClosingToken(_p__while, 
                _p__wend, 
                _p_lineindex + (Primitive)(1d));
            if (Primitive.ConvertToBoolean(
                _p_lineindex == (Primitive)(0d)))
            {
                ReportError(Primitive.op_Concatenate(
                        Primitive.op_Concatenate(
                            (Primitive)"'", _p__wend), 
                            (Primitive)"' غير موجودة"), 
                            startLine, (Primitive)(1d));
            }
        }
    }
  
    /// <summary>
    /// Handles the closing line of the innermost While loop. It re-evaluates the loop's condition
    /// and either returns to the header line or pops the loop record.
    /// </summary>
    public static void ProcessWhileLoopEnd()
    {
        if (Primitive.ConvertToBoolean(
            Stack.GetCount(_p_whilestack) 
                == (Primitive)(0d)))
        {
            ReportError((Primitive)("لا توجد حلقة تكرار مفتوحة"), 
                _p_lineindex, (Primitive)(1d));
            return ;
        }

        Primitive loopInfo = Stack.PeekValue(_p_whilestack);
        Primitive startLine = Primitive.GetArrayValue(loopInfo, 
            (Primitive)(1d));
        // Tokenizes the header's statement again so that EvaluateExpression, which starts at token
        // 2, evaluates the While condition instead of the closing line's own tokens.
        Tokenize(Primitive.GetArrayValue(_p_statements, 
                    startLine), 
                    startLine, _p__commentsymbol);
        Primitive result = EvaluateExpression((Primitive)(2d));
        if (Primitive.ConvertToBoolean(
            Primitive.GetArrayValue(result, (Primitive)(1d)))
            )
        {
            // The record stays on the stack while the condition holds, and the current line goes
            // back to the header line from slot 1.
            _p_lineindex = startLine;
        }
        else
        {
            // Once the condition is false, the record is removed and execution continues from the
            // closing line.
            Stack.PopValue(_p_whilestack);
        }
    }
}
