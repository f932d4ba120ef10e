using System.Windows.Forms;
using Handles = Microsoft.SmallVisualBasic.WinForms.Control;

/// <summary>The editor: the program's text, under it LblFormat with its keywords coloured, and Run (F5).</summary>
public sealed class FrmMain : Form {
	public FrmMain() {
		Name = "FrmMain";
		Text = "Code Editor";
		Width = 800;
		Height = 600;
		TextBox txtEditor = new TextBox { Name = "TxtEditor", Multiline = true, AcceptsReturn = true, AcceptsTab = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
		RichTextBox lblFormat = new RichTextBox { Name = "LblFormat", ReadOnly = true, Height = 250, Dock = DockStyle.Bottom };
		MenuStrip menu = new MenuStrip();
		menu.Items.Add(new ToolStripMenuItem("Run (F5)", null, delegate { Global.Run(); }));
		// Mono takes no shortcut keys on a top-level menu item, so the window takes F5 itself.
		KeyPreview = true;
		KeyDown += (sender, e) => {
			if (e.KeyCode == Keys.F5) {
				Global.Run();
			}
		};
		// Docking takes the last added first: the menu on top, LblFormat at the bottom, the editor between.
		Controls.Add(txtEditor);
		Controls.Add(lblFormat);
		Controls.Add(menu);
		MainMenuStrip = menu;
		Global.EditorTextBox = Handles.Add(Name, txtEditor);
		Global.LblFormat = Handles.Add(Name, lblFormat);
		txtEditor.TextChanged += delegate { Global.TxtEditor_OnTextChanged(); };
		Load += delegate { Global.StartColoringTimer(); };
	}
}
