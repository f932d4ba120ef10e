using System;
using System.Windows.Forms;

// In a namespace of its own, so that Global's Program still names the library's.
namespace Editor {
	static class Program {
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.Run(new FrmMain());
		}
	}
}
