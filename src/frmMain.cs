/*
 * Main window of a scheduler that shuts down, restarts, logs off, hibernates or sleeps the machine
 * at a chosen moment. The moment is set as a delay, a fixed date and time, or a daily time of day.
 * The Execute/Cancel command toggles scheduling by checking its own menu text, fixes
 * TimeToExecute, and starts a one-second timer. Each tick updates a countdown, may open a warning
 * window, and runs ExecuteAction once the time has passed. Settings are kept under a per-user
 * registry key, read in the constructor and written when the form closes. The daily mode also adds
 * a Run entry so the program starts with the "/daily" argument.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Management; 
using Microsoft.Win32;
using System.Threading;


namespace TurnoffMaster
{

	/// <summary>
	/// A single instance holds the schedule; the warning window and the visible and cancelled flags
	/// in Utilities are shared with it.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		#region "Members"
		/// <summary>
		/// Per-user registry subkey that holds the saved settings and the "Running" value.
		/// </summary>
		private string ApplicationKey = @"Software\TurnoffMaster";
		/// <summary>
		/// Target moment, computed when scheduling starts; it is compared with DateTime.Now on
		/// every tick.
		/// </summary>
		private DateTime TimeToExecute;

		/// <summary>
		/// Set only when the tick handler opens a warning; use it only while
		/// Utilities.IsWarningVisible is true.
		/// </summary>
		frmWarning FrmWarning;
        /// <summary>
        /// Holds the saved "WhenType" ("At", "Daily" or, by default, "After"), filled by
        /// LoadSettings.
        /// </summary>
        public string StartupAction;
		#endregion

		public frmMain()
		{
			InitializeComponent();
			niMain.Icon = this.Icon;

			// The picker range must be set before LoadSettings, because a past saved time is
			// replaced with MinDate.
			dtpOnce.MinDate = System.DateTime.Now;
			dtpOnce.MaxDate = System.DateTime.Now.AddYears(1);

			LoadSettings();
		}

		private void frmMain_Resize(object sender, System.EventArgs e)
		{
			// Minimizing hides the window and leaves only the tray icon; any other size state
			// hides the icon again.
			if (WindowState == FormWindowState.Minimized) 
			{
				Hide();
				niMain.Visible = true;
			}
			else 
			{
				niMain.Visible = false;
			}		
		}

		private void niMain_Click(object sender, System.EventArgs e)
		{
			this.Show();
			this.WindowState = FormWindowState.Normal;
		}

		private void niMain_BalloonTipClicked(object sender, System.EventArgs e)
		{
			this.Show();
			this.WindowState = FormWindowState.Normal;
		}

		private bool ExecuteAction()
		{
			// A warning still open is cancelled through its own button handler before the action
			// runs.
			if (Utilities.IsWarningVisible ) 
			{
				FrmWarning.btnCancel_Click(null, null);
				Utilities.IsWarningVisible = false;

			}

			grpAction.Enabled = true;
			executeToolStripMenuItem.Text = "&Execute";
			tmrExecute.Enabled = false;

			stbStatus.Text = "Executing...";

			if (cboAction.SelectedItem.ToString() == "Shut down" || cboAction.SelectedItem.ToString() == "Restart"
				|| cboAction.SelectedItem.ToString() == "Log off")
			{
				// CreateSubKey opens the key, or creates it when it is absent, so the "Running"
				// write cannot fail for a missing key.
				RegistryKey rk = Registry.CurrentUser.CreateSubKey(ApplicationKey);

				rk.SetValue("Running", false);
				rk.Close();
				
				ManagementClass mc = new ManagementClass("Win32_OperatingSystem");
				mc.Scope.Options.EnablePrivileges = true;
				
				ManagementBaseObject methodParams = mc.GetMethodParameters("Win32Shutdown");
				
				// Flags come from the combo text: Shut down is 8, Restart is 2 and Log off is 0.
				// Force adds 4, so a forced Restart sends 6.
				int flags = 0; 

				if(cboAction.SelectedItem.ToString() == "Shut down")
				{
					flags = 8; 
				}
				else if (cboAction.SelectedItem.ToString()  == "Restart")
				{
					flags = 2; 
				}
				else if(cboAction.SelectedItem.ToString()  == "Log off")
				{
					flags = 0;
				}

				if(chkForceShutdown.Checked)
					flags += 4;

				methodParams["Flags"] = flags;
				methodParams["Reserved"] = "0";

				// Win32Shutdown is invoked on each operating system instance that WMI returns;
				// privileges were enabled on the scope above.
				foreach (ManagementObject mo in mc.GetInstances())
				{
					mo.InvokeMethod("Win32Shutdown", methodParams, null);
					mo.Dispose();
				}

				methodParams.Dispose();
				mc.Dispose();
			}
			else
			{
				// Hibernate and Sleep go through SetSuspendState, passing the force and no-wakeup
				// boxes as its two flags.
				if (cboAction.SelectedItem.ToString() == "Hibernate")
				{
					Application.SetSuspendState(PowerState.Hibernate, chkForceShutdown.Checked, chkDisableWakeup.Checked);
				}

				if (cboAction.SelectedItem.ToString() == "Sleep")
				{
					Application.SetSuspendState(PowerState.Suspend, chkForceShutdown.Checked, chkDisableWakeup.Checked);
				}
			}

			stbStatus.Text = "Ready";

			// The result is true on every path that returns, so callers cannot detect failure from
			// it.
			return true;
		}

		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void executeToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (Utilities.IsWarningVisible)
			{
				FrmWarning.btnCancel_Click(sender, e);
			}

			// The menu text doubles as the state: "&Execute" means idle and "&Cancel" means a
			// countdown is running.
			if (executeToolStripMenuItem.Text == "&Execute")
			{
				if (rdoAfter.Checked)
				{
					// A zero delay is refused, and the method returns without touching the timer.
					if (nudHours.Value == 0 && nudMinutes.Value == 0)
					{
						MessageBox.Show("Invalid action time settings", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}

					TimeToExecute = System.DateTime.Now.AddHours(System.Convert.ToDouble(nudHours.Value));
					TimeToExecute = TimeToExecute.AddMinutes(System.Convert.ToDouble(nudMinutes.Value));

					// One-off modes remove any Run entry left by an earlier daily schedule;
					// passing false makes a missing value harmless.
					using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true))
						rk.DeleteValue("TurnOffMaster", false);
				}
				else if (rdoAt.Checked)
				{
					if (DateTime.Now > dtpOnce.Value)
					{
						MessageBox.Show("Invalid action time settings", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}

					TimeToExecute = dtpOnce.Value;
					using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true))
						rk.DeleteValue("TurnOffMaster", false);
				}
				else if (rdoDailyAt.Checked)
				{
					// Moves now to today's chosen hour and minute, keeping the current seconds.
					// For example, at 14:30 with 09:15 chosen, it adds -5 h and -15 min to get
					// 09:15 today, which has passed, so it adds a day.
					TimeToExecute = DateTime.Now;
					TimeToExecute = TimeToExecute.AddHours(dtpDaily.Value.Hour - DateTime.Now.Hour);
					TimeToExecute = TimeToExecute.AddMinutes(dtpDaily.Value.Minute - DateTime.Now.Minute);

					if (TimeToExecute <= DateTime.Now)
					{
						TimeToExecute = TimeToExecute.AddDays(1);
					}

					RegistryKey rk = Registry.CurrentUser.OpenSubKey (@"Software\Microsoft\Windows\CurrentVersion\Run", true);
					rk.SetValue("TurnOffMaster", Application.ExecutablePath + " /daily");
					rk.Close();
				}

				grpAction.Enabled = false;
				executeToolStripMenuItem.Text = "&Cancel";
				tmrExecute.Enabled = true;

				// Calling the tick at once shows the countdown and, if the time has already
				// passed, acts without waiting a second.
				tmrExecute_Tick(sender, e);
			}
			else
			{
				grpAction.Enabled = true;
				executeToolStripMenuItem.Text = "&Execute";
				tmrExecute.Enabled = false;
				stbStatus.Text = "Ready";

				using (RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true))
					rk.DeleteValue("TurnOffMaster", false);
			}

			// Keeps the toolbar tooltip in step with the menu text, with the mnemonic "&" removed.
			tsbExecute.ToolTipText = executeToolStripMenuItem.Text.Replace("&", "");
		}

		/// <summary>
		/// Toolbar button and menu item share one handler, so both toggle the same state.
		/// </summary>
		public void tsbExecute_Click(object sender, System.EventArgs e)
		{
			executeToolStripMenuItem_Click(sender, e);
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			AboutForm frm = new AboutForm();
			frm.ShowDialog();	
		}

		private void tsbHelp_Click(object sender, System.EventArgs e)
		{
			viewHelpToolStripMenuItem_Click(sender, e);

		}

		private void tmrExecute_Tick(object sender, System.EventArgs e)
		{
			// A cancel request is handled by calling the toggle while its text is "&Cancel", which
			// stops the timer and clears the Run entry.
			if (Utilities.IsOperationCancelled)
			{
				Utilities.IsOperationCancelled = false;
				executeToolStripMenuItem_Click(sender, e);
				return;
			}

			// The timer is stopped before the action, so a slow action cannot let a later tick run
			// it twice.
			if (TimeToExecute <= DateTime.Now)
			{
				tmrExecute.Enabled = false;
				stbStatus.Text = "Ready";
				ExecuteAction();
				return;
			}

			TimeSpan ts = TimeToExecute.Subtract(DateTime.Now);
			
			if (ts.Days > 0 )
			    stbStatus.Text = Convert.ToString(ts.Days) + " Days, " + ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds + " to " + cboAction.SelectedItem.ToString();
			else
			    stbStatus.Text = ts.Hours + ":" + ts.Minutes + ":" + ts.Seconds + " to " + cboAction.SelectedItem.ToString();

			// The warning opens once the whole minutes left are within the warning setting minus
			// one. With a setting of 5, 4 minutes 59 seconds gives 4, which is at most 4, so the
			// window opens.
			if ((Utilities.IsWarningVisible == false) && (chkShowWarning.Checked == true) && ((int)ts.TotalMinutes <= (nudWarning.Value - 1)))
			{
				FrmWarning = new frmWarning();
				FrmWarning.Show();
				Utilities.IsWarningVisible = true;
			}

			// While the warning is open, its text repeats the countdown on every tick.
			if (Utilities.IsWarningVisible)
			{
				FrmWarning.lblWarning.Text = stbStatus.Text +  "\n\nIf you have any unsaved work, please save it now or click Cancel Operation to abort.";			
			}			
		}

		private void nudMinutes_ValueChanged(object sender, System.EventArgs e)
		{
			// A 0 h 0 min delay is pushed back to one minute; only a change to the minutes field
			// triggers this check.
			if ((nudHours.Value == 0) &&
				(nudMinutes.Value == 0))
			{
				nudMinutes.Value = 1;
			}
		}

		private void nudHours_ValueChanged(object sender, System.EventArgs e)
		{

		}

		private void dtpOnce_ValueChanged(object sender, System.EventArgs e)
		{
		}

		private void dtpDaily_ValueChanged(object sender, System.EventArgs e)
		{
		}

		private void SaveSettings()
		{
			// The delay is stored as total minutes, so 1 h 30 min is saved as 90.
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(ApplicationKey);

			rk.SetValue("Action", cboAction.SelectedIndex);

			if (rdoAfter.Checked)
			{
				rk.SetValue("WhenType", "After");
				rk.SetValue("After", (nudHours.Value * 60) + nudMinutes.Value);
			}
			else if (rdoAt.Checked)
			{
				rk.SetValue("WhenType", "At");
				// The At and Daily modes share the "Time" value; WhenType tells LoadSettings how
				// to read it.
				rk.SetValue("Time", dtpOnce.Value);
			}
			else if (rdoDailyAt.Checked)
			{
				rk.SetValue("WhenType", "Daily");
				rk.SetValue("Time", dtpDaily.Value);
			}

			rk.SetValue("Force", chkForceShutdown.Checked);
			rk.SetValue("Warning", chkShowWarning.Checked);
			rk.SetValue("WarningTime", nudWarning.Value);
			rk.SetValue("NoWakeup", chkDisableWakeup.Checked);
			rk.Close();
		}

	    public void LoadSettings()
		{
			// OpenSubKey returns null on a first run, and the else branch then falls back to the
			// first action and the delay mode.
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(ApplicationKey);

			if (rk != null)
			{
				cboAction.SelectedIndex = Convert.ToInt16(rk.GetValue("Action", 0));
				
				StartupAction = rk.GetValue("WhenType", "After").ToString();
				if (StartupAction == "At")
				{
					rdoAt.Checked = true;

					DateTime timeToSet = Convert.ToDateTime(rk.GetValue("Time", System.DateTime.Now));

					// A stored one-off time already in the past is replaced with the picker's
					// minimum, which is the time the form was built.
					if (timeToSet > System.DateTime.Now)
					{
						dtpOnce.Value = timeToSet;
					}
					else
					{
						dtpOnce.Value = dtpOnce.MinDate;
					}
				}
				else if (StartupAction == "Daily")
				{
					rdoDailyAt.Checked = true;
					dtpDaily.Value = Convert.ToDateTime(rk.GetValue("Time", System.DateTime.Now));

				}
				else
				{
					rdoAfter.Checked = true;
					// Splits the saved total back into fields: 90 gives 1 hour and 30 minutes. A
					// missing value gives 30 minutes.
					int minutes = Convert.ToInt16(rk.GetValue("After", 30));
					nudHours.Value = minutes / 60;
					nudMinutes.Value = minutes % 60;
				}

				chkForceShutdown.Checked = Convert.ToBoolean(rk.GetValue("Force", false));
				chkShowWarning.Checked = Convert.ToBoolean(rk.GetValue("Warning", true));
				nudWarning.Value = Convert.ToInt16(rk.GetValue("WarningTime", 1));
				chkDisableWakeup.Checked  = Convert.ToBoolean(rk.GetValue("NoWakeup", false));
				rk.Close();
				
			}
			else
			{
				cboAction.SelectedIndex = 0;
				rdoAfter.Checked = true;
			}
		}

		private void frmMain_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			// Settings are saved before Application.Exit, so closing through any path keeps the
			// last choices.
			SaveSettings();
			Application.Exit();
		}

		/// <summary>
		/// Focusing a time control selects its radio button, so editing a value also picks its
		/// mode.
		/// </summary>
		private void dtpOnce_Enter(object sender, System.EventArgs e)
		{
			rdoAt.Checked = true;
		}

		private void nudHours_Enter(object sender, System.EventArgs e)
		{
			rdoAfter.Checked = true;
		}

		private void nudMinutes_Enter(object sender, System.EventArgs e)
		{
			rdoAfter.Checked = true;
		}

		private void dtpDaily_Enter(object sender, System.EventArgs e)
		{
			rdoDailyAt.Checked = true;
		}

		private void niMain_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The tray tooltip shows the current status text when the pointer passes over the
			// icon.
			niMain.Text = "Turnoff Master: " + stbMain.Items["stbStatus"].Text;
		}

		private void viewHelpToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Process.Start hands the address to the system's default handler, usually the
			// browser.
			Process.Start("http://software.vendor.example/turnoff-master/help/");
		}

		private void homepageToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Process.Start("http://software.vendor.example/turnoff-master/");

		}

		private void moreApplicationToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Process.Start("http://software.vendor.example");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the managed path disposes the components container, which owns the timer and
			// the tray icon.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.grpAction = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.cboAction = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.nudMinutes = new System.Windows.Forms.NumericUpDown();
			this.nudHours = new System.Windows.Forms.NumericUpDown();
			this.dtpDaily = new System.Windows.Forms.DateTimePicker();
			this.rdoDailyAt = new System.Windows.Forms.RadioButton();
			this.dtpOnce = new System.Windows.Forms.DateTimePicker();
			this.rdoAt = new System.Windows.Forms.RadioButton();
			this.rdoAfter = new System.Windows.Forms.RadioButton();
			this.tmrExecute = new System.Windows.Forms.Timer(this.components);
			this.grpOptions = new System.Windows.Forms.GroupBox();
			this.chkDisableWakeup = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.nudWarning = new System.Windows.Forms.NumericUpDown();
			this.chkShowWarning = new System.Windows.Forms.CheckBox();
			this.chkForceShutdown = new System.Windows.Forms.CheckBox();
			this.actionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.executeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.homepageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.moreApplicationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.msMain = new System.Windows.Forms.MenuStrip();
			this.tsMain = new System.Windows.Forms.ToolStrip();
			this.tsbExecute = new System.Windows.Forms.ToolStripButton();
			this.tsbHelp = new System.Windows.Forms.ToolStripButton();
			this.stbMain = new System.Windows.Forms.StatusStrip();
			this.stbStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.niMain = new System.Windows.Forms.NotifyIcon(this.components);
			this.grpAction.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHours)).BeginInit();
			this.grpOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudWarning)).BeginInit();
			this.msMain.SuspendLayout();
			this.tsMain.SuspendLayout();
			this.stbMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// grpAction
			// 
			this.grpAction.Controls.Add(this.label4);
			this.grpAction.Controls.Add(this.cboAction);
			this.grpAction.Controls.Add(this.label2);
			this.grpAction.Controls.Add(this.label1);
			this.grpAction.Controls.Add(this.nudMinutes);
			this.grpAction.Controls.Add(this.nudHours);
			this.grpAction.Controls.Add(this.dtpDaily);
			this.grpAction.Controls.Add(this.rdoDailyAt);
			this.grpAction.Controls.Add(this.dtpOnce);
			this.grpAction.Controls.Add(this.rdoAt);
			this.grpAction.Controls.Add(this.rdoAfter);
			resources.ApplyResources(this.grpAction, "grpAction");
			this.grpAction.Name = "grpAction";
			this.grpAction.TabStop = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// cboAction
			// 
			this.cboAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboAction.FormattingEnabled = true;
			this.cboAction.Items.AddRange(new object[] {
            resources.GetString("cboAction.Items"),
            resources.GetString("cboAction.Items1"),
            resources.GetString("cboAction.Items2"),
            resources.GetString("cboAction.Items3"),
            resources.GetString("cboAction.Items4")});
			resources.ApplyResources(this.cboAction, "cboAction");
			this.cboAction.Name = "cboAction";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// nudMinutes
			// 
			resources.ApplyResources(this.nudMinutes, "nudMinutes");
			this.nudMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.nudMinutes.Name = "nudMinutes";
			this.nudMinutes.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
			this.nudMinutes.ValueChanged += new System.EventHandler(this.nudMinutes_ValueChanged);
			this.nudMinutes.Enter += new System.EventHandler(this.nudMinutes_Enter);
			// 
			// nudHours
			// 
			resources.ApplyResources(this.nudHours, "nudHours");
			this.nudHours.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.nudHours.Name = "nudHours";
			this.nudHours.Enter += new System.EventHandler(this.nudHours_Enter);
			// 
			// dtpDaily
			// 
			resources.ApplyResources(this.dtpDaily, "dtpDaily");
			this.dtpDaily.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDaily.Name = "dtpDaily";
			this.dtpDaily.ShowUpDown = true;
			this.dtpDaily.Enter += new System.EventHandler(this.dtpDaily_Enter);
			// 
			// rdoDailyAt
			// 
			resources.ApplyResources(this.rdoDailyAt, "rdoDailyAt");
			this.rdoDailyAt.Name = "rdoDailyAt";
			this.rdoDailyAt.UseVisualStyleBackColor = true;
			// 
			// dtpOnce
			// 
			resources.ApplyResources(this.dtpOnce, "dtpOnce");
			this.dtpOnce.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpOnce.Name = "dtpOnce";
			this.dtpOnce.Enter += new System.EventHandler(this.dtpOnce_Enter);
			// 
			// rdoAt
			// 
			resources.ApplyResources(this.rdoAt, "rdoAt");
			this.rdoAt.Name = "rdoAt";
			this.rdoAt.UseVisualStyleBackColor = true;
			// 
			// rdoAfter
			// 
			resources.ApplyResources(this.rdoAfter, "rdoAfter");
			this.rdoAfter.Checked = true;
			this.rdoAfter.Name = "rdoAfter";
			this.rdoAfter.TabStop = true;
			this.rdoAfter.UseVisualStyleBackColor = true;
			// 
			// tmrExecute
			// 
			this.tmrExecute.Interval = 1000;
			this.tmrExecute.Tick += new System.EventHandler(this.tmrExecute_Tick);
			// 
			// grpOptions
			// 
			this.grpOptions.Controls.Add(this.chkDisableWakeup);
			this.grpOptions.Controls.Add(this.label3);
			this.grpOptions.Controls.Add(this.nudWarning);
			this.grpOptions.Controls.Add(this.chkShowWarning);
			this.grpOptions.Controls.Add(this.chkForceShutdown);
			resources.ApplyResources(this.grpOptions, "grpOptions");
			this.grpOptions.Name = "grpOptions";
			this.grpOptions.TabStop = false;
			// 
			// chkDisableWakeup
			// 
			resources.ApplyResources(this.chkDisableWakeup, "chkDisableWakeup");
			this.chkDisableWakeup.Name = "chkDisableWakeup";
			this.chkDisableWakeup.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// nudWarning
			// 
			resources.ApplyResources(this.nudWarning, "nudWarning");
			this.nudWarning.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.nudWarning.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.nudWarning.Name = "nudWarning";
			this.nudWarning.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// chkShowWarning
			// 
			resources.ApplyResources(this.chkShowWarning, "chkShowWarning");
			this.chkShowWarning.Checked = true;
			this.chkShowWarning.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowWarning.Name = "chkShowWarning";
			this.chkShowWarning.UseVisualStyleBackColor = true;
			// 
			// chkForceShutdown
			// 
			resources.ApplyResources(this.chkForceShutdown, "chkForceShutdown");
			this.chkForceShutdown.Name = "chkForceShutdown";
			this.chkForceShutdown.UseVisualStyleBackColor = true;
			// 
			// actionToolStripMenuItem
			// 
			this.actionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.executeToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
			this.actionToolStripMenuItem.Name = "actionToolStripMenuItem";
			resources.ApplyResources(this.actionToolStripMenuItem, "actionToolStripMenuItem");
			// 
			// executeToolStripMenuItem
			// 
			this.executeToolStripMenuItem.Name = "executeToolStripMenuItem";
			resources.ApplyResources(this.executeToolStripMenuItem, "executeToolStripMenuItem");
			this.executeToolStripMenuItem.Click += new System.EventHandler(this.executeToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.viewHelpToolStripMenuItem,
            this.homepageToolStripMenuItem,
            this.moreApplicationToolStripMenuItem,
            this.toolStripSeparator2,
            this.aboutToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
			// 
			// viewHelpToolStripMenuItem
			// 
			this.viewHelpToolStripMenuItem.Name = "viewHelpToolStripMenuItem";
			resources.ApplyResources(this.viewHelpToolStripMenuItem, "viewHelpToolStripMenuItem");
			this.viewHelpToolStripMenuItem.Click += new System.EventHandler(this.viewHelpToolStripMenuItem_Click);
			// 
			// homepageToolStripMenuItem
			// 
			this.homepageToolStripMenuItem.Name = "homepageToolStripMenuItem";
			resources.ApplyResources(this.homepageToolStripMenuItem, "homepageToolStripMenuItem");
			this.homepageToolStripMenuItem.Click += new System.EventHandler(this.homepageToolStripMenuItem_Click);
			// 
			// moreApplicationToolStripMenuItem
			// 
			this.moreApplicationToolStripMenuItem.Name = "moreApplicationToolStripMenuItem";
			resources.ApplyResources(this.moreApplicationToolStripMenuItem, "moreApplicationToolStripMenuItem");
			this.moreApplicationToolStripMenuItem.Click += new System.EventHandler(this.moreApplicationToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// msMain
			// 
			this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actionToolStripMenuItem,
            this.helpToolStripMenuItem});
			resources.ApplyResources(this.msMain, "msMain");
			this.msMain.Name = "msMain";
			// 
			// tsMain
			// 
			this.tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbExecute,
            this.tsbHelp});
			resources.ApplyResources(this.tsMain, "tsMain");
			this.tsMain.Name = "tsMain";
			// 
			// tsbExecute
			// 
			this.tsbExecute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbExecute, "tsbExecute");
			this.tsbExecute.Name = "tsbExecute";
			this.tsbExecute.Click += new System.EventHandler(this.tsbExecute_Click);
			// 
			// tsbHelp
			// 
			this.tsbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.tsbHelp, "tsbHelp");
			this.tsbHelp.Name = "tsbHelp";
			this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
			// 
			// stbMain
			// 
			this.stbMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stbStatus});
			resources.ApplyResources(this.stbMain, "stbMain");
			this.stbMain.Name = "stbMain";
			this.stbMain.SizingGrip = false;
			// 
			// stbStatus
			// 
			this.stbStatus.Name = "stbStatus";
			resources.ApplyResources(this.stbStatus, "stbStatus");
			// 
			// niMain
			// 
			resources.ApplyResources(this.niMain, "niMain");
			this.niMain.BalloonTipClicked += new System.EventHandler(this.niMain_BalloonTipClicked);
			this.niMain.Click += new System.EventHandler(this.niMain_Click);
			this.niMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.niMain_MouseMove);
			// 
			// frmMain
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tsMain);
			this.Controls.Add(this.stbMain);
			this.Controls.Add(this.grpOptions);
			this.Controls.Add(this.grpAction);
			this.Controls.Add(this.msMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MainMenuStrip = this.msMain;
			this.MaximizeBox = false;
			this.Name = "frmMain";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.grpAction.ResumeLayout(false);
			this.grpAction.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudHours)).EndInit();
			this.grpOptions.ResumeLayout(false);
			this.grpOptions.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudWarning)).EndInit();
			this.msMain.ResumeLayout(false);
			this.msMain.PerformLayout();
			this.tsMain.ResumeLayout(false);
			this.tsMain.PerformLayout();
			this.stbMain.ResumeLayout(false);
			this.stbMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

        #region members
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox grpAction;
        private System.Windows.Forms.RadioButton rdoAfter;
        private System.Windows.Forms.RadioButton rdoAt;
        /// <summary>
        /// Its tick is set to 1000 ms in InitializeComponent, so the countdown and the checks run
        /// once a second.
        /// </summary>
        private System.Windows.Forms.Timer tmrExecute;
        private System.Windows.Forms.RadioButton rdoDailyAt;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudMinutes;
        private System.Windows.Forms.NumericUpDown nudHours;
        private System.Windows.Forms.DateTimePicker dtpDaily;
        private System.Windows.Forms.DateTimePicker dtpOnce;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.CheckBox chkShowWarning;
        private System.Windows.Forms.CheckBox chkForceShutdown;
        private System.Windows.Forms.NumericUpDown nudWarning;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolStripMenuItem actionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem executeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStrip tsMain;
        private System.Windows.Forms.ToolStripButton tsbHelp;
        private System.Windows.Forms.StatusStrip stbMain;
        private System.Windows.Forms.ToolStripButton tsbExecute;
        /// <summary>
        /// Public, unlike the other controls, so code outside this form can reach the tray icon.
        /// </summary>
        public System.Windows.Forms.NotifyIcon niMain;
        private System.Windows.Forms.ToolStripStatusLabel stbStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboAction;
        private System.Windows.Forms.CheckBox chkDisableWakeup;
		private System.Windows.Forms.ToolStripMenuItem viewHelpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem homepageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moreApplicationToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        #endregion
    }
}
