using System;
using System.Windows.Forms;
using LicenceForm;
using System.Net.NetworkInformation;
using System.IO;

namespace _SOLREZO
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
#if true

            // ライセンス認証
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 以下の処理で、対象のパソコン毎にライセンスキーを算出して、ライセンスファイル(License.txt)と照合する
            // ①：MACアドレスから、ネットワークインターフェースを取得
            NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();

            bool boFirst = true;
            int nSeed = 0;
            foreach (NetworkInterface adapter in adapters)
            {
                // up状態のネットワークインターフェースを取得する。
                if ((adapter.OperationalStatus == OperationalStatus.Up) && (boFirst ==true))
                {
                    boFirst = false;
                    // ②:ネットワークアダプタに割り当てられたアドレスを取得
                    var address = adapter.GetPhysicalAddress();
                    byte[] bytes = address.GetAddressBytes();
                    string mac_adrress = BitConverter.ToString(bytes);

                    // MACアドレスの6バイトを取り出して加算し、それに671を掛けてSeed値にする、
                    int sum = 0;
                    Array.ForEach(bytes, delegate (byte i)
                    {
                        sum += i;
                    });
                    int sNum = 671;
                    nSeed = sum * sNum;
                }
            }

            // PC固有のシード値から、ライセンスキーを計算して、ライセンスファイルと比較
            var clicence = new LicenceForm.license();
            clicence.isNormal = true;
            clicence.licenseKey = nSeed.ToString();
            clicence.licenseFile = Directory.GetCurrentDirectory() + @"\License.txt";
            if (clicence.LicenseCheck() == false)
            {
                // ライセンスファイルの認証に失敗した場合
                clicence.ShowDialog();
                if(clicence.DialogResult == DialogResult.Cancel)
                {
                    return;
                }
            }
#endif

            Application.Run(new Form1());
        }
    }
}
