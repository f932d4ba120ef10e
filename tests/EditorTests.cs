using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

// One class, so that the tests, which share Global's state and the console, run one at a time.
public class EditorTests {
	/// <summary>
	/// Made and shown once for the whole class, so every test drives the same editor and its
	/// controls exist before the first test reads them.
	/// </summary>
	static readonly FrmMain form = Show();

	static FrmMain Show() {
		FrmMain f = new FrmMain();
		f.Show();
		return f;
	}

	/// <summary>Types the program into the editor, runs it as F5 does, and returns what the terminal showed.</summary>
	static string Run(string program, string input = "") {
		form.Controls["TxtEditor"].Text = program;
		StringWriter output = new StringWriter();
		// Once this input is used up, ReadLine gives null at once, so the closing "Press Enter"
		// pause does not block the test.
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		Global.Run();
		// Line endings are made "\n" so that the expected strings match on every platform.
		return output.ToString().Replace("\r\n", "\n");
	}

	[Fact]
	public void WritesAssignmentsAndExpressions() {
		// The expected 40 is 6 * 7 = 42 minus 2, the value that (2 ^ 3) \ 3 % 4 comes to. The 2.5
		// and True show that "a" + 6 matches "A6" ignoring case and that 5 / 2 is not an integer
		// division.
		string output = Run("a = 6\nb = a * 7 - (2 ^ 3) \\ 3 % 4 ' a comment\nWrite \"b is \"\nWrite Line b\nWrite Line \"a\" + a = \"A6\" And 5 / 2 > 2\nWrite Line 2 <= 1 Or 3 <> 3 Or 4 >= 4\nWrite Line\nWrite 1.5 + 1");
		Assert.Equal("b is 40\nTrue\nTrue\n\n2.5\nThe program has ended. Press Enter to close.", output);
	}

	[Theory]
	[InlineData("For i = 1 To 10 Step 4\n  n = 0\n  While n < i\n    n = n + 2\n    If n = 6 And i = 5\n      ExitLoop\n    EndIf\n  Wend\n  If n > 6\n    Write Line i + \": big \" + n\n  ElseIf n = 6\n    Write Line i + \": six\"\n  Else\n    Write Line i + \": \" + n\n  EndIf\nNext i\nFor k = 3 To 1 Step 0 - 1\n  Write k\nNext k", "1: 2\n5: six\n9: big 10\n321")]
	[InlineData("If 1 > 2\nIf 1 = 1\nWrite 1\nEndIf\nElseIf 2 = 2\nIf 2 = 3\nWrite 2\nElse\nWrite 3\nEndIf\nEndIf", "3")]
	[InlineData("n = 0\nWhile n < 2\nn = n + 1\nFor i = 1 To 5\nExitLoop\nNext i\nWrite n + i\nWend", "23")]
	[InlineData("For i = 3 To 1\nWrite i\nNext i\nWrite \"done\"", "done")]
	public void RunsBlocks(string program, string output) {
		Assert.Equal(output + "\nThe program has ended. Press Enter to close.", Run(program));
	}

	[Fact]
	public void ReadsWaitsAndSounds() {
		StringWriter error = new StringWriter();
		// Sound is shown only on standard error, so that is captured apart from the output.
		Console.SetError(error);
		string output = Run("Write \"Name? \"\nname = Read Text\nWrite \"Age? \"\nage = Read Number\nWrite Line name + \" will be \" + (age + 1)\nr = Random\nWrite Line r > 0 And r < 101\nWait 300\nSound Chime", "Mona\n7\n");
		Assert.Equal("Name? Age? Mona will be 8\nTrue\n\nThe program has ended. Press Enter to close.", output);
		Assert.Equal("Chime", error.ToString().Trim());
	}

	[Theory]
	[InlineData("Write Line total", "Error at token 3 of line 1: total is not recognized.")]
	[InlineData("x = 1\nPrint x", "Error at token 1 of line 2: Print is not a known command.")]
	[InlineData("Write", "Error at token 1 of line 1: Write has nothing to write.")]
	[InlineData("Write 1 2", "Error at token 3 of line 1: 2 is not expected here.")]
	[InlineData("Write (1 + 2", "Error at token 6 of line 1: ) is expected here.")]
	[InlineData("Write 1 *", "Error at token 3 of line 1: * has no value after it.")]
	[InlineData("Write 1 + If", "Error at token 4 of line 1: If is not expected here.")]
	[InlineData("12 = 5", "Error at token 1 of line 1: 12 can't be a name: a name can't start with a digit.")]
	[InlineData("_ = 5", "Error at token 1 of line 1: _ alone can't be a name.")]
	[InlineData("a.b = 5", "Error at token 1 of line 1: . can't be used in a name.")]
	[InlineData("For k = 1 To 2\nNext j", "Error at token 2 of line 2: j is not the counter of this loop, which is k")]
	[InlineData("While 1 = 1", "Error at token 1 of line 1: Wend was not found for this block.")]
	[InlineData("If 1 = 1\nElse", "Error at token 1 of line 1: EndIf was not found for this block.")]
	[InlineData("Wend", "Error at token 1 of line 1: Wend has no open While.")]
	[InlineData("Next", "Error at token 1 of line 1: Next has no open For.")]
	[InlineData("ExitLoop", "Error at token 1 of line 1: ExitLoop is not inside a loop.")]
	[InlineData("For i", "Error at token 1 of line 1: For is not complete.")]
	[InlineData("For i 1 To 3", "Error at token 3 of line 1: = is expected here.")]
	[InlineData("For i = 1 Step 2", "Error at token 5 of line 1: To is expected here.")]
	[InlineData("For i = 1 To 3 Step", "Error at token 7 of line 1: Step has no value after it.")]
	[InlineData("Wait \"soon\"", "Error at token 2 of line 1: \"soon\" is not a valid duration in milliseconds.")]
	[InlineData("Sound Gong", "Error at token 1 of line 1: Sound needs Beep, Bell, Ding, Click or Chime after it.")]
	public void ReportsTheFirstErrorAndStops(string program, string message) {
		// The trailing Write shows that nothing runs after the first error and that the end
		// message is not written.
		string output = Run(program + "\nWrite \"after\"");
		Assert.Equal("\n" + message, output);
	}

	[Fact]
	public void ColoursKeywordsInLblFormat() {
		form.Controls["TxtEditor"].Text = "x = 1\nwrite line \"If\" + x ' Else";
		// Colouring comes later than the edit, so the loop pumps messages for up to 50 × 20 ms
		// until the last word is shown.
		for (int i = 0; i < 50 && !form.Controls["LblFormat"].Text.Contains("Else"); i++) {
			Application.DoEvents();
			System.Threading.Thread.Sleep(20);
		}
		RichTextBox label = (RichTextBox)form.Controls["LblFormat"];
		Assert.Equal(form.Controls["TxtEditor"].Text, label.Text);
		// Keywords are coloured in any case, but not inside a string ("If") or after a comment
		// mark ("Else"). LastIndexOf picks the last place each word appears.
		Assert.Equal(new[] { false, true, true, false, false }, Array.ConvertAll(new[] { "x", "write", "line", "If", "Else" }, word => {
			label.Select(label.Text.LastIndexOf(word), word.Length);
			return label.SelectionColor.ToArgb() == Color.Blue.ToArgb();
		}));
	}
}
