using System;
using System.Windows.Forms;

namespace TurnoffMaster
{
	public class Program
	{
		/// <summary>
		/// Daily mode registers the program to start at logon as "&lt;exe&gt; /daily". Started so with
		/// a saved daily mode, it arms itself and waits in the tray instead of opening the window.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			frmMain FrmMain = new frmMain();

			if (Array.IndexOf(args, "/daily") >= 0 && FrmMain.StartupAction == "Daily")
			{
				FrmMain.tsbExecute_Click(null, null);
				FrmMain.niMain.Visible = true;
				FrmMain.niMain.ShowBalloonTip(10000);

				// The window stays hidden until the tray icon or its balloon is clicked. Closing it
				// ends the loop through Application.Exit; the form, which the loop does not own, is
				// disposed with its tray icon afterwards.
				Application.Run();
				FrmMain.Dispose();
			}
			else
			{
				Application.Run(FrmMain);
			}
		}
	}
}
