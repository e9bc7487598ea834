/*
 * xUnit tests that click the forms' buttons and check the gamma dialog, the setting file and the
 * corrected image in Form4. Each test runs in a fresh temporary current directory, so Setting.txt
 * from one test is never read by another, and every open form is disposed afterwards. Parallel
 * runs are off because the tests share the current directory and Application.OpenForms.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _SOLREZO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FormTests : IDisposable
{
    private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public FormTests()
    {
        // 設定ファイルはカレントディレクトリに書かれる
        Directory.CreateDirectory(dir);
        Directory.SetCurrentDirectory(dir);
    }

    public void Dispose()
    {
        foreach (var f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
    }

    private static T Open<T>() where T : Form => Application.OpenForms.OfType<T>().Single();

    private static void Click(Control form, string name) => ((Button)form.Controls[name]).PerformClick();

    [Fact]
    public void StartWithRefusedLicenceEndsWithoutMainWindow()
    {
        var seen = new System.Collections.Generic.List<string>();
        // Closes every form as soon as the message loop goes idle, recording its type name, so the
        // entry point returns without waiting for a user.
        EventHandler idle = (s, e) =>
        {
            foreach (var f in Application.OpenForms.Cast<Form>().ToList()) { seen.Add(f.GetType().Name); f.Close(); }
        };
        Application.Idle += idle;
        try { typeof(Form1).Assembly.EntryPoint.Invoke(null, null); }
        finally { Application.Idle -= idle; }
        Assert.Contains("license", seen);
        Assert.DoesNotContain("Form1", seen);
    }

    [Fact]
    public void GammaDialogStepsAndHandsBackToMainWindowAndSettingFile()
    {
        var f1 = new Form1();
        f1.Show();
        Assert.Equal(1.0, f1.gamma);
        Click(f1, "button1");
        var f5 = Open<Form5>();
        Assert.True(f1.ShowF5);
        // γ=1.0 の曲線は対角線: 128 → y=256-128
        Assert.Equal(Color.White.ToArgb(), ((Bitmap)((PictureBox)f5.Controls["pictureBox1"]).Image).GetPixel(10 + 128, 128).ToArgb());
        var label = f5.Controls["label2"];
        // button2 raises gamma by 0.1 and button1 lowers it by 0.1: 1.0 → 1.1, then → 1.0 → 0.9.
        Click(f5, "button2");
        Assert.Equal("1.1", label.Text);
        Click(f5, "button1");
        Click(f5, "button1");
        Assert.Equal("0.9", label.Text);
        // Ignored while ShowF5 is set, so there is still one Form5.
        Click(f1, "button1");
        Assert.Single(Application.OpenForms.OfType<Form5>());
        Click(f5, "button3");
        Assert.False(f1.ShowF5);
        Assert.Equal(0.9, f1.gamma, 6);
        // A new Form1 reads Setting.txt, which shows the value was saved when the dialog closed.
        Assert.Equal(f1.gamma, new Form1().gamma);
    }

    [Fact]
    public void GammaStopsAtPointOne()
    {
        var f1 = new Form1();
        f1.Show();
        Click(f1, "button1");
        var f5 = Open<Form5>();
        // Twelve steps down from 1.0 would reach -0.2, but the label stops at 0.1.
        for (int i = 0; i < 12; i++) Click(f5, "button1");
        Assert.Equal("0.1", f5.Controls["label2"].Text);
        f5.Close();
        Assert.Equal(0.1, f1.gamma, 6);
    }

    /// <summary>
    /// Same formula as Form4's table.
    /// </summary>
    private static int Curve(int v, double g) => (int)(Math.Pow(v, g) / Math.Pow(256.0, g - 1.0));

    [Fact]
    public void ImageInF4FollowsGammaFromDialog()
    {
        var path = Path.Combine(dir, "a.png");
        using (var b = new Bitmap(2, 1))
        {
            b.SetPixel(0, 0, Color.FromArgb(128, 128, 128));
            b.SetPixel(1, 0, Color.White);
            b.Save(path);
        }
        var f1 = new Form1 { gamma = 2.0 };
        f1.Show();
        f1.openImage(path);
        Assert.True(f1.ShowF4);
        var box = (PictureBox)Open<Form4>().Controls["pictureBox1"];
        Assert.Equal(64, ((Bitmap)box.Image).GetPixel(0, 0).R);
        Assert.Equal(254, ((Bitmap)box.Image).GetPixel(1, 0).G);

        Click(f1, "button1");
        Click(Open<Form5>(), "button2");
        Click(Open<Form5>(), "button3");
        // Gamma is now 2.1, so 128 becomes 128^2.1/256^1.1 = 2^5.9 ≈ 59.7, which is cut to 59.
        Assert.Equal(Curve(128, f1.gamma), ((Bitmap)box.Image).GetPixel(0, 0).B);
        Assert.NotEqual(64, Curve(128, f1.gamma));

        Open<Form4>().Close();
        Assert.False(f1.ShowF4);
        Click(f1, "button1");
        Click(Open<Form5>(), "button3");
        // Closing the dialog does not reopen an F4 that was closed.
        Assert.False(f1.ShowF4);
    }
}
