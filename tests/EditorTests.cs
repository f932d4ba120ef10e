using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

// One class, so that the tests, which share Global's state and the console, run one at a time.
public class EditorTests {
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
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		Global.Run();
		return output.ToString().Replace("\r\n", "\n");
	}

	[Fact]
	public void WritesAssignmentsAndExpressions() {
		string output = Run("a = 6\nb = a * 7 - (2 ^ 3) \\ 3 % 4 ' a comment\nWrite \"b is \"\nWrite Line b\nWrite Line \"a\" + a = \"A6\" And 5 / 2 > 2\nWrite Line 2 <= 1 Or 3 <> 3 Or 4 >= 4\nWrite Line\nWrite 1.5 + 1");
		Assert.Equal("b is 40\nTrue\nTrue\n\n2.5\nThe program has ended. Press Enter to close.", output);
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
	public void ReportsTheFirstErrorAndStops(string program, string message) {
		string output = Run(program + "\nWrite \"after\"");
		Assert.Equal("\n" + message, output);
	}

	[Fact]
	public void ColoursKeywordsInLblFormat() {
		form.Controls["TxtEditor"].Text = "x = 1\nwrite line \"If\" + x ' Else";
		for (int i = 0; i < 50 && !form.Controls["LblFormat"].Text.Contains("Else"); i++) {
			Application.DoEvents();
			System.Threading.Thread.Sleep(20);
		}
		RichTextBox label = (RichTextBox)form.Controls["LblFormat"];
		Assert.Equal(form.Controls["TxtEditor"].Text, label.Text);
		Assert.Equal(new[] { false, true, true, false, false }, Array.ConvertAll(new[] { "x", "write", "line", "If", "Else" }, word => {
			label.Select(label.Text.LastIndexOf(word), word.Length);
			return label.SelectionColor.ToArgb() == Color.Blue.ToArgb();
		}));
	}
}
