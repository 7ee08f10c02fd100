/*
 * Shows a topmost confirmation dialog naming an action and counting down once per second from a
 * configured number of seconds; at zero it clicks Yes itself, whose DialogResult is Yes. The
 * constructor fills the title and question and starts the timer, and the Tick handler refreshes
 * the Yes caption.
 */
using System;

using System.Windows.Forms;

using System.Media;

using System.Drawing;

namespace ShutdowNer
{
	/// <summary>
	/// Zeigt eine Rückfrage vor der auszuführenden Aktion an.
	/// </summary>
	public class FormAskBeforeAction : Form
	{
		private PictureBox pictureBox_Image;
		private Timer timer_countdown;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Seconds left before auto-confirm, read from Settings when the form is created.
		/// </summary>
		private int _Countdown = Settings.DialogBeforeActionCountdown;
		private Button button_yes;
		private Button button_no;
		private Label label_question;

		/// <summary>
		/// Erzeugt eine neue Instanz dieser Dialogklasse.
		/// </summary>
		/// <param name="action">Die anzuzeigende Aktion.</param>
		public FormAskBeforeAction(string action)
		{
			try
			{
				InitializeComponent();

				Text = "Wirklich " + action + "?";

				label_question.Text = "Möchten Sie wirklich folgende Aktion ausführen?" + Environment.NewLine + action;

				// Selbsterklärend
				button_yes.Text += " (" + _Countdown.ToString() + ")";
			}
			catch
			{
				// Dieser Dialog darf keinen Fehler auslösen
			}
			finally   //Starte den Countdown
			{
				// In finally so the countdown still starts when setting the texts failed.
				timer_countdown.Start();
			}
		}

		private void timer_countdown_Tick(object sender, EventArgs e)
		{
			// With 3 the ticks show 2, 1, 0 and Yes is clicked at 0; a setting of 0 confirms on
			// the first tick, one second after start.
			if (_Countdown > 0) _Countdown--;

			// Replaces the whole caption, dropping the suffix the constructor appended.
			button_yes.Text = "Ja (" + _Countdown.ToString() + ")";

			if (_Countdown <= 0) // Führe den Dialog automatisch aus, falls Zeit abgelaufen
			{ button_yes.PerformClick(); timer_countdown.Stop(); }
		}

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			// components owns the countdown timer, so this releases it too.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAskBeforeAction));
			pictureBox_Image = new PictureBox();
			timer_countdown = new Timer(components);
			button_yes = new Button();
			button_no = new Button();
			label_question = new Label();
			((System.ComponentModel.ISupportInitialize)pictureBox_Image).BeginInit();
			SuspendLayout();
			// 
			// pictureBox_Image
			// 
			pictureBox_Image.Image = (Image)resources.GetObject("pictureBox_Image.Image");
			pictureBox_Image.Location = new System.Drawing.Point(12, 12);
			pictureBox_Image.Name = "pictureBox_Image";
			pictureBox_Image.Size = new System.Drawing.Size(45, 45);
			pictureBox_Image.SizeMode = PictureBoxSizeMode.Zoom;
			pictureBox_Image.TabIndex = 6;
			pictureBox_Image.TabStop = false;
			// 
			// timer_countdown
			// 
			timer_countdown.Interval = 1000;
			timer_countdown.Tick += new EventHandler(timer_countdown_Tick);
			// 
			// button_yes
			// 
			button_yes.DialogResult = DialogResult.Yes;
			button_yes.Location = new System.Drawing.Point(174, 63);
			button_yes.Name = "button_yes";
			button_yes.Size = new System.Drawing.Size(75, 23);
			button_yes.TabIndex = 7;
			button_yes.Text = "Ja";
			button_yes.UseVisualStyleBackColor = true;
			// 
			// button_no
			// 
			button_no.DialogResult = DialogResult.No;
			button_no.Location = new System.Drawing.Point(255, 63);
			button_no.Name = "button_no";
			button_no.Size = new System.Drawing.Size(75, 23);
			button_no.TabIndex = 8;
			button_no.Text = "Nein";
			button_no.UseVisualStyleBackColor = true;
			// 
			// label_question
			// 
			label_question.AutoSize = true;
			label_question.Location = new System.Drawing.Point(63, 12);
			label_question.Name = "label_question";
			label_question.Size = new System.Drawing.Size(56, 13);
			label_question.TabIndex = 9;
			label_question.Text = "question...";
			// 
			// F_AskBeforeAction
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(342, 97);
			Controls.Add(label_question);
			Controls.Add(button_no);
			Controls.Add(button_yes);
			Controls.Add(pictureBox_Image);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "F_AskBeforeAction";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "F_QuestionBeforeAction";
			TopMost = true;
			((System.ComponentModel.ISupportInitialize)pictureBox_Image).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
