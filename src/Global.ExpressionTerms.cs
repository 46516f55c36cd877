/*
 * Evaluates arithmetic expressions directly from the shared token list _p_tokens by recursive
 * descent, where each token is an array whose item 3 holds its text. ParseAddExpr calls ParseTerm,
 * which calls ParsePower, which calls ParseFactor, and a parenthesis sends ParseFactor back to
 * ParseExpression. Each of these parse methods takes a token position and returns a two-item
 * array: the computed value at index 1 and the position of the first unconsumed token at index 2.
 * Errors go through ReportError with _p_lineindex, and parsing then continues with a fallback
 * value instead of stopping.
 */
using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global
{
	/// <summary>
	/// Treats the language's true and false words as matching "True" and "False", so for example
	/// left equal to _p__true and right equal to "True" gives "True".
	/// </summary>
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(VariableType.Text)]
	public static Primitive AreEquals(Primitive left, Primitive right)
	{
		// Values that are already equal match straight away, before any keyword mapping is tried.
		if (Primitive.ConvertToBoolean(Text.AreEquals(left, right, "True")))
		{
			return "True";
		}
		else if (Primitive.ConvertToBoolean(Text.AreEquals(left, _p__true, "False")))
		{
			return Text.AreEquals(right, "True", "False");
		}
		else if (Primitive.ConvertToBoolean(Text.AreEquals(right, _p__true, "False")))
		{
			return Text.AreEquals(left, "True", "False");
		}
		else if (Primitive.ConvertToBoolean(Text.AreEquals(left, _p__false, "False")))
		{
			return Text.AreEquals(right, "False", "False");
		}
		else if (Primitive.ConvertToBoolean(Text.AreEquals(right, _p__false, "False")))
		{
			return Text.AreEquals(left, "False", "False");
		}
		else
		{
			// Two unequal values that are neither the true nor the false word never match.
			return "False";
		}
	}
	
	/// <summary>
	/// Handles + and - with left associativity, so the tokens 10 - 3 - 2 give (10-3)-2 = 5, not
	/// 10-(3-2) = 9.
	/// </summary>
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(VariableType.Array)]
	public static Primitive ParseAddExpr(Primitive pos)
	{
		var _pos = pos;
		var _lhs = ParseTerm(_pos);
		var _lval = Primitive.GetArrayValue(_lhs, 1);
		_pos = Primitive.GetArrayValue(_lhs, 2);
		var _currTok = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3);
		var _ub = ArrayEx.GetCount(_p_tokens);
		// The loop continues while the token after the last term is + or -, and reading the
		// position after each term keeps this method in step with ParseTerm.
		while (Primitive.ConvertToBoolean(Primitive.op_And(_pos <= _ub, Primitive.op_Or(_currTok == "+", _currTok == "-"))))
		{
			_pos = _pos + 1;
			var _rhs = ParseTerm(_pos);
			var _rval = Primitive.GetArrayValue(_rhs, 1);
			if (Primitive.ConvertToBoolean(_currTok == "+"))
			{
				_lval = _lval + _rval;
			}
			else
			{
				_lval = _lval - _rval;
			}
			_pos = Primitive.GetArrayValue(_rhs, 2);
			_currTok = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3);
		}
		// The result is built as index 1 = value and the next index = position, which is the
		// layout every caller reads back.
		Primitive _retVal = "";
		_retVal = Primitive.SetArrayValue(_lval, _retVal, 1);
		Array.AddNextItem(_retVal, _pos);
		return _retVal;
	}
	
	/// <summary>
	/// Parses a factor followed by any chain of ^ operators, and first checks that the token after
	/// the factor can legally follow it.
	/// </summary>
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(VariableType.Array)]
	public static Primitive ParsePower(Primitive pos)
	{
		var _pos = pos;
		var _lhs = ParseFactor(_pos);
		var _lval = Primitive.GetArrayValue(_lhs, 1);
		_pos = Primitive.GetArrayValue(_lhs, 2);
		var _currTok = Text.Trim(Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3));
		var _ub = ArrayEx.GetCount(_p_tokens);
		// A trailing comment ends the expression, so the factor alone is returned without further
		// checks.
		if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(_currTok, 1) == _p__commentsymbol))
		{
			Primitive _retVal = "";
			_retVal = Primitive.SetArrayValue(_lval, _retVal, 1);
			Array.AddNextItem(_retVal, _pos);
			return _retVal;
		}
		else
		{
			if (Primitive.ConvertToBoolean(_currTok != ""))
			{
				// A token that is neither a known operator nor a basic word is reported as an
				// unknown operator, and the factor's value is still returned so the caller can go
				// on.
				if (Primitive.ConvertToBoolean(Primitive.op_And(ArrayEx.ContainsValue(_p_operators, _currTok) == "False", ArrayEx.ContainsValue(_p_basicwords, _currTok) == "False")))
				{
					ReportError("المعامل '" + _currTok + "' غير معروف", _p_lineindex, _pos);
					Primitive _retVal = "";
					_retVal = Primitive.SetArrayValue(_lval, _retVal, 1);
					Array.AddNextItem(_retVal, _pos);
					return _retVal;
				}
				else if (Primitive.ConvertToBoolean(Primitive.op_And(_pos == _ub, _currTok != ")")))
				{
					// An operator on the last token cannot have a right operand, unless it is a
					// closing parenthesis.
					ReportError("الحد الثاني للعملية مفقود", _p_lineindex, _pos);
					Primitive _retVal = "";
					_retVal = Primitive.SetArrayValue(_lval, _retVal, 1);
					Array.AddNextItem(_retVal, _pos);
					return _retVal;
				}
			}
		}
		// Powers are folded from the left, so 2 ^ 3 ^ 2 gives (2^3)^2 = 64.
		while (Primitive.ConvertToBoolean(Primitive.op_And(_pos <= _ub, _currTok == "^")))
		{
			_pos = _pos + 1;
			var _rhs = ParseFactor(_pos);
			var _rval = Primitive.GetArrayValue(_rhs, 1);
			_lval = Math.Power(_lval, _rval);
			_pos = Primitive.GetArrayValue(_rhs, 2);
			_currTok = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3);
		}
		Primitive _result = "";
		_result = Primitive.SetArrayValue(_lval, _result, 1);
		Array.AddNextItem(_result, _pos);
		return _result;
	}
	
	/// <summary>
	/// Handles *, ×, /, integer division, % and ^ at one precedence level, folding each new power
	/// into the running value from left to right.
	/// </summary>
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(VariableType.Array)]
	public static Primitive ParseTerm(Primitive pos)
	{
		var _pos = pos;
		var _lhs = ParsePower(_pos);
		var _lval = Primitive.GetArrayValue(_lhs, 1);
		_pos = Primitive.GetArrayValue(_lhs, 2);
		var _currTok = Text.Trim(Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3));
		var _ub = ArrayEx.GetCount(_p_tokens);
		// ^ is accepted here as well, so a ^ that comes after another operator of this group is
		// still applied in order, for example 2 * 3 ^ 2 gives 2 * 9 = 18.
		while (Primitive.ConvertToBoolean(Primitive.op_And(_pos <= _ub, Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(Primitive.op_Or(_currTok == "*", _currTok == "×"), _currTok == "/"), _currTok == _p__integraldivision), _currTok == "%"), _currTok == "^"))))
		{
			_pos = _pos + 1;
			var _rhs = ParsePower(_pos);
			var _rval = Primitive.GetArrayValue(_rhs, 1);
			if (Primitive.ConvertToBoolean(Primitive.op_Or(_currTok == "*", _currTok == "×")))
			{
				_lval = _lval * _rval;
			}
			else if (Primitive.ConvertToBoolean(_currTok == "/"))
			{
				_lval = _lval / _rval;
			}
			else if (Primitive.ConvertToBoolean(_currTok == _p__integraldivision))
			{
				// Integer division truncates toward zero: 7 divided by 2 gives 3, and -7 divided
				// by 2 gives -3.
				_lval = Math.Truncate(_lval / _rval);
			}
			else if (Primitive.ConvertToBoolean(_currTok == "^"))
			{
				_lval = Math.Power(_lval, _rval);
			}
			else
			{
				// The loop condition allows only % to reach this branch.
				_lval = _lval % _rval;
			}
			_pos = Primitive.GetArrayValue(_rhs, 2);
			_currTok = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3);
		}
		Primitive _retVal = "";
		_retVal = Primitive.SetArrayValue(_lval, _retVal, 1);
		Array.AddNextItem(_retVal, _pos);
		return _retVal;
	}
	
	/// <summary>
	/// Reads one operand: a true or false word, a parenthesised expression, a random number, a read
	/// request, a number, a quoted string or a variable name.
	/// </summary>
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueType(VariableType.Array)]
	public static Primitive ParseFactor(Primitive pos)
	{
		var _pos = pos;
		// Once the text window has closed, the empty array is returned without reading any token.
		if (Primitive.ConvertToBoolean(TextWindow.IsClosed))
		{
			return Array.EmptyArray;
		}
		var _currTok = Text.Trim(Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3));
		var _ub = ArrayEx.GetCount(_p_tokens);
		// An empty token or a comment at this point means an operator has no operand, and the
		// error path falls through to the zero result below.
		if (Primitive.ConvertToBoolean(Primitive.op_Or(_currTok == "", Primitive.GetArrayValue(_currTok, 1) == _p__commentsymbol)))
		{
			ReportError("الحد الثاني للعملية مفقود", _p_lineindex, _pos);
		}
		else
		{
			if (Primitive.ConvertToBoolean(_currTok == _p__true))
			{
				Primitive _retVal = "";
				_retVal = Primitive.SetArrayValue("True", _retVal, 1);
				Array.AddNextItem(_retVal, _pos + 1);
				return _retVal;
			}
			else if (Primitive.ConvertToBoolean(_currTok == _p__false))
			{
				Primitive _retVal = "";
				_retVal = Primitive.SetArrayValue("False", _retVal, 1);
				Array.AddNextItem(_retVal, _pos + 1);
				return _retVal;
			}
			else if (Primitive.ConvertToBoolean(_currTok == "("))
			{
				// The position of the opening parenthesis is kept so that a missing closing
				// parenthesis is reported where the group began.
				var lParenPos = _pos;
				_pos = _pos + 1;
				var _expr = ParseExpression(_pos);
				var _exprVal = Primitive.GetArrayValue(_expr, 1);
				_pos = Primitive.GetArrayValue(_expr, 2);
				// A closing parenthesis is consumed only when it is present; otherwise the error
				// is reported and the position is left unchanged.
				if (Primitive.ConvertToBoolean(Primitive.op_And(_pos <= _ub, Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3) == ")")))
				{
					_pos = _pos + 1;
				}
				else
				{
					ReportError("قوس الإغلاق مفقود", _p_lineindex, lParenPos);
				}
				Primitive _retVal = "";
				_retVal = Primitive.SetArrayValue(_exprVal, _retVal, 1);
				Array.AddNextItem(_retVal, _pos);
				return _retVal;
			}
			else if (Primitive.ConvertToBoolean(_currTok == _p__random))
			{
				Primitive _retVal = "";
				// Math.GetRandomNumber(100) gives a whole number from 1 to 100, and this consumes
				// a single token.
				_retVal = Primitive.SetArrayValue(Math.GetRandomNumber(100), _retVal, 1);
				Array.AddNextItem(_retVal, _pos + 1);
				return _retVal;
			}
			else if (Primitive.ConvertToBoolean(_currTok == _p__read))
			{
				// The token after the read word chooses text or number input, and both choices
				// return a position past the two tokens.
				_pos = _pos + 1;
				if (Primitive.ConvertToBoolean(_pos <= _ub))
				{
					var _val = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, _pos), 3);
					if (Primitive.ConvertToBoolean(Primitive.op_Or(_val == _p__text1, _val == _p__text2)))
					{
						var _text = TextWindow.Read();
						Primitive _retVal = "";
						_retVal = Primitive.SetArrayValue(_text, _retVal, 1);
						Array.AddNextItem(_retVal, _pos + 1);
						return _retVal;
					}
					else if (Primitive.ConvertToBoolean(Primitive.op_Or(_val == _p__number1, _val == _p__number2)))
					{
						var _number = TextWindow.ReadNumber();
						_pos = _pos + 1;
						Primitive _retVal = "";
						_retVal = Primitive.SetArrayValue(_number, _retVal, 1);
						Array.AddNextItem(_retVal, _pos);
						return _retVal;
					}
				}
				// A missing or unrecognised input type gives 0 and leaves the position at the
				// token after the read word, without consuming it.
				Primitive _zeroVal = "";
				_zeroVal = Primitive.SetArrayValue(0, _zeroVal, 1);
				Array.AddNextItem(_zeroVal, _pos);
				return _zeroVal;
			}
			else if (Primitive.ConvertToBoolean(Text.IsNumeric(_currTok)))
			{
				Primitive _retVal = "";
				_retVal = Primitive.SetArrayValue(_currTok, _retVal, 1);
				Array.AddNextItem(_retVal, _pos + 1);
				return _retVal;
			}
			else if (Primitive.ConvertToBoolean(Primitive.op_And(Text.StartsWith(_currTok, "\""), Text.EndsWith(_currTok, "\""))))
			{
				Primitive _retVal = "";
				// The surrounding quotes are removed: for the token "ab", which has length 4, the
				// text from index 2 with length 2 is ab.
				_retVal = Primitive.SetArrayValue(Text.GetSubText(_currTok, 2, Text.GetLength(_currTok) - 2), _retVal, 1);
				Array.AddNextItem(_retVal, _pos + 1);
				return _retVal;
			}
			else if (Primitive.ConvertToBoolean(ArrayEx.ContainsIndex(_p_vars, _currTok)))
			{
				Primitive _retVal = "";
				_retVal = Primitive.SetArrayValue(Primitive.GetArrayValue(_p_vars, _currTok), _retVal, 1);
				Array.AddNextItem(_retVal, _pos + 1);
				return _retVal;
			}
			else if (Primitive.ConvertToBoolean(ArrayEx.ContainsValue(_p_operators, _currTok)))
			{
				ReportError(" لا يمكن استخدام المعامل '" + _currTok + "' في هذا الموضغ", _p_lineindex, _pos);
			}
			else if (Primitive.ConvertToBoolean(ArrayEx.ContainsValue(_p_basicwords, _currTok)))
			{
				ReportError("الكلمة '" + _currTok + "' هي كلمة أساسية ولا يمكن استخدامها في هذا الموضع", _p_lineindex, _pos);
			}
			else
			{
				ReportError("الكلمة '" + _currTok + "' غير معروفة", _p_lineindex, _pos);
			}
		}
		// After any reported error the result is 0 and the bad token is skipped, so the enclosing
		// parse can keep going.
		Primitive _result = "";
		_result = Primitive.SetArrayValue(0, _result, 1);
		Array.AddNextItem(_result, _pos + 1);
		return _result;
	}
}
