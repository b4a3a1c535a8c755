/*
 * Starts the Windows Forms application, running frmMain as the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace NewsLetter
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new frmMain());
		}
	}
}
