/*
 * Translates a run of tokens into expression text by recursive descent. ConvertTerm joins operands
 * produced by ConvertPower with multiplicative operators, and ConvertFactor turns one primary (a
 * keyword, a parenthesised subexpression, a literal or a name) into text, recursing into
 * ConvertExpression for parentheses. Both read shared static state: _p_tokens, whose entries hold
 * token text at index 3; the keyword tables _p_orgtokes and _p_desttokes, read under the same
 * keys; the _p_vars name map; and the _p_converttoensahla flag, which chooses between
 * destination-table keywords and fixed calls such as Math.Truncate or TW.ReadText. Each method
 * takes a token position and returns a two-item array: index 1 is the generated text, index 2 the
 * position of the first token not consumed.
 */
using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global
{
    /// <summary>
    /// Parses a first operand, then any chain of operators from the loop's set, each followed by
    /// another ConvertPower operand, folding left to right. Example: for tokens a, *, b at
    /// positions 1 to 3, if ConvertPower yields ("a", 2) and then ("b", 4), expr becomes " a * b"
    /// and position 4 is returned.
    /// </summary>
    [ReturnValueTypeAttribute(VariableType.Array)]
    public static Primitive ConvertTerm(Primitive pos)
    {
        Primitive position = pos;
        Primitive powerResult = ConvertPower(position);
        Primitive expr = Primitive.GetArrayValue(powerResult, (Primitive)1);
        position = Primitive.GetArrayValue(powerResult, (Primitive)2);
        Primitive op = Microsoft.SmallVisualBasic.Library.Text.Trim(Array.GetValue(Array.GetValue(_p_tokens, position), (Primitive)3));
        Primitive count = ArrayEx.GetCount(_p_tokens);
        while (true)
        {
            // The loop continues only while tokens remain and the current token is one of the
            // listed operators. Any other token ends the term and is left for the caller to
            // handle.
            if (!Primitive.ConvertToBoolean(Primitive.op_And(position <= count, Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(Text.AreEquals(op, (Primitive)"*", (Primitive)"True"), Text.AreEquals(op, (Primitive)"\u00D7", (Primitive)"True")), Text.AreEquals(op, (Primitive)"/", (Primitive)"True")), Text.AreEquals(op, Array.GetValue(_p_orgtokes, _p__enintegraldivision), (Primitive)"True")), Text.AreEquals(op, (Primitive)"%", (Primitive)"True")), Text.AreEquals(op, (Primitive)"^", (Primitive)"True")))))
                break;
            // Steps past the operator token, so the right operand starts at the token after it.
            position += (Primitive)1;
            Primitive nextResult = ConvertPower(position);
            Primitive rightExpr = Primitive.GetArrayValue(nextResult, (Primitive)1);
            // The ASCII asterisk and the multiplication sign both produce * in the output.
            if (Primitive.ConvertToBoolean(Primitive.op_Or(op == (Primitive)"*", op == (Primitive)"\u00D7")))
                expr = Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)" ", expr), (Primitive)" * "), rightExpr);
            else if (Primitive.ConvertToBoolean(op == (Primitive)"/"))
                expr = Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)" ", expr), (Primitive)" / "), rightExpr);
            else if (Primitive.ConvertToBoolean(op == Array.GetValue(_p_orgtokes, _p__enintegraldivision)))
            {
                // With the flag set, the destination table's integral-division keyword is placed
                // between the operands. Otherwise the quotient is wrapped in Math.Truncate, so 7
                // and 2 give Math.Truncate(7 / 2), which is 3 rather than 3.5.
                if (Primitive.ConvertToBoolean(_p_converttoensahla))
                    expr = Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)" ", expr), (Primitive)" "), Array.GetValue(_p_desttokes, _p__enintegraldivision)), (Primitive)" "), rightExpr);
                else
                    expr = Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"Math.Truncate(", expr), (Primitive)" / "), rightExpr), (Primitive)")");
            }
            else if (Primitive.ConvertToBoolean(_p_converttoensahla))
                expr = Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)" ", expr), (Primitive)" % "), rightExpr);
            else
                expr = Primitive.op_Concatenate(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)" ", expr), (Primitive)" Mod "), rightExpr);
            // Execution resumes after the right operand, and the token found there becomes the
            // next operator candidate.
            position = Primitive.GetArrayValue(nextResult, (Primitive)2);
            // When position has passed count, the loop test's position <= count check makes the
            // condition false, whatever this lookup returns.
            op = Array.GetValue(Array.GetValue(_p_tokens, position), (Primitive)3);
        }
        Primitive result = (Primitive)"";
        // SetArrayValue on the empty value creates index 1 holding the text, and AddNextItem then
        // stores the resume position at index 2, which is where callers read it.
        result = Primitive.SetArrayValue(expr, result, (Primitive)1);
        Array.AddNextItem(result, position);
        return result;
    }

    /// <summary>
    /// Tests cases in a fixed order: the true and false keywords, an opening parenthesis, random,
    /// read, numeric or double-quoted literals, names mapped in _p_vars, and finally any other
    /// token. Every case except parentheses and read consumes exactly one token.
    /// </summary>
    [ReturnValueTypeAttribute(VariableType.Array)]
    public static Primitive ConvertFactor(Primitive pos)
    {
        Primitive position = pos;
        Primitive token = Microsoft.SmallVisualBasic.Library.Text.Trim(Array.GetValue(Array.GetValue(_p_tokens, position), (Primitive)3));
        Primitive count = ArrayEx.GetCount(_p_tokens);
        // Keywords are matched against the source entry in _p_orgtokes and replaced by the
        // _p_desttokes entry under the same key.
        if (Primitive.ConvertToBoolean(Text.AreEquals(token, Array.GetValue(_p_orgtokes, _p__entrue), (Primitive)"False")))
        {
            Primitive result = (Primitive)"";
            result = Primitive.SetArrayValue(Array.GetValue(_p_desttokes, _p__entrue), result, (Primitive)1);
            Array.AddNextItem(result, position + (Primitive)1);
            return result;
        }
        if (Primitive.ConvertToBoolean(Text.AreEquals(token, Array.GetValue(_p_orgtokes, _p__enfalse), (Primitive)"False")))
        {
            Primitive result = (Primitive)"";
            result = Primitive.SetArrayValue(Array.GetValue(_p_desttokes, _p__enfalse), result, (Primitive)1);
            Array.AddNextItem(result, position + (Primitive)1);
            return result;
        }
        if (Primitive.ConvertToBoolean(Text.AreEquals(token, (Primitive)"(", (Primitive)"True")))
        {
            // Parsing restarts at full expression level on the token after "(", so nested
            // parentheses recurse through ConvertExpression back into this method.
            position += (Primitive)1;
            Primitive innerResult = ConvertExpression(position);
            Primitive expr = Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"(", Primitive.GetArrayValue(innerResult, (Primitive)1)), (Primitive)")");
            position = Primitive.GetArrayValue(innerResult, (Primitive)2);
            // The closing parenthesis is consumed only if it is present. When it is missing, the
            // text is still wrapped in parentheses and the position stays on whichever token
            // followed.
            if (Primitive.ConvertToBoolean(Primitive.op_And(position <= count, Text.AreEquals(Array.GetValue(Array.GetValue(_p_tokens, position), (Primitive)3), (Primitive)")", (Primitive)"True"))))
                position += (Primitive)1;
            Primitive result = (Primitive)"";
            result = Primitive.SetArrayValue(expr, result, (Primitive)1);
            Array.AddNextItem(result, position);
            return result;
        }
        if (Primitive.ConvertToBoolean(Text.AreEquals(token, Array.GetValue(_p_orgtokes, _p__enrandom), (Primitive)"False")))
        {
            // With the flag set, the destination keyword is emitted. Otherwise a
            // Math.GetRandomNumber call bounded by 100 replaces the keyword.
            if (Primitive.ConvertToBoolean(_p_converttoensahla))
            {
                Primitive result = (Primitive)"";
                result = Primitive.SetArrayValue(Array.GetValue(_p_desttokes, _p__enrandom), result, (Primitive)1);
                Array.AddNextItem(result, position + (Primitive)1);
                return result;
            }
            Primitive randomResult = (Primitive)"";
            randomResult = Primitive.SetArrayValue((Primitive)"Math.GetRandomNumber(100)", randomResult, (Primitive)1);
            Array.AddNextItem(randomResult, position + (Primitive)1);
            return randomResult;
        }
        if (Primitive.ConvertToBoolean(Text.AreEquals(token, Array.GetValue(_p_orgtokes, _p__enread), (Primitive)"False")))
        {
            // The read keyword is consumed first, so position now points at the token that should
            // name what kind of value to read.
            position += (Primitive)1;
            if (Primitive.ConvertToBoolean(position <= count))
            {
                Primitive nextToken = Array.GetValue(Array.GetValue(_p_tokens, position), (Primitive)3);
                // Either of the two text spellings is accepted. The read keyword and its qualifier
                // are consumed together, so the returned position is two past the read keyword.
                if (Primitive.ConvertToBoolean(Primitive.op_Or(Text.AreEquals(nextToken, Array.GetValue(_p_orgtokes, _p__entext1), (Primitive)"False"), Text.AreEquals(nextToken, Array.GetValue(_p_orgtokes, _p__entext2), (Primitive)"False"))))
                {
                    if (Primitive.ConvertToBoolean(_p_converttoensahla))
                    {
                        Primitive textResult = (Primitive)"";
                        textResult = Primitive.SetArrayValue(Primitive.op_Concatenate(Primitive.op_Concatenate(Array.GetValue(_p_desttokes, _p__enread), (Primitive)" "), Array.GetValue(_p_desttokes, _p__entext1)), textResult, (Primitive)1);
                        Array.AddNextItem(textResult, position + (Primitive)1);
                        return textResult;
                    }
                    Primitive readTextResult = (Primitive)"";
                    readTextResult = Primitive.SetArrayValue((Primitive)"TW.ReadText()", readTextResult, (Primitive)1);
                    Array.AddNextItem(readTextResult, position + (Primitive)1);
                    return readTextResult;
                }
                // The number qualifier works like the text one, with either spelling accepted and
                // the same two-token advance.
                if (Primitive.ConvertToBoolean(Primitive.op_Or(Text.AreEquals(nextToken, Array.GetValue(_p_orgtokes, _p__ennumber1), (Primitive)"False"), Text.AreEquals(nextToken, Array.GetValue(_p_orgtokes, _p__ennumber2), (Primitive)"False"))))
                {
                    if (Primitive.ConvertToBoolean(_p_converttoensahla))
                    {
                        Primitive numberResult = (Primitive)"";
                        numberResult = Primitive.SetArrayValue(Primitive.op_Concatenate(Primitive.op_Concatenate(Array.GetValue(_p_desttokes, _p__enread), (Primitive)" "), Array.GetValue(_p_desttokes, _p__ennumber1)), numberResult, (Primitive)1);
                        Array.AddNextItem(numberResult, position + (Primitive)1);
                        return numberResult;
                    }
                    Primitive readNumberResult = (Primitive)"";
                    readNumberResult = Primitive.SetArrayValue((Primitive)"TW.ReadNumber()", readNumberResult, (Primitive)1);
                    Array.AddNextItem(readNumberResult, position + (Primitive)1);
                    return readNumberResult;
                }
            }
            // A read that is last or has no recognised qualifier becomes 0 and consumes only the
            // read keyword. For example, read at 5 followed by x at 6 returns (0, 6).
            Primitive zeroResult = (Primitive)"";
            zeroResult = Primitive.SetArrayValue((Primitive)0, zeroResult, (Primitive)1);
            Array.AddNextItem(zeroResult, position);
            return zeroResult;
        }
        // Numbers and tokens that both start and end with a double quote are passed through
        // unchanged.
        if (Primitive.ConvertToBoolean(Primitive.op_Or(Text.IsNumeric(token), Primitive.op_And(Text.StartsWith(token, (Primitive)"\""), Text.EndsWith(token, (Primitive)"\"")))))
        {
            Primitive literalResult = (Primitive)"";
            literalResult = Primitive.SetArrayValue(token, literalResult, (Primitive)1);
            Array.AddNextItem(literalResult, position + (Primitive)1);
            return literalResult;
        }
        // A name with a non-empty entry in _p_vars is replaced by that entry. An empty entry
        // counts as unmapped and falls through to the next case.
        if (Primitive.ConvertToBoolean(Array.GetValue(_p_vars, token) != (Primitive)""))
        {
            Primitive result = (Primitive)"";
            result = Primitive.SetArrayValue(Array.GetValue(_p_vars, token), result, (Primitive)1);
            Array.AddNextItem(result, position + (Primitive)1);
            return result;
        }
        // Any remaining token, such as an unmapped identifier, is emitted exactly as written.
        Primitive tokenResult = (Primitive)"";
        tokenResult = Primitive.SetArrayValue(token, tokenResult, (Primitive)1);
        Array.AddNextItem(tokenResult, position + (Primitive)1);
        return tokenResult;
    }
}
