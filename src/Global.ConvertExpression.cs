/*
 * Turns a run of tokens from the shared `_p_tokens` array, each holding its text at index 3, into
 * expression text by recursive descent. Or binds loosest, then And, one optional comparison, then
 * left-associative + and -, with the rest handed to ConvertTerm. Every Convert method takes a
 * start position and returns a two-slot array: slot 1 holds the converted text and slot 2 the
 * first position it did not consume. Or, And and comment-symbol operators are looked up in
 * `_p_orgtokes` and written from `_p_desttokes` at the same index.
 */
using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global
{
	[ReturnValueType(VariableType.String)]
	public static Primitive BuildExpressionText(Primitive start) {
	  Primitive pos = start;
	  Primitive result = ConvertExpression(pos);
	  // Slot 2 is the first unconsumed position, so the token there is the one right after the
	  // expression.
	  Primitive ep = result[2];
	  Primitive token = _p_tokens[ep][3];
	  // If that token is a comment, it is joined to the converted text and the position moves one
	  // past it, so callers skip the comment.
	  if ((Text.StartsWith(Text.Trim(token), _p_orgtokes[_p__encommentsymbol]))) {
	    Primitive i = Text.IndexOf(token, _p_orgtokes[_p__encommentsymbol], 1, "False");
	    token[i] = _p_desttokes[_p__encommentsymbol];
	    Primitive values = "";
	    values[1] = result[1] + token;
	    values[2] = ep + 1;
	    return values;
	  }
	  return result;
	}
	[ReturnValueType(VariableType.String)]
	public static Primitive ConvertExpression(Primitive pos) {
	  Primitive here = pos;
	  return ConvertOr(here);
	}
	[ReturnValueType(VariableType.String)]
	public static Primitive ConvertOr(Primitive pos) {
	  Primitive here = pos;
	  Primitive result = ConvertAnd(here);
	  Primitive value = result[1];
	  here = result[2];
	  Primitive count = ArrayEx.GetCount(_p_tokens);
	  // Each `_p__enor` token starts another And operand, so "a or b or c" is consumed in one
	  // pass, left to right.
	  while (((here <= count) && Text.AreEquals(_p_tokens[here][3], _p_orgtokes[_p__enor], "False"))) {
	    here = here + 1;
	    Primitive result2 = ConvertAnd(here);
	    // Each step wraps the text so far, adding one leading space per operator.
	    value = " " + value + " " + _p_desttokes[_p__enor] + " " + result2[1];
	    here = result2[2];
	  }
	  Primitive values = "";
	  values[1] = value;
	  values[2] = here;
	  return values;
	}
	[ReturnValueType(VariableType.String)]
	public static Primitive ConvertAnd(Primitive pos) {
	  Primitive here = pos;
	  Primitive result = ConvertComparison(here);
	  Primitive value = result[1];
	  here = result[2];
	  Primitive count = ArrayEx.GetCount(_p_tokens);
	  // Works like ConvertOr but one level tighter, so And groups before Or.
	  while (((here <= count) && Text.AreEquals(_p_tokens[here][3], _p_orgtokes[_p__enand], "False"))) {
	    here = here + 1;
	    Primitive result2 = ConvertComparison(here);
	    value = " " + value + " " + _p_desttokes[_p__enand] + " " + result2[1];
	    here = result2[2];
	  }
	  Primitive values = "";
	  values[1] = value;
	  values[2] = here;
	  return values;
	}
	[ReturnValueType(VariableType.String)]
	public static Primitive ConvertComparison(Primitive pos) {
	  Primitive here = pos;
	  Primitive result = ConvertAddExpr(here);
	  Primitive value = result[1];
	  here = result[2];
	  // At most one comparison is taken, so "a < b < c" stops after b.
	  if ((here <= ArrayEx.GetCount(_p_tokens))) {
	    Primitive token = _p_tokens[here][3];
	    if (((here != "") && ((Text.AreEquals(token, "<", "True") || Text.AreEquals(token, ">", "True")) || Text.AreEquals(token, "=", "True")))) {
	      // Two-character operators arrive as two tokens; when the second is "=" or ">", both are
	      // consumed.
	      Primitive token2 = _p_tokens[here + 1][3];
	      if ((Text.AreEquals(token2, "=", "True") || Text.AreEquals(token2, ">", "True"))) {
	        here = here + 2;
	      }
	      else {
	        here = here + 1;
	      }
	      Primitive result2 = ConvertAddExpr(here);
	      Primitive right = result2[1];
	      here = result2[2];
	      if ((token == "<")) {
	        if ((Text.AreEquals(token2, "=", "True"))) {
	          // For example, tokens a, <, =, b give " a <= b", and <, > give "<>".
	          value = " " + value + " <= " + right;
	        }
	        else if ((Text.AreEquals(token2, ">", "True"))) {
	          value = " " + value + " <> " + right;
	        }
	        else {
	          value = " " + value + " < " + right;
	        }
	      }
	      else if ((token == ">")) {
	        if ((token2 == "=")) {
	          value = " " + value + " >= " + right;
	        }
	        else {
	          value = " " + value + " > " + right;
	        }
	      }
	      else {
	        // Here the first token is "=", and a following "=" or ">" was still skipped above.
	        value = " " + value + " = " + right;
	      }
	    }
	  }
	  Primitive values = "";
	  values[1] = value;
	  values[2] = here;
	  return values;
	}
	[ReturnValueType(VariableType.String)]
	public static Primitive ConvertAddExpr(Primitive pos) {
	  Primitive here = pos;
	  Primitive result = ConvertTerm(here);
	  Primitive value = result[1];
	  here = result[2];
	  Primitive token = _p_tokens[here][3];
	  Primitive count = ArrayEx.GetCount(_p_tokens);
	  // The operator is read before the loop rechecks the bounds, and `token` is refreshed at the
	  // bottom of each pass.
	  while (((here <= count) && ((Text.AreEquals(token, "+", "True") || Text.AreEquals(token, "-", "True"))))) {
	    here = here + 1;
	    Primitive result2 = ConvertTerm(here);
	    Primitive value2 = result2[1];
	    if ((token == "+")) {
	      // Left-associative: a + b - c becomes "  a + b - c" with nested leading spaces.
	      value = " " + value + " + " + value2;
	    }
	    else {
	      value = " " + value + " - " + value2;
	    }
	    here = result2[2];
	    token = _p_tokens[here][3];
	  }
	  Primitive values = "";
	  values[1] = value;
	  values[2] = here;
	  return values;
	}
	[ReturnValueType(VariableType.String)]
	public static Primitive ConvertPower(Primitive pos) {
	  Primitive here = pos;
	  Primitive result = ConvertFactor(here);
	  Primitive value = result[1];
	  here = result[2];
	  Primitive token = Text.Trim(_p_tokens[here][3]);
	  Primitive count = ArrayEx.GetCount(_p_tokens);
	  // When the token after the factor begins with `_p__commentsymbol`, the factor is returned at
	  // once so the comment is left for BuildExpressionText.
	  if ((token[1] == _p__commentsymbol)) {
	    Primitive earlyValues = "";
	    earlyValues[1] = value;
	    earlyValues[2] = here;
	    return earlyValues;
	  }
	  while (((here <= count) && Text.AreEquals(token, "^", "True"))) {
	    here = here + 1;
	    Primitive result2 = ConvertFactor(here);
	    Primitive value2 = result2[1];
	    // When `_p_converttoensahla` is set, "^" is kept as written; otherwise each power becomes
	    // a call.
	    if ((_p_converttoensahla)) {
	      value = " " + value + " ^ " + value2;
	    }
	    else {
	      // Nesting runs left to right: a ^ b ^ c becomes Math.Power(Math.Power(a, b), c).
	      value = "Math.Power(" + value + ", " + value2 + ")";
	    }
	    here = result2[2];
	    token = _p_tokens[here][3];
	  }
	  Primitive values = "";
	  values[1] = value;
	  values[2] = here;
	  return values;
	}
}
