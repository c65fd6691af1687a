/*
 * Tests the license check in GalroVoLibrary directly, without the running site. NewLibrary gives
 * the library a temporary application folder and an HttpContext built on a SimpleWorkerRequest.
 * The test then writes a license file whose start days lie 31 days back and checks that
 * CheckLicense reports the trial as overdue and hides the panel.
 */
using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.UI.WebControls;
using GalroVo.Library;
using Xunit;

public class LicenseTests
{
    private static GalroVoLibrary NewLibrary()
    {
        // Each library gets a fresh folder under the temp path, ending in a separator. Inside it,
        // DesktopModules/Folder matches the "Folder" passed to the constructor.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(Path.Combine(dir, "DesktopModules", "Folder"));
        // Once an HttpContext exists, Mono reads configuration as a web site's, without app.config:
        // the storage tests' data provider is created from app.config before that.
        GalroVo.SlideoutModule.DataProvider.Instance();
        // ".appPath" makes the runtime take dir as the application's physical path.
        AppDomain.CurrentDomain.SetData(".appPath", dir);
        HttpContext.Current = new HttpContext(new SimpleWorkerRequest("/", dir, "Default.aspx", "", new StringWriter()));
        return new GalroVoLibrary("Folder", "GUID|HOST", "GalroVo.SlideoutModule", "http://localhost/");
    }

    [Fact]
    public void TrialOlderThanThirtyDaysIsOverdueAndHidesPanel()
    {
        GalroVoLibrary library = NewLibrary();
        // Counts whole days from tick zero to 31 days ago; if today is day N, start is N-31, one
        // day past a 30-day trial.
        int start = new TimeSpan(DateTime.Now.AddDays(-31).Ticks).Days;
        // CharAddEnCode and the path field are private, so reflection is used to encode the
        // license text and to find the file the library itself will read.
        string encoded = (string)typeof(GalroVoLibrary).GetMethod("CharAddEnCode", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(library, new object[] { start + "," + start + ",null,GUID|HOST" });
        library.WriteFile(encoded, (string)typeof(GalroVoLibrary).GetField("path", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(library));
        Literal text = new Literal();
        Panel panel = new Panel();
        library.CheckLicense(text, panel);
        // An overdue trial gives both messages, the overdue one first.
        Assert.Equal(library.overdueMsg + library.trialMsg, text.Text);
        Assert.False(panel.Visible);
    }
}
