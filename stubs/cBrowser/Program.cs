// Stand-in for cBrowser.exe, the browser that NewsLetter launches and waits for,
// which this machine lacks. It only says so and exits with 0.
using System;

namespace cBrowser
{
	static class Program
	{
		static int Main()
		{
			Console.WriteLine("cBrowser stand-in: started and ended");
			return 0;
		}
	}
}
