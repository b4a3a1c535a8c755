/*
 * Runs from a hidden window: on load it makes the startup folder the working directory, deletes
 * tm.cfg there if present, runs cBrowser.exe and waits for it, then ends the process. WriteLog
 * appends each step to NewsLetter.log.cfg. The exit code is 0 once the browser returns, or -1 when
 * any step throws, including a missing cBrowser.exe.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NewsLetter
{
	public class frmMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private int iExitCode;

		/// <summary>
		/// Set on the first logging failure so the nested WriteLog calls in its catch block are
		/// tried only once, which keeps the recursion to one level.
		/// </summary>
		private bool bLogFailed;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 266);
			this.Name = "frmMain";
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.ResumeLayout(false);

		}
		public frmMain()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process pIExplorer;

			string sConfigFile;

			try
			{
				// The relative names tm.cfg and cBrowser.exe resolve against this directory, so it
				// must be set first.
				System.IO.Directory.SetCurrentDirectory(Application.StartupPath);

				WriteLog("*************************************** Launching Application " +
					   "***************************************************");

				WriteLog("Working directory set to " + Application.StartupPath);

				this.Visible = false;

				sConfigFile = "tm.cfg";

				if (File.Exists(sConfigFile))
				{
					File.Delete(sConfigFile);
					WriteLog("Deleted tm.cfg");
				}
				else
				{
					WriteLog("tm.cfg not found");
				}

				if (File.Exists("cBrowser.exe"))
				{
					pIExplorer = new System.Diagnostics.Process();
					pIExplorer.StartInfo.FileName = "cBrowser.exe";
					WriteLog("Launching cBrowser.exe");
                    pIExplorer.Start();

					// Blocks the UI thread until the child process ends; the form stays hidden
					// meanwhile.
					pIExplorer.WaitForExit();
					iExitCode = pIExplorer.ExitCode;
					// A negative child exit code only shows a message box; this process still
					// exits with 0 afterwards.
					if (iExitCode < 0)
					{
						MessageBox.Show("  \r\n",
							"",
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand);
					}
				}
				else
				{
					WriteLog("cBrowser.exe not found");
					// Sends a missing browser into the catch block so the process exits with -1.
					throw (new System.IO.FileNotFoundException());
				}
				WriteLog("Exiting with exit code 0");

				WriteLog("********************************************************************************************************************");
				Environment.Exit(0);
				Application.Exit();
			}
			catch (Exception ex)
			{
				WriteLog(ex.Message);
				WriteLog("Exit code -1");
				WriteLog("********************************************************************************************************************");
				Environment.Exit(-1);
			}
		}
		private void WriteLog(string sLogLine)
		{
			string sPath;
			StreamWriter oSR;

			try
			{
				sPath = Path.Combine(Application.StartupPath, "NewsLetter.log.cfg");
				// Passing true appends, so the log grows across runs.
				oSR = new StreamWriter(sPath, true);

				// Example: 5 March 2024 at 09:07:03.045 gives "05\03\2024|09:07:03:045|".
				DateTime dtNow = DateTime.Now;
				string sText = 
					dtNow.Day.ToString().PadLeft(2, '0') + "\\" +
					dtNow.Month.ToString().PadLeft(2, '0') + "\\" +
					dtNow.Year.ToString() + "|" +
					dtNow.TimeOfDay.Hours.ToString().PadLeft(2, '0') + ":" +
					dtNow.TimeOfDay.Minutes.ToString().PadLeft(2, '0') + ":" +
					dtNow.TimeOfDay.Seconds.ToString().PadLeft(2, '0') + ":" +
					dtNow.TimeOfDay.Milliseconds.ToString().PadLeft(3, '0') +
					"|";

				oSR.WriteLine(sText + sLogLine);
				oSR.Dispose();
			}
			catch (Exception ex)
			{
				if (!bLogFailed)
				{
					bLogFailed = true;
					WriteLog(ex.Message + " - WriteLog");
					WriteLog("******************************  Exception  " +
						"*******************************");
				}
				// Any logging failure ends the whole process with -1, even partway through a
				// launch.
				Environment.Exit(-1); 
			}
		}
	}
}
