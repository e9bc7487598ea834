/*
 * Lets the user step a gamma value up or down by 0.1 and previews it as a curve. The constructor
 * takes the main form and the starting gamma. Each press of the < or > button updates the label
 * and redraws the curve bitmap. When the dialog closes, whether by OK or another way, commonEnd
 * writes gamma back to the main form, redraws the F4 window if it is shown, clears the ShowF5 flag
 * and saves.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace _SOLREZO
{
    // ガンマ値補正フォーム　管理クラス
    public class Form5 : Form
    {
        /// <summary>
        /// Main form that receives the chosen gamma in commonEnd.
        /// </summary>
        private Form1 formMain;
        private double gamma;      // γ補正値

        private System.ComponentModel.IContainer components = null;
        private Button button3;
        private Label label2;
        private Button button2;
        private Button button1;
        private Label label1;
        private PictureBox pictureBox1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="f1"></param>
        /// <param name="g"></param>
        public Form5(Form1 f1, double g)
        {
            InitializeComponent();
            formMain = f1;
            // Turns off the maximize and minimize boxes.
            MaximizeBox = false;
            MinimizeBox = false;

            gamma = g;
            label2.Text = gamma.ToString("0.0");
            drawGraph();
        }

        /// <summary>
        /// 　ウインドウにgamma補正曲線（１次元グレースケール上）を描く
        /// </summary>
        public void drawGraph()
        {
            // The bitmap matches the 266x266 picture box, so the axes at x=10 and y=256 leave a
            // 256-pixel plot area.
            var b = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            var g = Graphics.FromImage(b);

            // x座標
            g.DrawLine(Pens.White, 10, 0, 10, 266);
            // y座標
            g.DrawLine(Pens.White, 0, 256, 266, 256);

            int px, py;
            for (int i = 0; i < 256; i++)
            {
                px = 10 + i;    // 補正前x座標
                // Equals 256*(i/256)^gamma. For example, with gamma 2.0 and i=128, 16384/256 gives
                // 64, so py is 192. For any positive gamma the value stays below 256, so py stays
                // within the bitmap.
                py = 256 - (int)(Math.Pow(i, gamma) / Math.Pow(256.0, gamma - 1.0));  // 補正後y座標
                b.SetPixel(px, py, Color.White);
            }

            // x軸の目盛り
            for (px = 1; px < 16; px++)
            {
                // Ticks every 16 pixels, which is 15 marks between the origin and 256.
                g.DrawLine(Pens.White, px * 16 + 10, 256, px * 16 + 10, 260);
            }
            // y軸の目盛り
            for (py = 1; py < 16; py++)
            {
                g.DrawLine(Pens.White, 6, 256 - py * 16, 10, 256 - py * 16);
            }
            // The picture box keeps the new bitmap; the one it showed before is disposed.
            var old = pictureBox1.Image;
            pictureBox1.Image = b;
            old?.Dispose();

            g.Dispose();
        }

        /// <summary>
        /// <ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Keeps gamma above zero; a press that would reach zero or go below it is ignored.
            if (gamma - 0.1f <= 0.0)
            {
                return;
            }
            gamma -= 0.1f;
            label2.Text = gamma.ToString("0.0");
            drawGraph();
        }

        /// <summary>
        /// >ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            gamma += 0.1f;
            label2.Text = gamma.ToString("0.0");
            drawGraph();
        }

        /// <summary>
        /// OKボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button3_Click(object sender, EventArgs e)
        {
            commonEnd();
            Close();
        }
        private void Form5_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Close() in button3_Click also raises FormClosing, so the OK path runs commonEnd a
            // second time.
            commonEnd();
        }

        /// <summary>
        /// 共通処理
        /// </summary>
        private void commonEnd()
        {
            formMain.gamma = gamma;

            if (formMain.ShowF4)
            {
                // ウインドウF4を再描画
                formMain.F4redraw();
            }
            formMain.ShowF5 = false;
            formMain.saveFile();

        }

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form5));
            this.button3 = new Button();
            this.label2 = new Label();
            this.button2 = new Button();
            this.button1 = new Button();
            this.label1 = new Label();
            this.pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // button3
            // 
            this.button3.BackColor = Color.Gray;
            this.button3.ForeColor = Color.White;
            this.button3.Location = new Point(198, 284);
            this.button3.Name = "button3";
            this.button3.Size = new Size(81, 24);
            this.button3.TabIndex = 13;
            this.button3.Text = "OK";
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 128);
            this.label2.Location = new Point(102, 289);
            this.label2.Name = "label2";
            this.label2.Size = new Size(29, 15);
            this.label2.TabIndex = 12;
            this.label2.Text = "0.0";
            // 
            // button2
            // 
            this.button2.BackColor = Color.Gray;
            this.button2.ForeColor = Color.White;
            this.button2.Location = new Point(137, 284);
            this.button2.Name = "button2";
            this.button2.Size = new Size(32, 24);
            this.button2.TabIndex = 11;
            this.button2.Text = ">";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.BackColor = Color.Gray;
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(61, 284);
            this.button1.Name = "button1";
            this.button1.Size = new Size(32, 24);
            this.button1.TabIndex = 10;
            this.button1.Text = "<";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(14, 290);
            this.label1.Name = "label1";
            this.label1.Size = new Size(41, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "gamma";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Black;
            this.pictureBox1.Location = new Point(13, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(266, 266);
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // Form5
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(292, 321);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.ForeColor = Color.White;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form5";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "γ補正";
            this.FormClosing += new FormClosingEventHandler(this.Form5_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
