/*
 * Runs a small line-based language typed in an editor, and colours the editor's keywords. Run
 * splits the editor text into lines. For each line, Tokenize fills the shared Tokens array with
 * [line, column, text] entries, and ExecuteLine acts on the first token, using the recursive
 * Evaluate for expressions. Block statements move the shared LineIndex: they find partner lines
 * with FindBlockLine and keep open While and For loops on two named stacks. The first error goes
 * through ReportError, which sets Terminated so later steps skip their effects, and Terminate
 * closes the text window, which ends Run; separately, a 20 ms timer runs ManageCodeColoring once
 * TxtEditor_OnTextChanged has asked for it.
 */
using Microsoft.SmallVisualBasic;
using Microsoft.SmallVisualBasic.Library;
using Microsoft.SmallVisualBasic.WinForms;

public sealed partial class Global {
	[ReturnValueType(VariableType.Array)]
	public static Primitive OrgTokes { get { return _p_orgtokes; } set { _p_orgtokes = value; } }
	[ReturnValueType(VariableType.Array)]
	public static Primitive DestTokes { get { return _p_desttokes; } set { _p_desttokes = value; } }
	[ReturnValueType(VariableType.Array)]
	public static Primitive Statements { get { return _p_statements; } set { _p_statements = value; } }
	/// <summary>
	/// The 1-based number of the statement line being run; block statements move it, and Run then
	/// steps it on to the next line.
	/// </summary>
	[ReturnValueType(VariableType.Double)]
	public static Primitive LineIndex { get { return _p_lineindex; } set { _p_lineindex = value; } }
	[ReturnValueType(VariableType.Array)]
	public static Primitive Tokens { get { return _p_tokens; } set { _p_tokens = value; } }
	[ReturnValueType(VariableType.Array)]
	public static Primitive Vars { get { return _p_vars; } set { _p_vars = value; } }
	/// <summary>
	/// Holds the name of a stack, since the Stack library keys stacks by name; each entry is the
	/// line of a While whose body is running.
	/// </summary>
	[ReturnValueType(VariableType.Any)]
	public static Primitive WhileStack { get { return _p_whilestack; } set { _p_whilestack = value; } }
	/// <summary>
	/// Names the stack of open For loops; each entry is an array of the For line, counter name, end
	/// value and step.
	/// </summary>
	[ReturnValueType(VariableType.Any)]
	public static Primitive ForStack { get { return _p_forstack; } set { _p_forstack = value; } }
	[ReturnValueType(VariableType.TextBox)]
	public static Primitive EditorTextBox { get { return _p_editortextbox; } set { _p_editortextbox = value; } }
	[ReturnValueType(VariableType.Label)]
	public static Primitive LblFormat { get { return _p_lblformat; } set { _p_lblformat = value; } }
	[ReturnValueType(VariableType.Label)]
	public static Primitive LblLine { get { return _p_lblline; } set { _p_lblline = value; } }
	/// <summary>
	/// Set by ReportError on the first error of a run; later steps check it and skip their effects
	/// while the run winds down.
	/// </summary>
	[ReturnValueType(VariableType.Boolean)]
	public static Primitive Terminated { get { return _p_terminated; } set { _p_terminated = value; } }
	[ReturnValueType(VariableType.Double)]
	public static Primitive IndentLevel { get { return _p_indentlevel; } set { _p_indentlevel = value; } }
	[ReturnValueType(VariableType.Boolean)]
	public static Primitive ConvertToEnSahla { get { return _p_converttoensahla; } set { _p_converttoensahla = value; } }
	/// <summary>
	/// Sets the language's words and error texts, then the word and operator lists that Tokenize,
	/// the colouring and EvaluateValue read.
	/// </summary>
	static Global() {
		// Each message text follows the subject in ReportError's output, as in: x is not
		// recognized.
		_p__proend = "The program has ended. Press Enter to close.";
		_p__errorattoken = "Error at token";
		_p__erroratline = "of line";
		_p__unknowncommand = "is not a known command.";
		_p__unknowntoken = "is not recognized.";
		_p__unexpected = "is not expected here.";
		_p__invalidduration = "is not a valid duration in milliseconds.";
		_p__nomsg = "has nothing to write.";
		_p__nosound = "needs Beep, Bell, Ding, Click or Chime after it.";
		_p__noloop = "is not inside a loop.";
		_p__fornotcomplete = "is not complete.";
		_p__isexpected = "is expected here.";
		_p__nostepvalue = "has no value after it.";
		_p__notfound = "was not found for this block.";
		_p__startswithdigit = "can't be a name: a name can't start with a digit.";
		_p__singlehyphen = "alone can't be a name.";
		_p__invalidsymbol = "can't be used in a name.";
		_p__nofor = "has no open For.";
		_p__nowhile = "has no open While.";
		_p__wrongcountername = "is not the counter of this loop, which is";
		_p__norightoperand = "has no value after it.";
		_p__true = "True";
		_p__false = "False";
		_p__if = "If";
		_p__elseif = "ElseIf";
		_p__else = "Else";
		_p__endif = "EndIf";
		_p__and = "And";
		_p__or = "Or";
		_p__while = "While";
		_p__wend = "Wend";
		_p__for = "For";
		_p__to = "To";
		_p__step = "Step";
		_p__next = "Next";
		_p__exitloop = "ExitLoop";
		_p__write = "Write";
		_p__line = "Line";
		_p__read = "Read";
		_p__text = "Text";
		_p__number = "Number";
		_p__random = "Random";
		_p__wait = "Wait";
		_p__sound = "Sound";
		_p__beep = "Beep";
		_p__bell = "Bell";
		_p__ding = "Ding";
		_p__click = "Click";
		_p__chime = "Chime";
		_p__integraldivision = "\\";
		_p__commentsymbol = "'";
		_p_basicwords = Array.EmptyArray;
		// BasicWords gets every keyword, so the colouring can mark them and EvaluateValue can
		// report one that is used as a value.
		foreach (Primitive word in new Primitive[] { _p__true, _p__false, _p__if, _p__elseif, _p__else, _p__endif, _p__and, _p__or, _p__while, _p__wend, _p__for, _p__to, _p__step, _p__next, _p__exitloop, _p__write, _p__line, _p__read, _p__text, _p__number, _p__random, _p__wait, _p__sound, _p__beep, _p__bell, _p__ding, _p__click, _p__chime }) {
			Array.AddNextItem(_p_basicwords, word);
		}
		// Every operator is a single character, because Tokenize tests one character at a time;
		// <=, >= and <> are joined again in Evaluate.
		_p_opertors = TextEx.Split("= < > ( ) + - * / \\ % ^", " ", "False", "True");
		_p_whilestack = "WhileStack";
		_p_forstack = "ForStack";
		_p_vars = Array.EmptyArray;
		_p_tokens = Array.EmptyArray;
		_p_statements = Array.EmptyArray;
		_p_lineindex = 1d;
		_p_terminated = "False";
		// While Initializing is True, no colouring is requested; StillColoring keeps a tick from
		// starting a second pass.
		_p__coloringrequested = "False";
		_p__stillcoloring = "False";
		_p__initializing = "True";
		_p__keywordscolor = Colors.Blue;
	}
	/// <summary>
	/// Ends initializing, so that later text changes request colouring, and has the timer call
	/// ManageCodeColoring every 20 ms.
	/// </summary>
	public static void StartColoringTimer() {
		_p__initializing = "False";
		Timer.Interval = 20d;
		Timer.Tick += new SmallVisualBasicCallback(ManageCodeColoring);
	}
	/// <summary>
	/// The editor's TextChanged: asks ManageCodeColoring for a new colouring once the editor is set up.
	/// </summary>
	public static void TxtEditor_OnTextChanged() {
		if (Primitive.ConvertToBoolean(_p__initializing) == false) {
			_p__coloringrequested = "True";
		}
	}
	/// <summary>
	/// Rewrites LblFormat from the editor's text when it has changed since the last colouring, each
	/// word of BasicWords in _KeywordsColor.
	/// </summary>
	public static void ManageCodeColoring() {
		// Leaves when a pass is already running or no change is pending.
		if (Primitive.ConvertToBoolean(Primitive.op_Or(_p__stillcoloring, _p__coloringrequested == "False"))) {
			return;
		}
		_p__stillcoloring = "True";
		_p__coloringrequested = "False";
		// The label gets the text with Lf line ends only, so each line ends in one character and
		// the offsets below match the label's characters.
		Primitive text = Text.Replace(TextBox.GetText(_p_editortextbox), Chars.CrLf, Chars.Lf);
		Label.SetText(_p_lblformat, text);
		Primitive lines = TextEx.Split(text, Chars.Lf, "False", "False");
		// The label's index of the character before the current line.
		Primitive offset = 0d;
		Primitive lineNum = 1d;
		while (Primitive.ConvertToBoolean(lineNum <= ArrayEx.GetCount(lines))) {
			Primitive line = Primitive.GetArrayValue(lines, lineNum);
			// Comments and strings stay whole tokens, so the words inside them are not coloured.
			Tokenize(line, lineNum, _p__commentsymbol, "False");
			Primitive i = 1d;
			while (Primitive.ConvertToBoolean(i <= ArrayEx.GetCount(_p_tokens))) {
				Primitive word = TokenText(i);
				if (Primitive.ConvertToBoolean(ArrayEx.ContainsValue(_p_basicwords, word))) {
					Label.SetTextColor(_p_lblformat, offset+Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, i), 2d), TextEx.GetLength(word), _p__keywordscolor);
				}
				i = i+1d;
			}
			// One more for the Lf that the split removed.
			offset = offset+TextEx.GetLength(line)+1d;
			lineNum = lineNum+1d;
		}
		_p__stillcoloring = "False";
	}
	/// <summary>
	/// Fills Tokens with the line's tokens, each an array of line number, 1-based column and text.
	/// Spaces separate tokens, each operator character is a token, and a quoted string is one token
	/// with its quotes. From commmentSymbol on, the rest is dropped when ignoreComments is True, or
	/// kept as the last token otherwise.
	/// </summary>
	public static void Tokenize(Primitive line, Primitive lineNum, Primitive commmentSymbol, Primitive ignoreComments) {
		_p_tokens = Array.EmptyArray;
		Primitive iToken = 1d;
		// lastToken collects the token being built, and lastIndex holds its starting column.
		Primitive lastToken = "";
		Primitive lastIndex = 0d;
		Primitive LookingForEndOfStr = "False";
		Primitive l = TextEx.GetLength(line);
		Primitive index = 1d;
		while (Primitive.ConvertToBoolean(index <= l)) {
			Primitive c = Primitive.GetArrayValue(line, index);
			// CR and LF are skipped without ending the token being built.
			if (Primitive.ConvertToBoolean(Primitive.op_Or(c == Chars.Cr, c == Chars.Lf))) {
			} else if (Primitive.ConvertToBoolean(c == ("\""))) {
				// An opening quote ends any pending token and starts a string token at the quote's
				// column.
				if (Primitive.ConvertToBoolean(LookingForEndOfStr == ("False"))) {
					if (Primitive.ConvertToBoolean(lastToken != (""))) {
						Primitive newToken = "";
						newToken = Primitive.SetArrayValue(lineNum, newToken, 1d);
						Array.AddNextItem(newToken, lastIndex);
						Array.AddNextItem(newToken, lastToken);
						_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
						iToken = iToken+1d;
					}
					LookingForEndOfStr = "True";
					lastIndex = index;
					lastToken = c;
				} else {
					// The closing quote is kept, so string tokens start and end with a quote.
					lastToken = Primitive.op_Concatenate(lastToken, c);
					Primitive newToken = "";
					newToken = Primitive.SetArrayValue(lineNum, newToken, 1d);
					Array.AddNextItem(newToken, lastIndex);
					Array.AddNextItem(newToken, lastToken);
					_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
					iToken = iToken+1d;
					lastToken = "";
					LookingForEndOfStr = "False";
				}
			} else if (Primitive.ConvertToBoolean(LookingForEndOfStr)) {
				// Inside a string every character is kept, spaces and operators too.
				lastToken = Primitive.op_Concatenate(lastToken, c);
			} else if (Primitive.ConvertToBoolean(c == commmentSymbol)) {
				if (Primitive.ConvertToBoolean(lastToken != (""))) {
					Primitive newToken = "";
					newToken = Primitive.SetArrayValue(lineNum, newToken, 1d);
					Array.AddNextItem(newToken, lastIndex);
					Array.AddNextItem(newToken, lastToken);
					_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
					iToken = iToken+1d;
				}
				if (Primitive.ConvertToBoolean(ignoreComments)) {
					return;
				}
				// The comment token is moved back to just after the last non-space character
				// before the symbol, taking the spaces with it; e.g. in x = 1 with three spaces
				// and the symbol at column 9, it starts at column 6. With only spaces before it,
				// it starts at the symbol.
				Primitive i = index-1d;
				while (Primitive.ConvertToBoolean(i >= 1d)) {
					if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(line, i) != (" "))) {
						index = i+1d;
						break;
					}
					i = i-1d;
				}
				Primitive commentToken = "";
				commentToken = Primitive.SetArrayValue(lineNum, commentToken, 1d);
				Array.AddNextItem(commentToken, index);
				Array.AddNextItem(commentToken, TextEx.SubTextToEnd(line, index));
				_p_tokens = Primitive.SetArrayValue(commentToken, _p_tokens, iToken);
				return;
			} else if (Primitive.ConvertToBoolean(c == (" "))) {
				// A space ends the pending token; a run of spaces gives no empty tokens.
				if (Primitive.ConvertToBoolean(lastToken != (""))) {
					Primitive newToken = "";
					newToken = Primitive.SetArrayValue(lineNum, newToken, 1d);
					Array.AddNextItem(newToken, lastIndex);
					Array.AddNextItem(newToken, lastToken);
					_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
					iToken = iToken+1d;
					lastToken = "";
				}
			} else {
				// An operator ends the pending token and becomes a token of its own at its column,
				// so x+1 gives x, + and 1.
				if (Primitive.ConvertToBoolean(ArrayEx.ContainsValue(_p_opertors, c))) {
					if (Primitive.ConvertToBoolean(lastToken != (""))) {
						Primitive newToken = "";
						newToken = Primitive.SetArrayValue(lineNum, newToken, 1d);
						Array.AddNextItem(newToken, lastIndex);
						Array.AddNextItem(newToken, lastToken);
						_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
						iToken = iToken+1d;
						lastToken = "";
					}
					Primitive operatorToken = "";
					operatorToken = Primitive.SetArrayValue(lineNum, operatorToken, 1d);
					Array.AddNextItem(operatorToken, index);
					Array.AddNextItem(operatorToken, c);
					_p_tokens = Primitive.SetArrayValue(operatorToken, _p_tokens, iToken);
					iToken = iToken+1d;
				} else if (Primitive.ConvertToBoolean(lastToken == (""))) {
					lastIndex = index;
					lastToken = c;
				} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_Or(c == ("."), Chars.IsDigit(c)) == ("False"), TextEx.GetIsNumeric(lastToken)))) {
					Primitive newToken = "";
					newToken = Primitive.SetArrayValue(lineNum, newToken, 1d);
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
		// An unclosed string is closed with a quote, so every string token has quotes at both ends
		// for EvaluateValue.
		if (Primitive.ConvertToBoolean(LookingForEndOfStr)) {
			Primitive newToken = "";
			newToken = Primitive.SetArrayValue(lineNum, newToken, 1d);
			Array.AddNextItem(newToken, lastIndex);
			Array.AddNextItem(newToken, Primitive.op_Concatenate(lastToken, "\""));
			_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
		} else if (Primitive.ConvertToBoolean(lastToken != (""))) {
			Primitive newToken = "";
			newToken = Primitive.SetArrayValue(lineNum, newToken, 1d);
			Array.AddNextItem(newToken, lastIndex);
			Array.AddNextItem(newToken, lastToken);
			_p_tokens = Primitive.SetArrayValue(newToken, _p_tokens, iToken);
		}
	}
	/// <summary>
	/// Runs the editor's text as a program, one line at a time, after clearing the text window, the
	/// variables and both loop stacks.
	/// </summary>
	public static void Run() {
		_p_terminated = "False";
		TextWindow.Clear();
		_p_vars = Array.EmptyArray;
		Stack.Clear(_p_whilestack);
		Stack.Clear(_p_forstack);
		Primitive StatementText = Text.Replace(TextBox.GetText(_p_editortextbox), Chars.CrLf, Chars.Lf);
		// Statements keeps all lines, so FindBlockLine can scan ahead by line number.
		_p_statements = TextEx.Split(StatementText, Chars.Lf, "False", "False");
		_p_lineindex = 1d;
		Primitive c = ArrayEx.GetCount(_p_statements);
		while (Primitive.ConvertToBoolean(_p_lineindex <= c)) {
			// Comments are dropped here, so they never reach ExecuteLine.
			Tokenize(Primitive.GetArrayValue(_p_statements, _p_lineindex), _p_lineindex, _p__commentsymbol, "True");
			ExecuteLine();
			// E.g. a While whose condition is false leaves LineIndex on its Wend, so this step
			// makes the run go on after the Wend.
			if (Primitive.ConvertToBoolean(_p_lineindex <= ArrayEx.GetCount(_p_statements))) {
				_p_lineindex = _p_lineindex+1d;
			}
			// ReportError and Terminate close the text window, so this also ends the run after an
			// error, as does the user closing the window.
			if (Primitive.ConvertToBoolean(TextWindow.IsClosed)) {
				Control.Focus(_p_editortextbox);
				return;
			}
		}
		// Reached when the last line has run.
		Terminate(_p__proend, "False");
		Control.Focus(_p_editortextbox);
	}
	/// <summary>
	/// Runs the line in Tokens. Statements that span lines move LineIndex to the line before the one
	/// that runs next, since Run steps it on.
	/// </summary>
	public static void ExecuteLine() {
		Primitive count = ArrayEx.GetCount(_p_tokens);
		Primitive command = TokenText(1d);
		// Expressions begin after the command word; branches that read from another token reset
		// TokenIndex.
		_p_tokenindex = 2d;
		// An empty or comment-only line does nothing.
		if (Primitive.ConvertToBoolean(count == 0d)) {
		} else if (Primitive.ConvertToBoolean(command == _p__write)) {
			// Write alone is an error. Write with an expression writes it without a line end,
			// Write Line alone writes an empty line, and Write Line with an expression writes the
			// value on its own line.
			if (Primitive.ConvertToBoolean(count == 1d)) {
				ReportError(1d, command, _p__nomsg);
			} else if (Primitive.ConvertToBoolean(TokenText(2d) != _p__line)) {
				Primitive value = EvaluateToEnd();
				// Terminated guards each effect because ReportError returns here and the line's
				// code goes on.
				if (Primitive.ConvertToBoolean(_p_terminated) == false) {
					TextWindow.Write(value);
				}
			} else if (Primitive.ConvertToBoolean(count == 2d)) {
				TextWindow.WriteLine("");
			} else {
				_p_tokenindex = 3d;
				Primitive value = EvaluateToEnd();
				if (Primitive.ConvertToBoolean(_p_terminated) == false) {
					TextWindow.WriteLine(value);
				}
			}
		} else if (Primitive.ConvertToBoolean(command == _p__if)) {
			Primitive condition = EvaluateToEnd();
			// The EndIf check comes after the condition because FindBlockLine tokenizes other
			// lines into Tokens.
			if (Primitive.ConvertToBoolean(FindBlockLine(_p__if, _p__endif, "False") == 0d)) {
				ReportError(1d, _p__endif, _p__notfound);
			}
			// A false condition passes on to the next ElseIf, Else or EndIf of this block.
			while (Primitive.ConvertToBoolean(Primitive.op_Or(_p_terminated, condition)) == false) {
				_p_lineindex = FindBlockLine(_p__if, _p__endif, "True");
				condition = "True";
				if (Primitive.ConvertToBoolean(TokenText(1d) == _p__elseif)) {
					condition = EvaluateToEnd();
				}
			}
		} else if (Primitive.ConvertToBoolean(Primitive.op_Or(command == _p__elseif, command == _p__else))) {
			// The branch before this one ran, so the rest of the block is passed over.
			JumpToBlockEnd(_p__if, _p__endif);
		} else if (Primitive.ConvertToBoolean(command == _p__endif)) {
			// Anything after EndIf is reported as unexpected.
			NoMoreTokens();
		} else if (Primitive.ConvertToBoolean(command == _p__while)) {
			Primitive condition = EvaluateToEnd();
			Primitive whileLine = _p_lineindex;
			// This also checks that a Wend exists; a false condition leaves LineIndex on the Wend,
			// so the run goes on after it.
			JumpToBlockEnd(_p__while, _p__wend);
			if (Primitive.ConvertToBoolean(condition)) {
				_p_lineindex = whileLine;
				// Pushed once per pass: Wend pops it, and the While line pushes it again while the
				// condition holds.
				Stack.PushValue(_p_whilestack, whileLine);
			}
		} else if (Primitive.ConvertToBoolean(command == _p__wend)) {
			NoMoreTokens();
			if (Primitive.ConvertToBoolean(Stack.GetCount(_p_whilestack) == 0d)) {
				ReportError(1d, command, _p__nowhile);
			} else {
				// Back to the While line, which tests its condition again.
				_p_lineindex = Stack.PopValue(_p_whilestack)-1d;
			}
		} else if (Primitive.ConvertToBoolean(command == _p__for)) {
			ExecuteFor();
		} else if (Primitive.ConvertToBoolean(command == _p__next)) {
			ExecuteNext();
		} else if (Primitive.ConvertToBoolean(command == _p__exitloop)) {
			NoMoreTokens();
			ExitLoop();
		} else if (Primitive.ConvertToBoolean(command == _p__wait)) {
			Primitive duration = EvaluateToEnd();
			if (Primitive.ConvertToBoolean(TextEx.GetIsNumeric(duration)) == false) {
				ReportError(2d, TokenText(2d), _p__invalidduration);
			}
			if (Primitive.ConvertToBoolean(_p_terminated) == false) {
				Program.Delay(duration);
			}
		} else if (Primitive.ConvertToBoolean(command == _p__sound)) {
			// The sound name is one token, and setting TokenIndex to 3 makes any further token an
			// error.
			Primitive sound = TokenText(2d);
			_p_tokenindex = 3d;
			NoMoreTokens();
			if (Primitive.ConvertToBoolean(_p_terminated)) {
			} else if (Primitive.ConvertToBoolean(sound == _p__beep)) {
				Sound.PlayBeep();
			} else if (Primitive.ConvertToBoolean(sound == _p__bell)) {
				Sound.PlayBell();
			} else if (Primitive.ConvertToBoolean(sound == _p__ding)) {
				Sound.PlayDing();
			} else if (Primitive.ConvertToBoolean(sound == _p__click)) {
				Sound.PlayClick();
			} else if (Primitive.ConvertToBoolean(sound == _p__chime)) {
				Sound.PlayChime();
			} else {
				ReportError(1d, command, _p__nosound);
			}
		} else if (Primitive.ConvertToBoolean(TokenText(2d) == "=")) {
			// Any other line with = as its second token is an assignment: the value is stored in
			// Vars under the first token's text.
			CheckName(1d);
			_p_tokenindex = 3d;
			Primitive value = EvaluateToEnd();
			if (Primitive.ConvertToBoolean(_p_terminated) == false) {
				_p_vars = Primitive.SetArrayValue(value, _p_vars, command);
			}
		} else {
			// Here the first token is neither a command nor followed by =.
			ReportError(1d, command, _p__unknowncommand);
		}
	}
	/// <summary>
	/// For name = start To end [Step value]: sets the counter, then runs the block, or passes it
	/// over when the counter is already past the end.
	/// </summary>
	private static void ExecuteFor() {
		Primitive name = TokenText(2d);
		_p_tokenindex = 3d;
		// Requires = and then some token for the start value; an empty word only checks that a
		// token is there, without moving past it.
		ExpectForToken("=");
		ExpectForToken("");
		// Evaluate stops at To and Step, which have no operator level, so each value ends there.
		Primitive start = Evaluate(0d);
		ExpectForToken(_p__to);
		ExpectForToken("");
		Primitive finish = Evaluate(0d);
		Primitive step = 1d;
		if (Primitive.ConvertToBoolean(TokenText(_p_tokenindex) == _p__step)) {
			_p_tokenindex = _p_tokenindex+1d;
			// Step as the last token has no value after it.
			if (Primitive.ConvertToBoolean(_p_tokenindex > ArrayEx.GetCount(_p_tokens))) {
				ReportError(_p_tokenindex-1d, _p__step, _p__nostepvalue);
			}
			step = Evaluate(0d);
		}
		NoMoreTokens();
		CheckName(2d);
		if (Primitive.ConvertToBoolean(_p_terminated)) {
			return;
		}
		// The counter gets the start value even when the body is passed over.
		_p_vars = Primitive.SetArrayValue(start, _p_vars, name);
		Primitive forLine = _p_lineindex;
		// Moves LineIndex to the matching Next, checking that it exists.
		JumpToBlockEnd(_p__for, _p__next);
		if (Primitive.ConvertToBoolean(CounterPassed(start, finish, step)) == false) {
			_p_lineindex = forLine;
			// The loop entry holds the For line, counter name, end value and step, so the header
			// is evaluated only once; e.g. For i = 1 To 3 pushes the For line, i, 3 and 1.
			Primitive loop = Primitive.SetArrayValue(forLine, "", 1d);
			Array.AddNextItem(loop, name);
			Array.AddNextItem(loop, finish);
			Array.AddNextItem(loop, step);
			Stack.PushValue(_p_forstack, loop);
		}
	}
	/// <summary>Steps the counter of the innermost For and goes back to its first line until it passes the end.</summary>
	private static void ExecuteNext() {
		if (Primitive.ConvertToBoolean(Stack.GetCount(_p_forstack) == 0d)) {
			ReportError(1d, _p__next, _p__nofor);
			return;
		}
		Primitive loop = Stack.PopValue(_p_forstack);
		Primitive name = Primitive.GetArrayValue(loop, 2d);
		// Next alone is accepted; a name after it must be the counter of the popped loop.
		if (Primitive.ConvertToBoolean(Primitive.op_And(ArrayEx.GetCount(_p_tokens) > 1d, TokenText(2d) != name))) {
			ReportError(2d, TokenText(2d), Primitive.op_Concatenate(_p__wrongcountername, Primitive.op_Concatenate(" ", name)));
		}
		_p_tokenindex = 3d;
		NoMoreTokens();
		// The counter is read from Vars, so an assignment to it in the body changes the stepping.
		Primitive value = Primitive.GetArrayValue(_p_vars, name)+Primitive.GetArrayValue(loop, 4d);
		// When the counter passes the end, the loop entry stays popped and the counter keeps its
		// last value: For i = 1 To 3 runs with 1, 2 and 3, then 4 passes the end and i stays 3.
		if (Primitive.ConvertToBoolean(Primitive.op_Or(_p_terminated, CounterPassed(value, Primitive.GetArrayValue(loop, 3d), Primitive.GetArrayValue(loop, 4d)))) == false) {
			_p_vars = Primitive.SetArrayValue(value, _p_vars, name);
			// Back to the For line, so the run goes on at the first body line without evaluating
			// the header again.
			_p_lineindex = Primitive.GetArrayValue(loop, 1d);
			Stack.PushValue(_p_forstack, loop);
		}
	}
	/// <summary>
	/// True once value is beyond finish in the direction of step: below it for a negative step,
	/// above it otherwise; e.g. step -1, value 0 and finish 1 give True.
	/// </summary>
	private static Primitive CounterPassed(Primitive value, Primitive finish, Primitive step) {
		if (Primitive.ConvertToBoolean(step < 0d)) {
			return value < finish;
		}
		return value > finish;
	}
	/// <summary>Leaves the innermost loop: of the two loop stacks, the one whose loop starts later.</summary>
	private static void ExitLoop() {
		// The innermost entry of each stack is popped, and the one that is not left is pushed
		// back; a whileLine of 0 stands for no open While.
		Primitive whileLine = 0d;
		Primitive forLoop = "";
		if (Primitive.ConvertToBoolean(Stack.GetCount(_p_whilestack) > 0d)) {
			whileLine = Stack.PopValue(_p_whilestack);
		}
		if (Primitive.ConvertToBoolean(Stack.GetCount(_p_forstack) > 0d)) {
			forLoop = Stack.PopValue(_p_forstack);
		}
		// The For line is the first item of the loop entry; it is compared with 0 below to stand
		// for no open For.
		Primitive forLine = Text.ToNumber(Primitive.GetArrayValue(forLoop, 1d));
		if (Primitive.ConvertToBoolean(Primitive.op_And(whileLine == 0d, forLine == 0d))) {
			ReportError(1d, _p__exitloop, _p__noloop);
		} else if (Primitive.ConvertToBoolean(whileLine > forLine)) {
			if (Primitive.ConvertToBoolean(forLine > 0d)) {
				Stack.PushValue(_p_forstack, forLoop);
			}
			// Jumping from the While line to its Wend, with its entry popped, ends that loop
			// instead of repeating it.
			_p_lineindex = whileLine;
			JumpToBlockEnd(_p__while, _p__wend);
		} else {
			if (Primitive.ConvertToBoolean(whileLine > 0d)) {
				Stack.PushValue(_p_whilestack, whileLine);
			}
			_p_lineindex = forLine;
			JumpToBlockEnd(_p__for, _p__next);
		}
	}
	/// <summary>
	/// Looks from the line after LineIndex for the endWord that closes its block, passing over the
	/// blocks nested in it; with stopAtBranch True, an ElseIf or Else of the block stops it too.
	/// Tokens then holds the line found. Returns 0 when there is none.
	/// </summary>
	private static Primitive FindBlockLine(Primitive openWord, Primitive endWord, Primitive stopAtBranch) {
		Primitive depth = 0d;
		Primitive line = _p_lineindex+1d;
		while (Primitive.ConvertToBoolean(line <= ArrayEx.GetCount(_p_statements))) {
			Tokenize(Primitive.GetArrayValue(_p_statements, line), line, _p__commentsymbol, "True");
			_p_tokenindex = 2d;
			Primitive word = TokenText(1d);
			// Only the given pair of words counts toward depth; other kinds of blocks are not
			// tracked. A closing word at depth 0 is tested before the decrement, so it ends the
			// search instead of closing a nested block.
			if (Primitive.ConvertToBoolean(word == openWord)) {
				depth = depth+1d;
			} else if (Primitive.ConvertToBoolean(Primitive.op_And(word == endWord, depth == 0d))) {
				return line;
			} else if (Primitive.ConvertToBoolean(word == endWord)) {
				depth = depth-1d;
			} else if (Primitive.ConvertToBoolean(Primitive.op_And(Primitive.op_And(stopAtBranch, depth == 0d), Primitive.op_Or(word == _p__elseif, word == _p__else)))) {
				return line;
			}
			line = line+1d;
		}
		return 0d;
	}
	/// <summary>Moves LineIndex to the end of the block that starts on it, so the run goes on after it.</summary>
	private static void JumpToBlockEnd(Primitive openWord, Primitive endWord) {
		Primitive line = FindBlockLine(openWord, endWord, "False");
		if (Primitive.ConvertToBoolean(line == 0d)) {
			// On failure LineIndex stays on the opening line, which the error then names.
			ReportError(1d, endWord, _p__notfound);
		} else {
			_p_lineindex = line;
		}
	}
	/// <summary>Reports a For header that stops short, or whose next token is not the word given ("" takes any).</summary>
	private static void ExpectForToken(Primitive word) {
		if (Primitive.ConvertToBoolean(_p_tokenindex > ArrayEx.GetCount(_p_tokens))) {
			// A header that ends early is blamed on the For token.
			ReportError(1d, _p__for, _p__fornotcomplete);
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(word != "", TokenText(_p_tokenindex) != word))) {
			ReportError(_p_tokenindex, word, _p__isexpected);
		} else if (Primitive.ConvertToBoolean(word != "")) {
			_p_tokenindex = _p_tokenindex+1d;
		}
	}
	/// <summary>
	/// Reports a name at token index that starts with a digit, is just _, or has a character other
	/// than a letter, digit or _. Only the first report shows, since ReportError ignores later
	/// ones.
	/// </summary>
	private static void CheckName(Primitive index) {
		Primitive name = TokenText(index);
		if (Primitive.ConvertToBoolean(Chars.IsDigit(Primitive.GetArrayValue(name, 1d)))) {
			ReportError(index, name, _p__startswithdigit);
		} else if (Primitive.ConvertToBoolean(name == "_")) {
			ReportError(index, name, _p__singlehyphen);
		}
		Primitive i = 1d;
		while (Primitive.ConvertToBoolean(i <= TextEx.GetLength(name))) {
			Primitive c = Primitive.GetArrayValue(name, i);
			if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(Chars.IsLetter(c), Chars.IsDigit(c)), c == "_")) == false) {
				ReportError(index, c, _p__invalidsymbol);
			}
			i = i+1d;
		}
	}
	/// <summary>
	/// Returns the text, item 3, of the token at index in Tokens.
	/// </summary>
	private static Primitive TokenText(Primitive index) {
		return Primitive.GetArrayValue(Primitive.GetArrayValue(_p_tokens, index), 3d);
	}
	/// <summary>Reports the first error of a run, with its token and line, and ends the run.</summary>
	private static void ReportError(Primitive tokenIndex, Primitive subject, Primitive message) {
		if (Primitive.ConvertToBoolean(_p_terminated)) {
			return;
		}
		_p_terminated = "True";
		Terminate(string.Concat(_p__errorattoken, " ", tokenIndex, " ", _p__erroratline, " ", _p_lineindex, ": ", subject, " ", message), "True");
	}
	/// <summary>
	/// Reports the first token the statement did not use, since TokenIndex stands past every token
	/// consumed.
	/// </summary>
	private static void NoMoreTokens() {
		if (Primitive.ConvertToBoolean(_p_tokenindex <= ArrayEx.GetCount(_p_tokens))) {
			ReportError(_p_tokenindex, TokenText(_p_tokenindex), _p__unexpected);
		}
	}
	/// <summary>
	/// Evaluates from TokenIndex and requires the expression to use the rest of the line.
	/// </summary>
	private static Primitive EvaluateToEnd() {
		Primitive value = Evaluate(0d);
		NoMoreTokens();
		return value;
	}
	/// <summary>
	/// Evaluates the expression that starts at _p_tokenindex and leaves _p_tokenindex after it. Level
	/// 0 takes Or, 1 And, 2 comparisons, 3 + and -, 4 * / \ and %, 5 ^, and 6 a single value.
	/// </summary>
	private static Primitive Evaluate(Primitive level) {
		if (Primitive.ConvertToBoolean(level > 5d)) {
			return EvaluateValue();
		}
		// The left operand comes from the next tighter level; the loop then takes operators of
		// this level left to right, so 8 - 3 - 1 is 4 and 2 ^ 3 ^ 2 is 64.
		Primitive result = Evaluate(level+1d);
		while (Primitive.ConvertToBoolean(_p_terminated) == false) {
			Primitive op = TokenText(_p_tokenindex);
			Primitive next = TokenText(_p_tokenindex+1d);
			// An operator of another level, or a token that is no operator, ends this level; e.g.
			// for 1 + 2 * 3, level 4 stops at + with 1, and level 3 takes + and gets 6 from level
			// 4, giving 7.
			if (Primitive.ConvertToBoolean(OperatorLevel(op) != level)) {
				return result;
			}
			_p_tokenindex = _p_tokenindex+1d;
			// Tokenize splits <=, >= and <> into two tokens.
			if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_And(op == "<", Primitive.op_Or(next == "=", next == ">")), Primitive.op_And(op == ">", next == "=")))) {
				op = Primitive.op_Concatenate(op, next);
				_p_tokenindex = _p_tokenindex+1d;
			}
			Primitive right = Evaluate(level+1d);
			if (Primitive.ConvertToBoolean(op == _p__or)) {
				result = Primitive.op_Or(result, right);
			} else if (Primitive.ConvertToBoolean(op == _p__and)) {
				result = Primitive.op_And(result, right);
			} else if (Primitive.ConvertToBoolean(op == "=")) {
				result = result == right;
			} else if (Primitive.ConvertToBoolean(op == "<")) {
				result = result < right;
			} else if (Primitive.ConvertToBoolean(op == ">")) {
				result = result > right;
			} else if (Primitive.ConvertToBoolean(op == "<=")) {
				result = result <= right;
			} else if (Primitive.ConvertToBoolean(op == ">=")) {
				result = result >= right;
			} else if (Primitive.ConvertToBoolean(op == "<>")) {
				result = result != right;
			} else if (Primitive.ConvertToBoolean(op == "+")) {
				result = result+right;
			} else if (Primitive.ConvertToBoolean(op == "-")) {
				result = result-right;
			} else if (Primitive.ConvertToBoolean(op == "*")) {
				result = result*right;
			} else if (Primitive.ConvertToBoolean(op == "/")) {
				result = result/right;
			} else if (Primitive.ConvertToBoolean(op == _p__integraldivision)) {
				// Floor of the quotient: 7 \ 2 is 3 and -7 \ 2 is -4.
				result = Math.Floor(result/right);
			} else if (Primitive.ConvertToBoolean(op == "%")) {
				result = Math.Remainder(result, right);
			} else {
				// Only ^ reaches here, since OperatorLevel put op at level 5.
				result = Math.Power(result, right);
			}
		}
		return result;
	}
	/// <summary>
	/// Gives the level at which Evaluate takes op, from 0 for Or to 5 for ^, and -1 for any other
	/// token, which ends every level.
	/// </summary>
	private static Primitive OperatorLevel(Primitive op) {
		if (Primitive.ConvertToBoolean(op == _p__or)) {
			return 0d;
		} else if (Primitive.ConvertToBoolean(op == _p__and)) {
			return 1d;
		} else if (Primitive.ConvertToBoolean(Primitive.op_Or(op == "=", Primitive.op_Or(op == "<", op == ">")))) {
			return 2d;
		} else if (Primitive.ConvertToBoolean(Primitive.op_Or(op == "+", op == "-"))) {
			return 3d;
		} else if (Primitive.ConvertToBoolean(Primitive.op_Or(Primitive.op_Or(op == "*", op == "/"), Primitive.op_Or(op == _p__integraldivision, op == "%")))) {
			return 4d;
		} else if (Primitive.ConvertToBoolean(op == "^")) {
			return 5d;
		}
		return -1d;
	}
	private static Primitive EvaluateValue() {
		Primitive index = _p_tokenindex;
		Primitive token = TokenText(index);
		// Moves past the token first; Read Text and Read Number move past two.
		_p_tokenindex = index+1d;
		// Past the last token, the error names the token before it, as in: + has no value after
		// it.
		if (Primitive.ConvertToBoolean(index > ArrayEx.GetCount(_p_tokens))) {
			ReportError(index-1d, TokenText(index-1d), _p__norightoperand);
		} else if (Primitive.ConvertToBoolean(TextEx.GetIsNumeric(token))) {
			return Text.ToNumber(token);
		} else if (Primitive.ConvertToBoolean(Primitive.GetArrayValue(token, 1d) == "\"")) {
			// Drops the opening and closing quotes, which Tokenize gives every string token.
			return Text.GetSubText(token, 2d, TextEx.GetLength(token)-2d);
		} else if (Primitive.ConvertToBoolean(Primitive.op_Or(token == _p__true, token == _p__false))) {
			// Gives the result of a comparison, so True and False are the same kind of value that
			// the comparison operators give.
			return token == _p__true;
		} else if (Primitive.ConvertToBoolean(token == "(")) {
			Primitive value = Evaluate(0d);
			if (Primitive.ConvertToBoolean(TokenText(_p_tokenindex) != ")")) {
				ReportError(_p_tokenindex, ")", _p__isexpected);
			}
			// The bracket is passed over even when it is missing, since the error has already
			// ended the run.
			_p_tokenindex = _p_tokenindex+1d;
			return value;
		} else if (Primitive.ConvertToBoolean(token == _p__random)) {
			// Math.GetRandomNumber(100) gives a whole number from 1 to 100.
			return Math.GetRandomNumber(100d);
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(token == _p__read, TokenText(index+1d) == _p__text))) {
			_p_tokenindex = index+2d;
			return TextWindow.Read();
		} else if (Primitive.ConvertToBoolean(Primitive.op_And(token == _p__read, TokenText(index+1d) == _p__number))) {
			_p_tokenindex = index+2d;
			return TextWindow.ReadNumber();
		} else if (Primitive.ConvertToBoolean(Array.ContainsIndex(_p_vars, token))) {
			// Variables are looked up only after numbers, strings, True, False, brackets, Random
			// and Read, so those take precedence over a variable with the same name.
			return Primitive.GetArrayValue(_p_vars, token);
		} else if (Primitive.ConvertToBoolean(Primitive.op_Or(ArrayEx.ContainsValue(_p_basicwords, token), ArrayEx.ContainsValue(_p_opertors, token)))) {
			// A keyword or operator where a value belongs, e.g. the * in x = 1 + * 2, is reported
			// as unexpected.
			ReportError(index, token, _p__unexpected);
		} else {
			ReportError(index, token, _p__unknowntoken);
		}
		// An error gives an empty value; callers check Terminated before they use it.
		return "";
	}
	/// <summary>
	/// Writes the end message, waits for the user and closes the text window.
	/// </summary>
	public static void EndProgram() {
		Terminate(_p__proend, "False");
	}
	/// <summary>
	/// Writes msg on a new line, red on yellow when isError is True, waits for the user and then
	/// closes the text window; Run sees the closed window and stops.
	/// </summary>
	public static void Terminate(Primitive msg, Primitive isError) {
		if (Primitive.ConvertToBoolean(isError)) {
			TextWindow.AppendFormatted(Primitive.op_Concatenate(Chars.Lf, msg), "", 20d, "True", "False", "False", Colors.Red, Colors.Yellow);
		} else {
			TextWindow.Write(Primitive.op_Concatenate(Chars.Lf, msg));
		}
		TextWindow.PauseWithoutMessage();
		TextWindow.Close();
	}
}
