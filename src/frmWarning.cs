using System;
using System.Windows.Forms;

namespace TurnoffMaster
{
	/// <summary>
	/// The warning that frmMain opens before the action, on top of other windows. frmMain fills
	/// lblWarning every second, and the window closes only through its Cancel Operation button.
	/// </summary>
	public class frmWarning : System.Windows.Forms.Form
	{
		public frmWarning()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Only the user's click on Cancel Operation raises the cancel request, which frmMain's next
		/// tick routes to its Execute/Cancel handler. frmMain calls this itself with another sender
		/// just to close the warning.
		/// </summary>
		public void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (sender == btnCancel)
			{
				Utilities.IsOperationCancelled = true;
			}

			Utilities.IsWarningVisible = false;
			Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblWarning = new System.Windows.Forms.Label();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblWarning
			// 
			this.lblWarning.Location = new System.Drawing.Point(12, 12);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(320, 80);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(112, 100);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(120, 25);
			this.btnCancel.Text = "Cancel Operation";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmWarning
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			// The text comes before the size: without a control box, Mono leaves room for the
			// caption only when the form already has a text.
			this.Text = "Turnoff Master";
			this.ClientSize = new System.Drawing.Size(344, 137);
			this.ControlBox = false;
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.lblWarning);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "frmWarning";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion

		#region members
		private System.ComponentModel.IContainer components = null;

		public System.Windows.Forms.Label lblWarning;
		private System.Windows.Forms.Button btnCancel;
		#endregion
	}
}
