using System;
using System.Drawing;

namespace ShutdowNer
{
    public class FormError : System.Windows.Forms.Form
    {
		private System.Exception _Ex;

		/// <summary>
		/// Error Form with ability to show/hide all, quit application, quit form and show exception details.
		/// </summary>
		public FormError(Exception ex, bool okButton = true, bool exitButton = true, bool showDetailsButton = true)
		{
			InitializeComponent();
			_Ex = ex;
			richTextBox_shortError.Text = _Ex.Message;
			if (!okButton) button_ok.Visible = false;
			if (!exitButton) button_exit.Visible = false;
			if (!showDetailsButton) button_showDetails.Visible = false;
		}

		private void button_ok_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void button_exit_Click(object sender, EventArgs e)
		{
			Environment.Exit(0);
		}

		private void button_showDetails_Click(object sender, EventArgs e)
		{
			richTextBox_detailError.Text = _Ex.ToString();
			this.Size = new Size(Size.Width, 452);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Code automatisch von der Windows Form-Designerkomponente generiert

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormError));
			richTextBox_shortError = new System.Windows.Forms.RichTextBox();
			button_showDetails = new System.Windows.Forms.Button();
			button_ok = new System.Windows.Forms.Button();
			richTextBox_detailError = new System.Windows.Forms.RichTextBox();
			button_exit = new System.Windows.Forms.Button();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
			SuspendLayout();

			// 
			// richTextBox_shortError
			// 
			richTextBox_shortError.BackColor = System.Drawing.Color.White;
			richTextBox_shortError.BorderStyle = System.Windows.Forms.BorderStyle.None;
			richTextBox_shortError.Location = new System.Drawing.Point(63, 12);
			richTextBox_shortError.Name = "richTextBox_shortError";
			richTextBox_shortError.ReadOnly = true;
			richTextBox_shortError.Size = new System.Drawing.Size(291, 44);
			richTextBox_shortError.TabIndex = 4;
			richTextBox_shortError.Text = "";
			// 
			// button_showDetails
			// 
			button_showDetails.Location = new System.Drawing.Point(246, 62);
			button_showDetails.Name = "button_showDetails";
			button_showDetails.Size = new System.Drawing.Size(108, 23);
			button_showDetails.TabIndex = 3;
			button_showDetails.Text = "Mehr anzeigen...";
			button_showDetails.UseVisualStyleBackColor = true;
			button_showDetails.Click += new System.EventHandler(button_showDetails_Click);
			// 
			// button_ok
			// 
			button_ok.Location = new System.Drawing.Point(12, 62);
			button_ok.Name = "button_ok";
			button_ok.Size = new System.Drawing.Size(75, 23);
			button_ok.TabIndex = 1;
			button_ok.Text = "OK";
			button_ok.UseVisualStyleBackColor = true;
			button_ok.Click += new System.EventHandler(button_ok_Click);
			// 
			// richTextBox_detailError
			// 
			richTextBox_detailError.BackColor = System.Drawing.Color.White;
			richTextBox_detailError.BorderStyle = System.Windows.Forms.BorderStyle.None;
			richTextBox_detailError.Location = new System.Drawing.Point(12, 91);
			richTextBox_detailError.Name = "richTextBox_detailError";
			richTextBox_detailError.ReadOnly = true;
			richTextBox_detailError.Size = new System.Drawing.Size(342, 321);
			richTextBox_detailError.TabIndex = 5;
			richTextBox_detailError.Text = "";
			// 
			// button_exit
			// 
			button_exit.Location = new System.Drawing.Point(93, 62);
			button_exit.Name = "button_exit";
			button_exit.Size = new System.Drawing.Size(147, 23);
			button_exit.TabIndex = 2;
			button_exit.Text = "ShutdowNer beenden";
			button_exit.UseVisualStyleBackColor = true;
			button_exit.Click += new System.EventHandler(button_exit_Click);
			// 
			// pictureBox1
			// 
			pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			pictureBox1.Location = new System.Drawing.Point(12, 8);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(45, 45);
			pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			pictureBox1.TabIndex = 6;
			pictureBox1.TabStop = false;
			// 
			// FormError
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.Color.White;
			ClientSize = new System.Drawing.Size(366, 94);
			Controls.Add(pictureBox1);
			Controls.Add(button_exit);
			Controls.Add(richTextBox_detailError);
			Controls.Add(button_ok);
			Controls.Add(button_showDetails);
			Controls.Add(richTextBox_shortError);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "F_ErrorForm";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "ShutdowNer: Unerwarteter Fehler";
			((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
			ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RichTextBox richTextBox_shortError;
        private System.Windows.Forms.Button button_showDetails;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.RichTextBox richTextBox_detailError;
        private System.Windows.Forms.Button button_exit;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
