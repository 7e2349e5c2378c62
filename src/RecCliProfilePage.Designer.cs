namespace RecCliPlugIn
{
	partial class RecCliProfilePage
	{
		private System.ComponentModel.IContainer components = null;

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
			this.commandIndexUpDown = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.commandSample = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)(this.commandIndexUpDown)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// commandIndexUpDown
			// 
			this.commandIndexUpDown.Location = new System.Drawing.Point(243, 26);
			this.commandIndexUpDown.Name = "commandIndexUpDown";
			this.commandIndexUpDown.Size = new System.Drawing.Size(45, 19);
			this.commandIndexUpDown.TabIndex = 0;
			this.commandIndexUpDown.ValueChanged += new System.EventHandler(this.commandIndexUpDown_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(221, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "録画コマンド番号を指定する(0番で指定無し)";
			// 
			// commandSample
			// 
			this.commandSample.Location = new System.Drawing.Point(18, 70);
			this.commandSample.Name = "commandSample";
			this.commandSample.ReadOnly = true;
			this.commandSample.Size = new System.Drawing.Size(304, 19);
			this.commandSample.TabIndex = 2;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(102, 12);
			this.label2.TabIndex = 1;
			this.label2.Text = "録画コマンドサンプル";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.commandSample);
			this.groupBox1.Controls.Add(this.commandIndexUpDown);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(7, 10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(340, 127);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "RecCli番組個別設定";
			// 
			// RecCliProfilePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(361, 151);
			this.ControlBox = false;
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RecCliProfilePage";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.commandIndexUpDown)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.NumericUpDown commandIndexUpDown;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox commandSample;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
	}
}
