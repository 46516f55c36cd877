/*
 * Runs one already tokenized script line. ExecuteLine takes the keyword from the first token in
 * _p_tokens. It handles wait, write, sound and assignment itself and hands loop and if keywords to
 * their processors. Each token is an array whose element 3 holds its text. EvaluateExpression
 * returns the computed value in element 1 and the token index where it stopped in element 2.
 * Errors go to ReportError with the current _p_lineindex and a token position. ProcessExitLoop
 * reads the shared _p_whilestack and _p_forstack to leave the innermost open loop.
 */
using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global
{
		/// <summary>
		/// Dispatches on the trimmed first token. Each branch either acts, reports one error and
		/// returns, or delegates to a block processor.
		/// </summary>
		public static void ExecuteLine()
		{
			Primitive numtokens = ArrayEx.GetCount(_p_tokens);
			Primitive statement;
			// An empty line, or a text window the user has already closed, ends the call silently
			// with no error.
			if (Primitive.ConvertToBoolean(Primitive.op_Or(numtokens == (Primitive)0.0, TextWindow.IsClosed)))
			{
				return;
			}
			// Only the first token's text is trimmed before it is compared with the keyword
			// values.
			statement = Text.Trim(Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)1.0), (Primitive)3.0));
			// A line counts as a comment when the first character of its first token matches the
			// comment symbol, so the symbol need not stand as a separate token.
			if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(statement, (Primitive)1.0) == _p__commentsymbol))
			{
				return;
			}
			Primitive values;
			Primitive errorindex;
			if (Primitive.ConvertToBoolean(statement == _p__wait))
			{
				// A bare wait pauses one second, since Program.Delay takes milliseconds.
				if (Primitive.ConvertToBoolean(numtokens == (Primitive)1.0))
				{
					Program.Delay((Primitive)1000.0);
				}
				else
				{
					values = EvaluateExpression((Primitive)2.0);
					errorindex = Primitive.GetArrayValue(values, (Primitive)2.0);
					// An index from EvaluateExpression below the token count means tokens were
					// left unparsed. The token at that index is quoted in the error.
					if (Primitive.ConvertToBoolean(errorindex < numtokens))
					{
						ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, errorindex), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, errorindex);
						return;
					}
					Primitive time = Primitive.GetArrayValue(values, (Primitive)1.0);
					// A non-numeric result is rejected, and the error points at token 2, where the
					// expression begins.
					if (Primitive.ConvertToBoolean(Text.IsNumeric(time)))
					{
						Program.Delay(time);
					}
					else
					{
						ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", time), (Primitive)"' لا تصلح كمدة زمنية"), _p_lineindex, (Primitive)2.0);
					}
				}
			}
			else
			{
				Primitive value;
				if (Primitive.ConvertToBoolean(statement == _p__write))
				{
					// Token 2 is read before the count check. It decides between writing a whole
					// line and writing inline.
					value = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)2.0), (Primitive)3.0);
					if (Primitive.ConvertToBoolean(numtokens == (Primitive)1.0))
					{
						ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"يجب أن تكتب الرسالة بعد الأمر '", _p__write), (Primitive)"'"), _p_lineindex, (Primitive)1.0);
					}
					else if (Primitive.ConvertToBoolean(Primitive.op_Or(value == _p__line1, value == _p__line2)))
					{
						Primitive message;
						// Write followed only by the line word prints an empty line.
						if (Primitive.ConvertToBoolean(numtokens == (Primitive)2.0))
						{
							message = "";
						}
						else
						{
							values = EvaluateExpression((Primitive)3.0);
							message = Primitive.GetArrayValue(values, (Primitive)1.0);
							errorindex = Primitive.GetArrayValue(values, (Primitive)2.0);
							if (Primitive.ConvertToBoolean(errorindex < numtokens))
							{
								ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, errorindex), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, errorindex);
								return;
							}
						}
						// The window is checked again after evaluating, so nothing is written to a
						// closed window.
						if (Primitive.ConvertToBoolean(TextWindow.IsClosed))
						{
							return;
						}
						// FixBool swaps the True and False text for the words held in _p__true and
						// _p__false before output.
						TextWindow.WriteLine(FixBool(message));
					}
					else
					{
						// Without the line word, the expression starts at token 2 and is written
						// with no newline.
						values = EvaluateExpression((Primitive)2.0);
						errorindex = Primitive.GetArrayValue(values, (Primitive)2.0);
						if (Primitive.ConvertToBoolean(errorindex < numtokens))
						{
							ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, errorindex), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, errorindex);
							return;
						}
						if (Primitive.ConvertToBoolean(TextWindow.IsClosed))
						{
							return;
						}
						TextWindow.Write(FixBool(Primitive.GetArrayValue(values, (Primitive)1.0)));
					}
				}
				else if (Primitive.ConvertToBoolean(statement == _p__for))
				{
					// Block keywords go to their processors. Only exit-loop is passed the line
					// index.
					ProcessForLoopHeader();
				}
				else if (Primitive.ConvertToBoolean(statement == _p__next))
				{
					ProcessForLoopNext();
				}
				else if (Primitive.ConvertToBoolean(statement == _p__while))
				{
					ProcessWhileLoopHeader();
				}
				else if (Primitive.ConvertToBoolean(statement == _p__wend))
				{
					ProcessWhileLoopEnd();
				}
				else if (Primitive.ConvertToBoolean(statement == _p__if))
				{
					ProcessIfBlock();
				}
				else if (Primitive.ConvertToBoolean(statement == _p__exitloop))
				{
					ProcessExitLoop(_p_lineindex);
				}
				else
				{
					// Met as a statement here, these if-block keywords have no open if, so they
					// are reported and the line stops.
					if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(statement == _p__elseif, statement == _p__else), statement == _p__endif)))
					{
						ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"جملة الشرط 'لو' غير موجودة. '", statement), (Primitive)"' غير متوقعة هنا"), _p_lineindex, (Primitive)3.0);
						return;
					}
					if (Primitive.ConvertToBoolean(statement == _p__sound))
					{
						value = Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)2.0), (Primitive)3.0);
						// A bare sound command is an error. The five named sounds accept no
						// further token, and any other value is treated as an expression.
						if (Primitive.ConvertToBoolean(numtokens == (Primitive)1.0))
						{
							ReportError("يجب أن تكتب اسم الصوت أو مسار ملف صوت", _p_lineindex, (Primitive)1.0);
						}
						else if (Primitive.ConvertToBoolean(value == _p__beep))
						{
							// A third token after a named sound is quoted as unexpected, at
							// position 3.
							if (Primitive.ConvertToBoolean(numtokens > (Primitive)2.0))
							{
								ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)3.0), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, (Primitive)3.0);
								return;
							}
							Sound.PlayBeep();
						}
						else if (Primitive.ConvertToBoolean(value == _p__bell))
						{
							if (Primitive.ConvertToBoolean(numtokens > (Primitive)2.0))
							{
								ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)3.0), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, (Primitive)3.0);
								return;
							}
							Sound.PlayBellRing();
						}
						else if (Primitive.ConvertToBoolean(value == _p__ding))
						{
							if (Primitive.ConvertToBoolean(numtokens > (Primitive)2.0))
							{
								ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)3.0), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, (Primitive)3.0);
								return;
							}
							Sound.PlayDing();
						}
						else if (Primitive.ConvertToBoolean(value == _p__click))
						{
							if (Primitive.ConvertToBoolean(numtokens > (Primitive)2.0))
							{
								ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)3.0), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, (Primitive)3.0);
								return;
							}
							Sound.PlayClick();
						}
						else if (Primitive.ConvertToBoolean(value == _p__chime))
						{
							if (Primitive.ConvertToBoolean(numtokens > (Primitive)2.0))
							{
								ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)3.0), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, (Primitive)3.0);
								return;
							}
							Sound.PlayChime();
						}
						else
						{
							// Any other sound value is evaluated from token 2 and its result is
							// passed to Sound.Play, for example an expression giving a file path.
							values = EvaluateExpression((Primitive)2.0);
							errorindex = Primitive.GetArrayValue(values, (Primitive)2.0);
							if (Primitive.ConvertToBoolean(errorindex < numtokens))
							{
								ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, errorindex), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, errorindex);
								return;
							}
							Sound.Play(Primitive.GetArrayValue(values, (Primitive)1.0));
						}
					}
					else if (Primitive.ConvertToBoolean(Primitive.op_And(numtokens >= (Primitive)3.0, Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, (Primitive)2.0), (Primitive)3.0) == (Primitive)"=")))
					{
						// An assignment needs a name, then "=", then at least one token, so "x ="
						// alone falls through to the unknown-command error. IsValidVarName reports
						// its own error, so this branch just returns.
						if (Primitive.ConvertToBoolean(IsValidVarName(statement, _p_lineindex, (Primitive)1.0) == (Primitive)"False"))
						{
							return;
						}
						values = EvaluateExpression((Primitive)3.0);
						errorindex = Primitive.GetArrayValue(values, (Primitive)2.0);
						if (Primitive.ConvertToBoolean(errorindex < numtokens))
						{
							ReportError(Primitive.op_Concatenate(Primitive.op_Concatenate((Primitive)"'", Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, errorindex), (Primitive)3.0)), (Primitive)"' غير متوقعة هنا"), _p_lineindex, errorindex);
							return;
						}
						// The value is stored in _p_vars keyed by the variable name, replacing any
						// earlier value under that name.
						_p_vars = Primitive.SetArrayValue(Primitive.GetArrayValue(values, (Primitive)1.0), _p_vars, statement);
					}
					else
					{
						// Anything that matched no keyword and is not an assignment is reported as
						// an unknown command, at token 1.
						ReportError(Primitive.op_Concatenate(_p_unknowncommandmsg, statement), _p_lineindex, (Primitive)1.0);
					}
				}
			}
		}

		/// <summary>
		/// Turns the English True and False text in a value into the words held in _p__true and
		/// _p__false. For example, a value of True is written out as the text of _p__true.
		/// </summary>
		[global::Microsoft.SmallVisualBasic.WinForms.ReturnValueType(VariableType.String)]
		public static Primitive FixBool(Primitive strValue)
		{
			strValue = TextEx.Replace(strValue, (Primitive)"True", _p__true);
			return TextEx.Replace(strValue, (Primitive)"False", _p__false);
		}

		/// <summary>
		/// Leaves whichever open loop started most recently, while or for. It does this by moving
		/// _p_lineindex to that loop's recorded end line.
		/// </summary>
		public static void ProcessExitLoop(Primitive line)
		{
			// While-stack entries keep the loop's start line in element 1 and its end line in
			// element 2. An empty stack counts as start "0".
			Primitive whileinfo = default(Primitive);
			Primitive topofwhile;
			if (Primitive.ConvertToBoolean(Stack.GetCount(_p_whilestack) > (Primitive)0.0))
			{
				whileinfo = Stack.PeekValue(_p_whilestack);
				topofwhile = Primitive.GetArrayValue(whileinfo, (Primitive)1.0);
			}
			else
			{
				topofwhile = "0";
			}
			Primitive forinfo = default(Primitive);
			Primitive topoffor;
			if (Primitive.ConvertToBoolean(Stack.GetCount(_p_forstack) > (Primitive)0.0))
			{
				// For-stack entries keep the start line in element 4 and the end line in element
				// 5.
				forinfo = Stack.PeekValue(_p_forstack);
				topoffor = Primitive.GetArrayValue(forinfo, (Primitive)4.0);
			}
			else
			{
				topoffor = "0";
			}
			if (Primitive.ConvertToBoolean(topofwhile > topoffor))
			{
				// The entry is popped as well, so the exited loop is no longer open.
				_p_lineindex = Primitive.GetArrayValue(whileinfo, (Primitive)2.0);
				Stack.PopValue(_p_whilestack);
			}
			else if (Primitive.ConvertToBoolean(topoffor > (Primitive)0.0))
			{
				_p_lineindex = Primitive.GetArrayValue(forinfo, (Primitive)5.0);
				Stack.PopValue(_p_forstack);
			}
			else
			{
				// Both stacks are empty, so there is no loop to leave. The error is reported at
				// the passed line, token 1.
				ReportError("لا توجد حلقة مفتوحة للخروج منها.", line, (Primitive)1.0);
			}
		}
}
