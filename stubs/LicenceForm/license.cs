// 代替品（スタブ）: メーカーのライセンス認証ライブラリ LicenceForm の代わり。どのレジストリにも無いため、
// Program.cs が呼ぶメンバーだけを持つ。認証は常に拒否する: LicenseCheck() は false を返し、
// ダイアログには OK が無く、どう閉じても DialogResult.Cancel で終わる。
using System.Drawing;
using System.Windows.Forms;

namespace LicenceForm
{
    public class license : Form
    {
        public bool isNormal;
        public string licenseKey;
        public string licenseFile;

        public license()
        {
            var label1 = new Label { Text = "ライセンスが認証できません。", AutoSize = true, Location = new Point(12, 15) };
            var button1 = new Button { Text = "閉じる", DialogResult = DialogResult.Cancel, Location = new Point(200, 45) };
            Controls.Add(label1);
            Controls.Add(button1);
            CancelButton = button1;
            ClientSize = new Size(290, 80);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ライセンス認証";
        }

        // ライセンスファイルとの照合（代替品では常に失敗）
        public bool LicenseCheck()
        {
            return false;
        }
    }
}
