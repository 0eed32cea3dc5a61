using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PanelExpress
{
    public class MainFormSkin : Form
    {
        /// <summary>
        /// One static MainForm shared by every skin instance and created with the class.
        /// </summary>
        static public MainForm runtime = new MainForm();
        public bool blnSecondTime = false;
        private System.ComponentModel.IContainer components = null;
        private Button button1;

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
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(77, 54);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // MainFormSkin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.button1);
            this.Name = "MainFormSkin";
            this.Text = "SkinMainForm";
            this.Activated += new System.EventHandler(this.MainFormSkin_Activated);
            this.ResumeLayout(false);
        }

        public MainFormSkin()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The first show is modal with this form as owner. Later clicks show it modelessly,
            // hide the skin and replay a left click on the main button.
            if (!blnSecondTime)
            {
                runtime.ShowDialog(this);
            }
            else
            {
                runtime.Show();
                this.Hide();
                runtime._btnMain_Click(runtime, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        private void MainFormSkin_Activated(object sender, EventArgs e)
        {
            // Whenever the skin becomes active, the runtime form is hidden.
            runtime.Hide();
        }
    }
}
