// A stand-in for the runtime library's Sound: the speaker is a device and is not rebuilt, so each
// member only writes the name of the sound that it would play to standard error.
using System;

namespace Microsoft.SmallVisualBasic.Library {
	public static class Sound {
		public static void PlayBeep() { Console.Error.WriteLine("Beep"); }
		public static void PlayBell() { Console.Error.WriteLine("Bell"); }
		public static void PlayDing() { Console.Error.WriteLine("Ding"); }
		public static void PlayClick() { Console.Error.WriteLine("Click"); }
		public static void PlayChime() { Console.Error.WriteLine("Chime"); }
	}
}
