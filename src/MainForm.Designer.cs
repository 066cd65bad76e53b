namespace LCDTest
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.button_Pass = new System.Windows.Forms.Button();
            this.button_Fail = new System.Windows.Forms.Button();
            this.pictureBox_Show = new System.Windows.Forms.PictureBox();
            this.label_Command = new System.Windows.Forms.Label();
            this.timer_MoveCommand = new System.Windows.Forms.Timer(this.components);
            this.timer_Timeout = new System.Windows.Forms.Timer(this.components);
            this.button_Cancel = new System.Windows.Forms.Button();
            this.timer_Brightness = new System.Windows.Forms.Timer(this.components);
            this.pictureBox_Brightness = new System.Windows.Forms.PictureBox();
            this.label_Brightness = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Show)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Brightness)).BeginInit();
            this.SuspendLayout();
            // 
            // button_Pass
            // 
            this.button_Pass.Font = new System.Drawing.Font("SimHei", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Pass.ForeColor = System.Drawing.Color.Lime;
            this.button_Pass.Location = new System.Drawing.Point(139, 89);
            this.button_Pass.Name = "button_Pass";
            this.button_Pass.Size = new System.Drawing.Size(200, 80);
            this.button_Pass.TabIndex = 0;
            this.button_Pass.Text = "Pass";
            this.button_Pass.UseVisualStyleBackColor = true;
            this.button_Pass.Visible = false;
            this.button_Pass.Click += new System.EventHandler(this.button_Pass_Click);
            // 
            // button_Fail
            // 
            this.button_Fail.Font = new System.Drawing.Font("SimHei", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Fail.ForeColor = System.Drawing.Color.Red;
            this.button_Fail.Location = new System.Drawing.Point(139, 175);
            this.button_Fail.Name = "button_Fail";
            this.button_Fail.Size = new System.Drawing.Size(200, 80);
            this.button_Fail.TabIndex = 1;
            this.button_Fail.Text = "Fail";
            this.button_Fail.UseVisualStyleBackColor = true;
            this.button_Fail.Visible = false;
            this.button_Fail.Click += new System.EventHandler(this.button_Fail_Click);
            // 
            // pictureBox_Show
            // 
            this.pictureBox_Show.Location = new System.Drawing.Point(12, 89);
            this.pictureBox_Show.Name = "pictureBox_Show";
            this.pictureBox_Show.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_Show.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Show.TabIndex = 2;
            this.pictureBox_Show.TabStop = false;
            this.pictureBox_Show.Visible = false;
            this.pictureBox_Show.Click += new System.EventHandler(this.pictureBox_Show_Click);
            // 
            // label_Command
            // 
            this.label_Command.AutoSize = true;
            this.label_Command.BackColor = System.Drawing.Color.Transparent;
            this.label_Command.Font = new System.Drawing.Font("SimHei", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Command.Location = new System.Drawing.Point(12, 9);
            this.label_Command.Name = "label_Command";
            this.label_Command.Size = new System.Drawing.Size(180, 60);
            this.label_Command.TabIndex = 3;
            this.label_Command.Text = "label";
            this.label_Command.Click += new System.EventHandler(this.label_Command_Click);
            // 
            // timer_MoveCommand
            // 
            this.timer_MoveCommand.Interval = 20;
            this.timer_MoveCommand.Tick += new System.EventHandler(this.timer_MoveCommand_Tick);
            // 
            // timer_Timeout
            // 
            this.timer_Timeout.Tick += new System.EventHandler(this.timer_Timeout_Tick);
            // 
            // button_Cancel
            // 
            this.button_Cancel.Font = new System.Drawing.Font("SimHei", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Cancel.Location = new System.Drawing.Point(139, 261);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(200, 80);
            this.button_Cancel.TabIndex = 4;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Visible = false;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // timer_Brightness
            // 
            this.timer_Brightness.Tick += new System.EventHandler(this.timer_Brightness_Tick);
            // 
            // pictureBox_Brightness
            // 
            this.pictureBox_Brightness.BackColor = System.Drawing.Color.Gray;
            this.pictureBox_Brightness.Image = global::LCDTest.Properties.Resources.Dark;
            this.pictureBox_Brightness.InitialImage = global::LCDTest.Properties.Resources.Dark;
            this.pictureBox_Brightness.Location = new System.Drawing.Point(239, 12);
            this.pictureBox_Brightness.Name = "pictureBox_Brightness";
            this.pictureBox_Brightness.Size = new System.Drawing.Size(100, 50);
            this.pictureBox_Brightness.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox_Brightness.TabIndex = 5;
            this.pictureBox_Brightness.TabStop = false;
            // 
            // label_Brightness
            // 
            this.label_Brightness.AutoSize = true;
            this.label_Brightness.Font = new System.Drawing.Font("SimHei", 72F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Brightness.Location = new System.Drawing.Point(371, 43);
            this.label_Brightness.Name = "label_Brightness";
            this.label_Brightness.Size = new System.Drawing.Size(660, 120);
            this.label_Brightness.TabIndex = 6;
            this.label_Brightness.Text = "Brightness";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(690, 484);
            this.Controls.Add(this.label_Brightness);
            this.Controls.Add(this.pictureBox_Brightness);
            this.Controls.Add(this.pictureBox_Show);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.label_Command);
            this.Controls.Add(this.button_Fail);
            this.Controls.Add(this.button_Pass);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "MainForm";
            this.Text = "LCD Test";
            this.TransparencyKey = System.Drawing.Color.Silver;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Click += new System.EventHandler(this.MainForm_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Show)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Brightness)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button_Pass;
        private System.Windows.Forms.Button button_Fail;
        private System.Windows.Forms.PictureBox pictureBox_Show;
        private System.Windows.Forms.Label label_Command;
        private System.Windows.Forms.Timer timer_MoveCommand;
        private System.Windows.Forms.Timer timer_Timeout;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Timer timer_Brightness;
        private System.Windows.Forms.PictureBox pictureBox_Brightness;
        private System.Windows.Forms.Label label_Brightness;
    }
}
