/*
 * Shows a fixed-size About box with the application's product name and version above an OK button.
 * The constructor builds the controls and then fills the label from Application properties. OK is
 * the accept button and closes the box with DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace TurnoffMaster
{
	/// <summary>
	/// Help -> About: the product's name and version.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		public AboutForm()
		{
			InitializeComponent();
			// This runs after InitializeComponent, which creates the label. The newline puts the
			// version on a second line, which the label's MiddleCenter alignment centres.
			lblProduct.Text = Application.ProductName + "\nVersion " + Application.ProductVersion;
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
			this.lblProduct = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblProduct
			// 
			this.lblProduct.Location = new System.Drawing.Point(12, 12);
			this.lblProduct.Name = "lblProduct";
			this.lblProduct.Size = new System.Drawing.Size(220, 40);
			this.lblProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(85, 60);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// AboutForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(244, 97);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblProduct);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About";
			this.ResumeLayout(false);

		}
		#endregion

		#region members
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.Label lblProduct;
		private System.Windows.Forms.Button btnOK;
		#endregion
	}
}
