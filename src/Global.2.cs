using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global {
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Array)]
	public static Primitive OrgTokes { get { return _p_orgtokes; } set { _p_orgtokes = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Array)]
	public static Primitive DestTokes { get { return _p_desttokes; } set { _p_desttokes = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Array)]
	public static Primitive Statements { get { return _p_statements; } set { _p_statements = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Double)]
	public static Primitive LineIndex { get { return _p_lineindex; } set { _p_lineindex = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Array)]
	public static Primitive Tokens { get { return _p_tokens; } set { _p_tokens = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Array)]
	public static Primitive Vars { get { return _p_vars; } set { _p_vars = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Any)]
	public static Primitive WhileStack { get { return _p_whilestack; } set { _p_whilestack = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Any)]
	public static Primitive ForStack { get { return _p_forstack; } set { _p_forstack = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.TextBox)]
	public static Primitive EditorTextBox { get { return _p_editortextbox; } set { _p_editortextbox = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Label)]
	public static Primitive LblFormat { get { return _p_lblformat; } set { _p_lblformat = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Label)]
	public static Primitive LblLine { get { return _p_lblline; } set { _p_lblline = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Boolean)]
	public static Primitive Terminated { get { return _p_terminated; } set { _p_terminated = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Double)]
	public static Primitive IndentLevel { get { return _p_indentlevel; } set { _p_indentlevel = value; } }
	[Microsoft.SmallVisualBasic.WinForms.ReturnValueTypeAttribute(VariableType.Boolean)]
	public static Primitive ConvertToEnSahla { get { return _p_converttoensahla; } set { _p_converttoensahla = value; } }
	/// <summary>
	/// Ticks every 20 ms and calls ManageCodeColoring. _p__initializing is cleared before the
	/// handler is attached.
	/// </summary>
	public static void StartColoringTimer() {
		_p__initializing = "False";
		Timer.Interval = 20d;
		Timer.Tick += new SmallVisualBasicCallback(ManageCodeColoring);
	}
	/// <summary>
	/// Each token is an array of line number, 1-based start index and text, stored in Tokens from
	/// index 1. Tokens is cleared first, so it holds only this line's tokens.
	/// </summary>
	public static void Tokenize(Primitive line, Primitive lineNum, Primitive commmentSymbol, Primitive ignoreComments) {
		Primitive line_cpy = line;
		Primitive lineNum_cpy = lineNum;
		Primitive commmentSymbol_cpy = commmentSymbol;
		Primitive ignoreComments_cpy = ignoreComments;
		_p_tokens = Array.EmptyArray;
		Primitive iToken = 1d;
		Primitive lastToken = "";
		Primitive lastIndex = 0d;
		Primitive LookingForEndOfStr = "False";
		Primitive l = TextEx.GetLength(line_cpy);
		l = Text.ToNumber(l);
		Primitive index = 1d;
		index = Text.ToNumber(1d);
		while (Primitive.ConvertToBoolean(index <= l)) {
			Primitive c = Primitive.GetArrayValue(line_cpy, index);
			// CR and LF are skipped without ending the pending token.
			if (Primitive.ConvertToBoolean(Primitive.op_Or(c == Chars.Cr, c == Chars.Lf))) {
			} else if (Primitive.ConvertToBoolean(c == ("\""))) {
				if (Primitive.ConvertToBoolean(LookingForEndOfStr == ("False"))) {
					if (Primitive.ConvertToBoolean(lastToken != (""))) {
						Primitive newToken = "";
						newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
						Array.AddNextItem(newToken, lastIndex);
						Array.AddNextItem(newToken, lastToken);
						_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
						iToken = iToken+1d;
					}
					LookingForEndOfStr = "True";
					lastIndex = index;
					lastToken = c;
				} else {
					// The closing quote is kept, so the token text includes both quotes.
					lastToken = Primitive.op_Concatenate(lastToken, c);
					Primitive newToken = "";
					newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
					Array.AddNextItem(newToken, lastIndex);
					Array.AddNextItem(newToken, lastToken);
					_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
					iToken = iToken+1d;
					lastToken = "";
					LookingForEndOfStr = "False";
				}
			} else if (Primitive.ConvertToBoolean(LookingForEndOfStr)) {
				lastToken = Primitive.op_Concatenate(lastToken, c);
			} else if (Primitive.ConvertToBoolean(c == commmentSymbol_cpy)) {
				if (Primitive.ConvertToBoolean(lastToken != (""))) {
					Primitive newToken = "";
					newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
					Array.AddNextItem(newToken, lastIndex);
					Array.AddNextItem(newToken, lastToken);
					_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
					iToken = iToken+1d;
				}
				if (Primitive.ConvertToBoolean(ignoreComments_cpy)) {
					// Flushing the pending word first means the text before the comment is still
					// tokenized when comments are dropped.
					return;
				}
				// With comments kept, back up over the spaces before the comment symbol so the
				// comment token starts just after the last non-space character. For "x = 1  'c",
				// index moves from 8 to 6 and the token is "  'c". When only spaces come before
				// the symbol, index stays on the symbol.
				Primitive last = Text.ToNumber(1d);
				Primitive j = Text.ToNumber(-1d);
				Primitive i = Text.ToNumber(index-1d);
				while (Primitive.ConvertToBoolean(j < 0d) ? Primitive.ConvertToBoolean(i >= last) : Primitive.ConvertToBoolean(i <= last)) {
					if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(line_cpy, i) != (" "))) {
						index = i+1d;
						break;
					}
					i = i+j;
				}
				Primitive newToken = "";
				newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
				Array.AddNextItem(newToken, index);
				Array.AddNextItem(newToken, TextEx.SubTextToEnd(line_cpy, index));
				_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
				return;
			} else if (Primitive.ConvertToBoolean(c == (" "))) {
				// lastIndex is left as is here because the next token sets it when it starts.
				if (Primitive.ConvertToBoolean(lastToken != (""))) {
					Primitive newToken = "";
					newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
					Array.AddNextItem(newToken, lastIndex);
					Array.AddNextItem(newToken, lastToken);
					_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
					iToken = iToken+1d;
					lastToken = "";
				}
			} else {
				// Each operator character becomes its own token at its own position, so "<=" gives
				// two tokens.
				if (Primitive.ConvertToBoolean(ArrayEx.ContainsValue(_p_opertors, c))) {
					if (Primitive.ConvertToBoolean(lastToken != (""))) {
						Primitive newToken = "";
						newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
						Array.AddNextItem(newToken, lastIndex);
						Array.AddNextItem(newToken, lastToken);
						_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
						iToken = iToken+1d;
						lastToken = "";
					}
					Primitive operatorToken = "";
					operatorToken = Primitive.SetArrayValue(lineNum_cpy, operatorToken, 1d);
					Array.AddNextItem(operatorToken, index);
					Array.AddNextItem(operatorToken, c);
					_p_tokens = Primitive.SetArrayValue(operatorToken, _p_tokens, iToken);
					iToken = iToken+1d;
				} else if (Primitive.ConvertToBoolean(lastToken == (""))) {
					lastIndex = index;
					lastToken = c;
				} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_Or(c == ("."), Chars.IsDigit(c)) == ("False"), TextEx.GetIsNumeric(lastToken)))) {
					Primitive newToken = "";
					newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
					Array.AddNextItem(newToken, lastIndex);
					Array.AddNextItem(newToken, lastToken);
					_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
					iToken = iToken+1d;
					lastIndex = index;
					lastToken = c;
				} else {
					lastToken = Primitive.op_Concatenate(lastToken, c);
				}
			}
			index = index+1d;
		}
		// An unterminated string still ends in a closing quote, so string tokens always start and
		// end with a quote.
		if (Primitive.ConvertToBoolean(LookingForEndOfStr)) {
			Primitive newToken = "";
			newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
			Array.AddNextItem(newToken, lastIndex);
			Array.AddNextItem(newToken, Primitive.op_Concatenate(lastToken, "\""));
			_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
		} else if (Primitive.ConvertToBoolean(lastToken != (""))) {
			Primitive newToken = "";
			newToken = Primitive.SetArrayValue(lineNum_cpy, newToken, 1d);
			Array.AddNextItem(newToken, lastIndex);
			Array.AddNextItem(newToken, lastToken);
			_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
		}
	}
	public static void Run() {
		_p_terminated = "False";
		TextWindow.Clear();
		// Variables and loop stacks are reset so each run starts fresh.
		_p_vars = Array.EmptyArray;
		Stack.Clear(_p_whilestack);
		Stack.Clear(_p_forstack);
		// CRLF is turned into LF first so split lines carry no stray CR.
		Primitive StatementText = Text.Replace(TextBox.GetText(_p_editortextbox), Chars.CrLf, Chars.Lf);
		_p_statements = TextEx.Split(StatementText, Chars.Lf, "False", "False");
		_p_lineindex = 1d;
		Primitive c = ArrayEx.GetCount(_p_statements);
		while (Primitive.ConvertToBoolean(_p_lineindex <= c)) {
			// Comments are dropped here, so ExecuteLine never sees them.
			Tokenize(Primitive.GetArrayValue(_p_statements, _p_lineindex), _p_lineindex, _p__commentsymbol, "True");
			ExecuteLine();
			// The step is skipped once the line index is past the current count, so an index
			// already set beyond the end is not pushed further.
			if (Primitive.ConvertToBoolean(_p_lineindex <= ArrayEx.GetCount(_p_statements))) {
				_p_lineindex = _p_lineindex+1d;
			}
			// Closing the console window ends the run without the end message.
			if (Primitive.ConvertToBoolean(TextWindow.IsClosed)) {
				Control.Focus(_p_editortextbox);
				return;
			}
		}
		Terminate(_p__proend, "False");
		Control.Focus(_p_editortextbox);
	}
	public static void EndProgram() {
		Terminate(_p__proend, "False");
	}
	public static void Terminate(Primitive msg, Primitive isError) {
		Primitive msg_cpy = msg;
		Primitive isError_cpy = isError;
		if (Primitive.ConvertToBoolean(isError_cpy)) {
			TextWindow.AppendFormatted(Primitive.op_Concatenate(Chars.Lf, msg_cpy), "", 20d, "True", "False", "False", Colors.Red, Colors.Yellow);
		} else {
			TextWindow.Write(Primitive.op_Concatenate(Chars.Lf, msg_cpy));
		}
		// The console stays open until the user responds, then it closes.
		TextWindow.PauseWithoutMessage();
		TextWindow.Close();
	}
}
