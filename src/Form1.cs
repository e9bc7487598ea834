/*
 * Main window that keeps the gamma value, reads it from Setting.txt in the current directory at
 * start and writes it back in saveFile. Opening an image keeps the uncorrected bitmap here and
 * passes it with gamma to one Form4. A new Form4 is made only while ShowF4 is false, and Form4
 * clears that flag when it closes. The gamma button opens one Form5 at a time, guarded by ShowF5.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace _SOLREZO
{
    // メインフォーム　管理クラス
    public class Form1 : Form
    {
        /// <summary>
        /// Stays 1.0 when Setting.txt is absent, and 1.0 leaves every channel unchanged in Form4's
        /// table.
        /// </summary>
        public double gamma = 1.0;  // γ補正値
        public bool ShowF4;         // ウインドウF4表示中
        public bool ShowF5;         // γ補正フォーム表示中

        private Bitmap image;       // 開いた画像（補正前）
        private Form4 form4;
        // 設定ファイル（License.txt と同じカレントディレクトリ）
        private string settingFile = Path.Combine(Directory.GetCurrentDirectory(), "Setting.txt");

        private Button button1;
        private Button button2;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            if (File.Exists(settingFile))
            {
                // Parsed with the current culture, as saveFile writes it; text that is not a
                // number throws here and the constructor fails.
                gamma = double.Parse(File.ReadAllText(settingFile));
            }
        }

        /// <summary>
        /// 設定ファイルにγ補正値を書き込む
        /// </summary>
        public void saveFile()
        {
            // "R" round-trips the double, so 0.9 reads back as exactly the value written.
            File.WriteAllText(settingFile, gamma.ToString("R"));
        }

        /// <summary>
        /// 画像を読み込み、ウインドウF4に表示する
        /// </summary>
        /// <param name="path"></param>
        public void openImage(string path)
        {
            image = new Bitmap(path);
            // Reuses the open Form4; once it has closed, a fresh one is created.
            if (!ShowF4)
            {
                form4 = new Form4(this);
                form4.Show();
                ShowF4 = true;
            }
            F4redraw();
        }

        /// <summary>
        /// ウインドウF4を現在のγ補正値で再描画
        /// </summary>
        public void F4redraw()
        {
            // Needs openImage to have run first, since form4 and image are null until then.
            form4.drawImage(image, gamma);
        }

        /// <summary>
        /// γ補正ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            if (ShowF5)
            {
                return;
            }
            new Form5(this, gamma).Show();
            ShowF5 = true;
        }

        /// <summary>
        /// 画像を開くボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = "画像ファイル|*.bmp;*.png;*.jpg;*.jpeg;*.gif;*.tif;*.tiff|すべてのファイル|*.*";
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    openImage(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// コントロールの初期化
        /// </summary>
        private void InitializeComponent()
        {
            this.button1 = new Button();
            this.button2 = new Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.BackColor = Color.Gray;
            this.button1.ForeColor = Color.White;
            this.button1.Location = new Point(12, 12);
            this.button1.Name = "button1";
            this.button1.Size = new Size(100, 24);
            this.button1.TabIndex = 0;
            this.button1.Text = "γ補正";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.BackColor = Color.Gray;
            this.button2.ForeColor = Color.White;
            this.button2.Location = new Point(118, 12);
            this.button2.Name = "button2";
            this.button2.Size = new Size(100, 24);
            this.button2.TabIndex = 1;
            this.button2.Text = "画像を開く";
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(64, 64, 64);
            this.ClientSize = new Size(230, 48);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.ForeColor = Color.White;
            this.Name = "Form1";
            this.Text = "SOLREZO";
            this.ResumeLayout(false);
        }
    }
}
