/*
 * Window that shows a gamma-corrected copy of the bitmap Form1 passes in, rebuilt in full on every
 * drawImage call, and clears Form1's ShowF4 when it closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace _SOLREZO
{
    // 画像表示フォーム（ウインドウF4）　管理クラス
    public class Form4 : Form
    {
        private Form1 formMain;

        private PictureBox pictureBox1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="f1"></param>
        public Form4(Form1 f1)
        {
            InitializeComponent();
            formMain = f1;
        }

        /// <summary>
        /// 画像の各画素のR,G,Bにγ補正をかけて表示する
        /// </summary>
        /// <param name="src">補正前の画像</param>
        /// <param name="gamma">γ補正値</param>
        public void drawImage(Bitmap src, double gamma)
        {
            // Form5.drawGraph の補正曲線と同じ変換表
            var table = new int[256];
            for (int i = 0; i < 256; i++)
            {
                // Equals 256·(i/256)^gamma, which stays within 0..255 for positive gamma: gamma
                // 1.0 gives i, and gamma 2.0 maps 128 to 16384/256 = 64 and 255 to 254.
                table[i] = (int)(Math.Pow(i, gamma) / Math.Pow(256.0, gamma - 1.0));
            }

            var b = new Bitmap(src.Width, src.Height);
            for (int y = 0; y < src.Height; y++)
            {
                for (int x = 0; x < src.Width; x++)
                {
                    Color c = src.GetPixel(x, y);
                    // Alpha is copied unchanged; only R, G and B go through the table.
                    b.SetPixel(x, y, Color.FromArgb(c.A, table[c.R], table[c.G], table[c.B]));
                }
            }
            var old = pictureBox1.Image;
            pictureBox1.Image = b;
            // The old bitmap is disposed only after the box holds the new one.
            old?.Dispose();
        }

        /// <summary>
        /// 閉じたらメインフォームの表示中フラグを戻す
        /// </summary>
        private void Form4_FormClosing(object sender, FormClosingEventArgs e)
        {
            formMain.ShowF4 = false;
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Black;
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // Form4
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(512, 512);
            this.Controls.Add(this.pictureBox1);
            this.ForeColor = Color.White;
            this.Name = "Form4";
            this.Text = "F4";
            this.FormClosing += new FormClosingEventHandler(this.Form4_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
