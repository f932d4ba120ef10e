// Stands in for the runtime library's Microsoft.SmallVisualBasic.Library namespace, which no
// registry serves: only the members that this project calls, written from their callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Microsoft.SmallVisualBasic.Library {
	public delegate void SmallVisualBasicCallback();

	/// <summary>A text (numbers and booleans are texts too) or an array of keys to values.</summary>
	public sealed class Primitive {
		string text = "";
		internal Dictionary<string, Primitive> Items;

		public static implicit operator Primitive(string text) { return new Primitive { text = text ?? "" }; }
		public static implicit operator Primitive(double number) { return number.ToString(CultureInfo.InvariantCulture); }
		public static implicit operator Primitive(bool value) { return value ? "True" : "False"; }

		public override string ToString() {
			return text;
		}
		internal bool IsNumber {
			get { double d; return Items == null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d); }
		}
		internal double Number {
			get { double d; return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0; }
		}
		static string Text(Primitive p) {
			return (object)p == null ? "" : p.text;
		}
		// Numbers compare as numbers, anything else as text ignoring case.
		static int Compare(Primitive a, Primitive b) {
			if (Value(a).IsNumber && Value(b).IsNumber) return a.Number.CompareTo(b.Number);
			return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
		}
		static Primitive Value(Primitive p) {
			return (object)p == null ? "" : p;
		}
		public static Primitive operator ==(Primitive a, Primitive b) { return Compare(a, b) == 0; }
		public static Primitive operator !=(Primitive a, Primitive b) { return Compare(a, b) != 0; }
		public static Primitive operator <(Primitive a, Primitive b) { return Compare(a, b) < 0; }
		public static Primitive operator >(Primitive a, Primitive b) { return Compare(a, b) > 0; }
		public static Primitive operator <=(Primitive a, Primitive b) { return Compare(a, b) <= 0; }
		public static Primitive operator >=(Primitive a, Primitive b) { return Compare(a, b) >= 0; }
		public static Primitive operator +(Primitive a, Primitive b) {
			if (Value(a).IsNumber && Value(b).IsNumber) return a.Number + b.Number;
			return Text(a) + Text(b);
		}
		public static Primitive operator -(Primitive a, Primitive b) { return Value(a).Number - Value(b).Number; }
		public static Primitive operator *(Primitive a, Primitive b) { return Value(a).Number * Value(b).Number; }
		public static Primitive operator /(Primitive a, Primitive b) { return Value(a).Number / Value(b).Number; }

		public static bool ConvertToBoolean(Primitive p) {
			return string.Equals(Text(p), "True", StringComparison.OrdinalIgnoreCase);
		}
		public static Primitive op_And(Primitive a, Primitive b) { return ConvertToBoolean(a) && ConvertToBoolean(b); }
		public static Primitive op_Or(Primitive a, Primitive b) { return ConvertToBoolean(a) || ConvertToBoolean(b); }
		public static Primitive op_Concatenate(Primitive a, Primitive b) { return Text(a) + Text(b); }

		/// <summary>The value under the key, or on a text its character at that 1-based index; "" when missing.</summary>
		public static Primitive GetArrayValue(Primitive array, Primitive index) {
			Primitive value;
			if ((object)array == null) return "";
			if (array.Items != null) return array.Items.TryGetValue(Text(index), out value) ? value : "";
			int i = (int)Value(index).Number;
			return i >= 1 && i <= array.text.Length ? array.text[i - 1].ToString() : "";
		}
		/// <summary>Sets the key on the array itself, or on a new array when given none, and returns it.</summary>
		public static Primitive SetArrayValue(Primitive value, Primitive array, Primitive index) {
			if ((object)array == null || array.Items == null) array = Array.EmptyArray;
			array.Items[Text(index)] = value;
			return array;
		}
	}

	public static class Array {
		/// <summary>A new array each time, since arrays change in place.</summary>
		public static Primitive EmptyArray {
			get { return new Primitive { Items = new Dictionary<string, Primitive>(StringComparer.OrdinalIgnoreCase) }; }
		}
		public static void AddNextItem(Primitive array, Primitive value) {
			array.Items[(array.Items.Count + 1).ToString()] = value;
		}
		public static Primitive ContainsIndex(Primitive array, Primitive index) {
			return array.Items.ContainsKey(index.ToString());
		}
	}

	public static class Text {
		public static Primitive ToNumber(Primitive text) {
			return text.Number;
		}
		public static Primitive Replace(Primitive text, Primitive oldText, Primitive newText) {
			return text.ToString().Replace(oldText.ToString(), newText.ToString());
		}
		public static Primitive GetSubText(Primitive text, Primitive start, Primitive length) {
			// This stub throws when start or length reaches past the text; Small Basic's
			// Text.GetSubText does not throw there and gives an empty or shorter text.
			return text.ToString().Substring((int)start.Number - 1, (int)length.Number);
		}
	}

	public static class Math {
		static readonly Random random = new Random();

		public static Primitive GetRandomNumber(Primitive maxNumber) {
			return random.Next(1, (int)maxNumber.Number + 1);
		}
		public static Primitive Floor(Primitive number) {
			return System.Math.Floor(number.Number);
		}
		public static Primitive Remainder(Primitive dividend, Primitive divisor) {
			return dividend.Number % divisor.Number;
		}
		public static Primitive Power(Primitive baseNumber, Primitive exponent) {
			return System.Math.Pow(baseNumber.Number, exponent.Number);
		}
	}

	public static class Program {
		public static void Delay(Primitive milliseconds) {
			System.Threading.Thread.Sleep((int)milliseconds.Number);
		}
	}

	/// <summary>Stacks named by a text: one name, one stack.</summary>
	public static class Stack {
		static readonly Dictionary<string, Stack<Primitive>> stacks = new Dictionary<string, Stack<Primitive>>(StringComparer.OrdinalIgnoreCase);

		static Stack<Primitive> Named(Primitive name) {
			Stack<Primitive> stack;
			if (!stacks.TryGetValue(name.ToString(), out stack)) stacks[name.ToString()] = stack = new Stack<Primitive>();
			return stack;
		}
		public static void Clear(Primitive stackName) { Named(stackName).Clear(); }
		public static void PushValue(Primitive stackName, Primitive value) { Named(stackName).Push(value); }
		public static Primitive PopValue(Primitive stackName) {
			Stack<Primitive> stack = Named(stackName);
			return stack.Count > 0 ? stack.Pop() : "";
		}
		public static Primitive GetCount(Primitive stackName) { return Named(stackName).Count; }
	}

	/// <summary>One program-wide timer whose Tick is raised on the UI thread.</summary>
	public static class Timer {
		static readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

		public static Primitive Interval {
			get { return timer.Interval; }
			set { timer.Interval = (int)value.Number; timer.Start(); }
		}
		public static event SmallVisualBasicCallback Tick {
			add { timer.Tick += delegate { value(); }; }
			remove { }
		}
	}

	/// <summary>The terminal that started the program.</summary>
	public static class TextWindow {
		public static Primitive IsClosed = false;

		public static void Clear() {
			IsClosed = false;
			if (!Console.IsOutputRedirected) Console.Clear();
		}
		public static void Write(Primitive text) { Console.Write(text); }
		public static void WriteLine(Primitive text) { Console.WriteLine(text); }
		public static Primitive Read() { return Console.ReadLine(); }
		public static Primitive ReadNumber() { return Text.ToNumber(Read()); }
		public static void AppendFormatted(Primitive text, Primitive fontName, Primitive fontSize, Primitive bold, Primitive italic, Primitive underlined, Primitive foreColor, Primitive backColor) {
			Console.ForegroundColor = Nearest(foreColor);
			Console.BackgroundColor = Nearest(backColor);
			Console.Write(text);
			Console.ResetColor();
		}
		static ConsoleColor Nearest(Primitive color) {
			System.Drawing.Color c = WinForms.Colors.ToColor(color);
			return Enum.GetValues(typeof(ConsoleColor)).Cast<ConsoleColor>().OrderBy(cc => {
				System.Drawing.Color k = System.Drawing.Color.FromName(cc.ToString());
				return (k.R - c.R) * (k.R - c.R) + (k.G - c.G) * (k.G - c.G) + (k.B - c.B) * (k.B - c.B);
			}).First();
		}
		/// <summary>Waits for Enter; returns at once when input has ended.</summary>
		public static void PauseWithoutMessage() { Console.ReadLine(); }
		public static void Close() { IsClosed = true; }
	}
}
