/*
 * User control that places a plain NumericUpDown and a percent-suffixed one at the same origin and
 * size, so they overlap; the constructor builds both through InitializeComponent.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace Act4Quote
{
	public class CustomNumaricUpDowe : UserControl
	{
		private System.ComponentModel.IContainer components;

		private NumericUpDown CustomNumericUpDown;

		private CustomNumericUpDown_percent CustomNumericUpDown_percent1;
		public CustomNumaricUpDowe()
		{
			InitializeComponent();
		}

		private void CustomNumericUpDown_percent_ValueChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Frees the designer container only on explicit disposal, never from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.CustomNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.CustomNumericUpDown_percent1 = new Act4Quote.CustomNumericUpDown_percent();
			((System.ComponentModel.ISupportInitialize)(this.CustomNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CustomNumericUpDown_percent1)).BeginInit();
			this.SuspendLayout();
			// 
			// CustomNumericUpDown
			// 
			this.CustomNumericUpDown.Location = new System.Drawing.Point(0, 0);
			this.CustomNumericUpDown.Name = "CustomNumericUpDown";
			this.CustomNumericUpDown.Size = new System.Drawing.Size(120, 20);
			this.CustomNumericUpDown.TabIndex = 0;
			// 
			// CustomNumericUpDown_percent1
			// 
			this.CustomNumericUpDown_percent1.Location = new System.Drawing.Point(0, 0);
			this.CustomNumericUpDown_percent1.Name = "CustomNumericUpDown_percent1";
			this.CustomNumericUpDown_percent1.Size = new System.Drawing.Size(120, 20);
			this.CustomNumericUpDown_percent1.TabIndex = 1;
			this.CustomNumericUpDown_percent1.ValueChanged += new System.EventHandler(this.CustomNumericUpDown_percent_ValueChanged);
			// 
			// CustomNumaricUpDowe
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CustomNumericUpDown_percent1);
			this.Controls.Add(this.CustomNumericUpDown);
			this.Name = "CustomNumaricUpDowe";
			this.Size = new System.Drawing.Size(123, 23);
			((System.ComponentModel.ISupportInitialize)(this.CustomNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CustomNumericUpDown_percent1)).EndInit();
			this.ResumeLayout(false);

		}

	}

}
