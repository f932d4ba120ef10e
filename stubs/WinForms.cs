// Stands in for the runtime library's Microsoft.SmallVisualBasic and .WinForms namespaces, which
// no registry serves: only the members that this project calls, written from their callers.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SmallVisualBasic.Library;
using drawing = System.Drawing;
using winForms = System.Windows.Forms;

namespace Microsoft.SmallVisualBasic {
	public enum VariableType { Any, Double, Boolean, Array, TextBox, Label }
}

namespace Microsoft.SmallVisualBasic.WinForms {
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class ReturnValueTypeAttribute : Attribute {
		public ReturnValueTypeAttribute(VariableType type) { }
	}

	/// <summary>Controls travel as handles named "form.control", in lower case.</summary>
	public static class Control {
		static readonly Dictionary<string, winForms.Control> controls = new Dictionary<string, winForms.Control>(StringComparer.OrdinalIgnoreCase);

		public static Primitive Add(string formName, winForms.Control control) {
			string handle = (formName + "." + control.Name).ToLowerInvariant();
			controls[handle] = control;
			return handle;
		}
		internal static T Get<T>(Primitive control) where T : winForms.Control {
			return (T)controls[control.ToString()];
		}
		public static void Focus(Primitive control) { Get<winForms.Control>(control).Focus(); }
	}

	public static class TextBox {
		public static Primitive GetText(Primitive textBox) { return Control.Get<winForms.TextBoxBase>(textBox).Text; }
	}

	/// <summary>A label shown in a RichTextBox, so that its text can have more than one colour.</summary>
	public static class Label {
		/// <summary>Sets the text in the box's own colour.</summary>
		public static void SetText(Primitive label, Primitive text) {
			winForms.RichTextBox box = Control.Get<winForms.RichTextBox>(label);
			box.Text = text.ToString();
			box.SelectAll();
			box.SelectionColor = box.ForeColor;
		}
		/// <summary>Colours the length characters from the 1-based start.</summary>
		public static void SetTextColor(Primitive label, Primitive start, Primitive length, Primitive color) {
			winForms.RichTextBox box = Control.Get<winForms.RichTextBox>(label);
			box.Select((int)start.Number - 1, (int)length.Number);
			box.SelectionColor = Colors.ToColor(color);
		}
	}

	public static class TextEx {
		public static Primitive GetLength(Primitive text) { return text.ToString().Length; }
		public static Primitive SubTextToEnd(Primitive text, Primitive start) { return text.ToString().Substring((int)start.Number - 1); }
		public static Primitive GetIsNumeric(Primitive text) { return text.IsNumber; }
		/// <summary>The pieces keyed from 1.</summary>
		public static Primitive Split(Primitive text, Primitive separator, Primitive trim, Primitive removeEmpty) {
			Primitive result = Library.Array.EmptyArray;
			foreach (string piece in text.ToString().Split(new[] { separator.ToString() }, StringSplitOptions.None)) {
				string p = Primitive.ConvertToBoolean(trim) ? piece.Trim() : piece;
				if (p != "" || !Primitive.ConvertToBoolean(removeEmpty)) Library.Array.AddNextItem(result, p);
			}
			return result;
		}
	}

	public static class ArrayEx {
		public static Primitive ContainsValue(Primitive array, Primitive value) {
			return array.Items.Values.Any(v => Primitive.ConvertToBoolean(v == value));
		}
		public static Primitive GetCount(Primitive array) { return array.Items.Count; }
	}

	public static class Chars {
		public static readonly Primitive Cr = "\r", Lf = "\n", CrLf = "\r\n";

		public static Primitive IsDigit(Primitive c) { return c.ToString().Length == 1 && char.IsDigit(c.ToString()[0]); }
		public static Primitive IsLetter(Primitive c) { return c.ToString().Length == 1 && char.IsLetter(c.ToString()[0]); }
	}

	/// <summary>Colours are texts "#AARRGGBB".</summary>
	public static class Colors {
		public static readonly Primitive Red = "#FFFF0000", Yellow = "#FFFFFF00", Blue = "#FF0000FF";

		internal static drawing.Color ToColor(Primitive color) {
			return drawing.Color.FromArgb(Convert.ToInt32(color.ToString().Substring(1), 16));
		}
	}
}
