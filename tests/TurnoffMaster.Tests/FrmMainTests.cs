/*
 * Tests frmMain end to end on one background STA thread that takes work from a queue. Each test
 * body is queued by OnUiThread, which first clears the settings and the static Utilities flags and
 * shows a fresh frmMain. Afterwards it disposes every open form and rethrows any failure on the
 * xUnit thread. The helpers pump messages so that the form's timer ticks, and they reach modal
 * dialogs through a timer that runs inside the dialog's own loop. Parallel runs are turned off
 * because all tests share this thread, the registry keys and the Utilities flags.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TurnoffMaster.Tests
{
	/// <summary>
	/// Drives the real frmMain as the program joins it: controls found by name, menu items
	/// clicked, the message loop pumped until the timer has ticked. Each test starts from a
	/// cleared HKCU\Software\TurnoffMaster.
	/// </summary>
	public class FrmMainTests
	{
		#region "Members"
		/// <summary>
		/// Holds frmMain's settings. OnUiThread deletes the key before each test, and the tests
		/// read it or seed it to check what is saved and loaded.
		/// </summary>
		private const string ApplicationKey = @"Software\TurnoffMaster";
		/// <summary>
		/// Daily mode writes the value "TurnOffMaster" under this key. Other arming removes it.
		/// </summary>
		private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
		/// <summary>
		/// This is static, so every test instance queues its work onto the same single thread.
		/// </summary>
		private static readonly BlockingCollection<Action> UiThread = StartUiThread();
		/// <summary>
		/// Some tests replace this form. The finally block in OnUiThread then disposes whichever
		/// instance is current.
		/// </summary>
		private frmMain Form;
		#endregion

		[Fact]
		public void StartOpensWithDefaultsWhenNothingIsSaved()
		{
			OnUiThread(() =>
			{
				Assert.Equal("Shut down", Find<ComboBox>("cboAction").Text);
				Assert.True(Find<RadioButton>("rdoAfter").Checked);
				Assert.Equal(0, Find<NumericUpDown>("nudHours").Value);
				Assert.Equal(30, Find<NumericUpDown>("nudMinutes").Value);
				Assert.True(Find<CheckBox>("chkShowWarning").Checked);
				Assert.Equal(1, Find<NumericUpDown>("nudWarning").Value);
				Assert.Equal("Ready", Status());
				Assert.Equal("&Execute", ExecuteItem().Text);
			});
		}

		[Fact]
		public void AfterDelayArmsCountdownAndToolbarCancelDisarms()
		{
			OnUiThread(() =>
			{
				Registry.CurrentUser.OpenSubKey(RunKey, true).SetValue("TurnOffMaster", "stale");

				Execute();
				// The default delay is 0:30. Straight after arming the status reads like 0:29:59,
				// with the minutes not zero-padded.
				Assert.Matches(@"^0:29:5\d to Shut down$", Status());
				Assert.Equal("&Cancel", ExecuteItem().Text);
				Assert.False(Find<GroupBox>("grpAction").Enabled);
				Assert.Null(Registry.CurrentUser.OpenSubKey(RunKey).GetValue("TurnOffMaster"));
				string first = Status();
				// The status can change only on a timer tick, so this proves the countdown runs
				// while messages are pumped.
				Assert.True(Pump(() => Status() != first, 3), "the countdown did not tick");

				Find<ToolStrip>("tsMain").Items["tsbExecute"].PerformClick();
				Assert.Equal("Ready", Status());
				Assert.Equal("&Execute", ExecuteItem().Text);
				Assert.True(Find<GroupBox>("grpAction").Enabled);

				// The minutes box turns 0:00 into 0:01.
				Find<NumericUpDown>("nudMinutes").Value = 0;
				Assert.Equal(1, Find<NumericUpDown>("nudMinutes").Value);
			});
		}

		[Fact]
		public void ZeroDelayAndPastMomentAreRefused()
		{
			OnUiThread(() =>
			{
				// Only the minutes box guards 0:00, so the hours box can still reach it.
				Find<NumericUpDown>("nudHours").Value = 1;
				Find<NumericUpDown>("nudMinutes").Value = 0;
				Find<NumericUpDown>("nudHours").Value = 0;
				// A refused Execute shows a message box captioned with the product name and leaves
				// the form unarmed.
				Assert.Equal("Turnoff Master", ExecuteAndCloseMessageBox());

				Find<RadioButton>("rdoAt").Checked = true;
				// MinDate lies in the past, so this one-time moment is refused.
				Find<DateTimePicker>("dtpOnce").Value = Find<DateTimePicker>("dtpOnce").MinDate;
				Assert.Equal("Turnoff Master", ExecuteAndCloseMessageBox());
			});
		}

		[Fact]
		public void AtMomentMoreThanADayAheadShowsDays()
		{
			OnUiThread(() =>
			{
				Find<RadioButton>("rdoAt").Checked = true;
				// 26 hours ahead, less the seconds already elapsed, shows as 1 day and 1:59:5x.
				Find<DateTimePicker>("dtpOnce").Value = DateTime.Now.AddDays(1).AddHours(2);
				Execute();
				Assert.Matches(@"^1 Days, 1:59:5\d to Shut down$", Status());
			});
		}

		[Fact]
		public void DailyArmsForTodayOrTomorrowAndRegistersTheLogonStart()
		{
			OnUiThread(() =>
			{
				Find<RadioButton>("rdoDailyAt").Checked = true;
				Find<DateTimePicker>("dtpDaily").Value = DateTime.Now.AddMinutes(2);
				Execute();
				// Two minutes ahead today leaves between one and two full minutes, depending on
				// how the seconds fall.
				Assert.Matches(@"^0:[12]:\d+ to Shut down$", Status());
				// This is the command line that Program.Main checks for "/daily".
				Assert.Equal(Application.ExecutablePath + " /daily", Registry.CurrentUser.OpenSubKey(RunKey).GetValue("TurnOffMaster"));

				// Executing while armed cancels, and cancelling also removes the logon entry.
				Execute();
				Assert.Null(Registry.CurrentUser.OpenSubKey(RunKey).GetValue("TurnOffMaster"));

				Find<DateTimePicker>("dtpDaily").Value = DateTime.Now.AddMinutes(-2);
				Execute();
				// A daily time two minutes past is armed for tomorrow: 24 hours less 2 minutes
				// gives 23:58, or 23:57 once seconds have passed.
				Assert.Matches(@"^23:5[78]:\d+ to Shut down$", Status());
			});
		}

		[Fact]
		public void TheActionRunsWin32ShutdownOrTheSuspendState()
		{
			OnUiThread(() =>
			{
				Assert.Equal("Win32_OperatingSystem.Win32Shutdown Flags=12 Reserved=0", RunAction("Shut down", true));
				// After the action has run, frmMain records Running as the string "False".
				Assert.Equal("False", Registry.CurrentUser.OpenSubKey(ApplicationKey).GetValue("Running"));
				Assert.Equal("Win32_OperatingSystem.Win32Shutdown Flags=2 Reserved=0", RunAction("Restart", false));
				Assert.Equal("Win32_OperatingSystem.Win32Shutdown Flags=0 Reserved=0", RunAction("Log off", false));
				Assert.Equal("", RunAction("Hibernate", false));
			});
		}

		[Fact]
		public void WarningCountsDownAndCancelsTheOperation()
		{
			OnUiThread(() =>
			{
				Find<RadioButton>("rdoAt").Checked = true;
				// This moment lies inside the default warning time, so the warning is already open
				// when Execute returns.
				Find<DateTimePicker>("dtpOnce").Value = DateTime.Now.AddSeconds(30);
				Execute();
				frmWarning warning = OpenWarning();
				Assert.Matches(@"^0:0:[23]\d to Shut down\n\nIf you have any unsaved work, please save it now or click Cancel Operation to abort\.$", warning.lblWarning.Text);

				// Cancel Operation disarms the main form at its next tick.
				((Button)warning.Controls.Find("btnCancel", true)[0]).PerformClick();
				// The button only sets the cancel flag. The form disarms on its next tick, so the
				// test has to pump.
				Assert.True(Pump(() => Status() == "Ready", 3));
				Assert.Equal("&Execute", ExecuteItem().Text);
				Assert.True(Find<GroupBox>("grpAction").Enabled);
				// Arming again must not be undone by a leftover cancel request.
				ArmedAgainCountsDown();

				// The main window's Cancel closes the open warning and leaves no cancel request.
				warning = OpenWarning();
				// Here Execute acts as Cancel and closes the open warning itself.
				Execute();
				Assert.True(warning.IsDisposed);
				Assert.False(Utilities.IsWarningVisible);
				Assert.Equal("Ready", Status());
				ArmedAgainCountsDown();
			});
		}

		[Fact]
		public void MinimizingHidesTheWindowInTheTray()
		{
			OnUiThread(() =>
			{
				Form.WindowState = FormWindowState.Minimized;
				// The hiding happens in response to window messages, so the test pumps until it is
				// done.
				Assert.True(Pump(() => !Form.Visible, 5), "the window was not hidden");
				Assert.True(Form.niMain.Visible);
			});
		}

		[Fact]
		public void SettingsAreSavedOnCloseAndLoadedAtStart()
		{
			OnUiThread(() =>
			{
				Find<ComboBox>("cboAction").SelectedIndex = 1;
				Find<NumericUpDown>("nudHours").Value = 2;
				Find<NumericUpDown>("nudMinutes").Value = 15;
				Find<CheckBox>("chkForceShutdown").Checked = true;
				Find<NumericUpDown>("nudWarning").Value = 5;
				// Closing saves the settings. A form shown modelessly is also disposed when it
				// closes.
				Form.Close();

				// The new form reads the saved settings in its constructor, without being shown.
				Form = new frmMain();
				Assert.Equal("Restart", Find<ComboBox>("cboAction").Text);
				Assert.Equal(2, Find<NumericUpDown>("nudHours").Value);
				Assert.Equal(15, Find<NumericUpDown>("nudMinutes").Value);
				Assert.True(Find<CheckBox>("chkForceShutdown").Checked);
				Assert.Equal(5, Find<NumericUpDown>("nudWarning").Value);

				// A one-time moment that has passed is not restored.
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(ApplicationKey);
				rk.SetValue("WhenType", "At");
				rk.SetValue("Time", DateTime.Now.AddMinutes(-5));
				Form.Dispose();
				Form = new frmMain();
				Assert.True(Find<RadioButton>("rdoAt").Checked);
				// The moment that has passed is replaced by one no earlier than about now.
				Assert.True(Find<DateTimePicker>("dtpOnce").Value > DateTime.Now.AddMinutes(-1));
			});
		}

		[Fact]
		public void LogonStartWithDailyArmsAndWaitsInTheTray()
		{
			OnUiThread(() =>
			{
				// Program.Main builds its own frmMain, so the one from OnUiThread is disposed
				// first.
				Form.Dispose();
				Registry.CurrentUser.CreateSubKey(ApplicationKey).SetValue("WhenType", "Daily");
				string openForms = null;
				object runValue = null;
				EventHandler idle = null;
				// This handler runs once Main's message loop goes idle. It removes itself so that
				// it runs only once, records the state, and then ends the Application.Run() inside
				// Main.
				idle = (sender, e) =>
				{
					Application.Idle -= idle;
					runValue = Registry.CurrentUser.OpenSubKey(RunKey).GetValue("TurnOffMaster");
					openForms = "";
					foreach (System.Windows.Forms.Form open in Application.OpenForms)
					{
						openForms += open.GetType().FullName + " ";
					}
					Application.Exit();
				};
				Application.Idle += idle;

				// Calls Program.Main on this thread with "/daily". The call blocks until the idle
				// handler exits the loop.
				typeof(frmMain).Assembly.EntryPoint.Invoke(null, new object[] { new string[] { "/daily" } });

				// Armed in daily mode, no window shown, only the tray icon's balloon.
				Assert.Equal(Application.ExecutablePath + " /daily", runValue);
				// Only the balloon window is open, with the trailing space coming from the
				// concatenation. The main window itself stays hidden.
				Assert.Equal("System.Windows.Forms.NotifyIcon+BalloonWindow ", openForms);
			});
		}

		[Fact]
		public void AboutShowsTheProductNameAndVersion()
		{
			OnUiThread(() =>
			{
				string shown = null;
				// This must be registered before the click, because the click blocks while the
				// dialog is shown.
				OnNextDialog(dialog =>
				{
					shown = dialog.Controls.Find("lblProduct", true)[0].Text;
					((Button)dialog.Controls.Find("btnOK", true)[0]).PerformClick();
				});
				MenuItem("helpToolStripMenuItem", "aboutToolStripMenuItem").PerformClick();

				// Application.ProductVersion reports this same attribute.
				string version = typeof(frmMain).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion;
				Assert.Equal("Turnoff Master\nVersion " + version, shown);
			});
		}

		[Fact]
		public void ExitEndsTheProgramAndSavesTheSettings()
		{
			OnUiThread(() =>
			{
				MenuItem("actionToolStripMenuItem", "exitToolStripMenuItem").PerformClick();
				Assert.True(Form.IsDisposed);
				// "After" is the default mode, saved on exit.
				Assert.Equal("After", Registry.CurrentUser.OpenSubKey(ApplicationKey).GetValue("WhenType"));
			});
		}

		#region helpers
		/// <summary>
		/// Runs a test with a shown frmMain, from cleared settings, on the one UI thread that all
		/// tests share, as the forms of a program share its thread.
		/// </summary>
		private void OnUiThread(Action test)
		{
			// The failure is captured here so that it can be rethrown on the waiting xUnit thread.
			Exception failure = null;
			using (ManualResetEvent done = new ManualResetEvent(false))
			{
				UiThread.Add(() =>
				{
					try
					{
						// With false, a missing key does not throw.
						Registry.CurrentUser.DeleteSubKeyTree(ApplicationKey, false);
						// A previous test can leave these static flags set.
						Utilities.IsWarningVisible = false;
						Utilities.IsOperationCancelled = false;
						Form = new frmMain();
						Form.Show();
						// Lets the newly shown form handle its pending messages before the test
						// touches it.
						Application.DoEvents();
						test();
					}
					catch (Exception e)
					{
						failure = e;
					}
					finally
					{
						// The forms are copied first, because disposing a form removes it from
						// OpenForms during the loop.
						foreach (System.Windows.Forms.Form open in new System.Collections.ArrayList(Application.OpenForms))
						{
							open.Dispose();
						}
						// The current form may be hidden or replaced, and therefore missing from
						// OpenForms, so it is disposed here as well.
						Form.Dispose();
						// This is set in finally so that the waiting thread always wakes, even
						// after a failure.
						done.Set();
					}
				});
				done.WaitOne();
			}
			if (failure != null)
			{
				// Wrapping the failure keeps the original exception as the inner exception.
				throw new Exception(failure.Message, failure);
			}
		}

		private static BlockingCollection<Action> StartUiThread()
		{
			BlockingCollection<Action> work = new BlockingCollection<Action>();
			// The thread blocks on the queue for its whole life. It is a background thread, so it
			// does not keep the process running.
			Thread thread = new Thread(() =>
			{
				foreach (Action action in work.GetConsumingEnumerable())
				{
					action();
				}
			});
			thread.IsBackground = true;
			// WinForms needs an STA thread, and the apartment must be set before Start.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			return work;
		}

		private T Find<T>(string name) where T : Control
		{
			// The search is recursive. When no control has the name, indexing [0] throws.
			return (T)Form.Controls.Find(name, true)[0];
		}

		private ToolStripMenuItem MenuItem(string menu, string item)
		{
			// Menus and their items are found by their Name keys.
			return (ToolStripMenuItem)((ToolStripMenuItem)Form.MainMenuStrip.Items[menu]).DropDownItems[item];
		}

		private string Status()
		{
			return Find<StatusStrip>("stbMain").Items["stbStatus"].Text;
		}

		private ToolStripMenuItem ExecuteItem()
		{
			return MenuItem("actionToolStripMenuItem", "executeToolStripMenuItem");
		}

		private void Execute()
		{
			ExecuteItem().PerformClick();
		}

		/// <summary>
		/// Pumps messages every 20 ms so that timers tick until the condition holds or the time
		/// runs out. The final check counts a condition that is met at the deadline.
		/// </summary>
		private static bool Pump(Func<bool> done, double seconds)
		{
			DateTime until = DateTime.Now.AddSeconds(seconds);
			while (!done() && DateTime.Now < until)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return done();
		}

		/// <summary>
		/// Hands the next modal dialog to the given action, from a timer that ticks in its loop.
		/// </summary>
		private void OnNextDialog(Action<System.Windows.Forms.Form> act)
		{
			// A WinForms timer also ticks inside the nested loop of a modal dialog, so the action
			// runs while the caller is blocked in it.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += (sender, e) =>
			{
				foreach (System.Windows.Forms.Form open in Application.OpenForms)
				{
					if (open != Form && open.Modal)
					{
						// The timer is disposed before acting, so the action runs on one dialog
						// only.
						timer.Dispose();
						act(open);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Execute that is refused: returns the message box's caption, and nothing is armed.
		/// </summary>
		private string ExecuteAndCloseMessageBox()
		{
			string caption = null;
			OnNextDialog(dialog =>
			{
				caption = dialog.Text;
				dialog.Close();
			});
			// This blocks until the callback closes the message box.
			Execute();
			Assert.Equal("Ready", Status());
			Assert.Equal("&Execute", ExecuteItem().Text);
			return caption;
		}

		/// <summary>
		/// Arms the action a moment a second ahead and returns what the stand-in of
		/// System.Management printed when the time came.
		/// </summary>
		private string RunAction(string action, bool force)
		{
			Find<ComboBox>("cboAction").SelectedItem = action;
			Find<CheckBox>("chkForceShutdown").Checked = force;
			Find<RadioButton>("rdoAt").Checked = true;
			Find<DateTimePicker>("dtpOnce").Value = DateTime.Now.AddSeconds(1);

			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try
			{
				Execute();
				// Waits up to 4 seconds for the action to fire and the status to return to Ready.
				Assert.True(Pump(() => Status() == "Ready", 4));
			}
			finally
			{
				Console.SetOut(console);
			}
			Assert.False(Utilities.IsWarningVisible);
			Assert.True(Find<GroupBox>("grpAction").Enabled);
			// Trim drops the newline that WriteLine adds, so an empty result stays "".
			return output.ToString().Trim();
		}

		private frmWarning OpenWarning()
		{
			foreach (System.Windows.Forms.Form open in Application.OpenForms)
			{
				if (open is frmWarning)
				{
					// Every lookup also checks that the warning stays on top.
					Assert.True(open.TopMost);
					return (frmWarning)open;
				}
			}
			// The caller expects the warning to be open already.
			throw new Exception("the warning is not open");
		}

		private void ArmedAgainCountsDown()
		{
			Execute();
			// 1.2 seconds covers at least one tick of the per-second timer. Pump returns false if
			// the form is still not Ready, which is the expected outcome here.
			Assert.False(Pump(() => Status() == "Ready", 1.2), "disarmed at the first tick");
			Assert.Equal("&Cancel", ExecuteItem().Text);
		}
		#endregion
	}
}
