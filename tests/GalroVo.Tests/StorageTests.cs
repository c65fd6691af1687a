/*
 * Tests SlideoutModuleController directly against the database: adding a content row, reading it
 * per language, and updating it in place.
 */
using System;
using GalroVo.SlideoutModule;
using Xunit;

public class StorageTests
{
    [Fact]
    public void ContentIsAddedReadPerLanguageAndUpdated()
    {
        SlideoutModuleController controller = new SlideoutModuleController();
        // Random.Next(800000) gives 0 to 799999, so the id falls between 100000 and 899999, away
        // from the site's modules 1 and 2.
        int moduleId = 100000 + new Random().Next(800000);
        controller.AddModule(new SlideoutModuleInfo { ModuleId = moduleId, Content = "&lt;p&gt;first&lt;/p&gt;", Language = "en-US" });

        SlideoutModuleInfo info = controller.GetModule(moduleId, "en-US");
        Assert.Equal("&lt;p&gt;first&lt;/p&gt;", info.Content);
        Assert.Equal(moduleId, info.ModuleId);
        Assert.True(info.SlideoutModuleId > 0);
        // A language without a row gives null, not another language's row.
        Assert.Null(controller.GetModule(moduleId, "de-DE"));

        info.Content = "second";
        controller.UpdateModule(info);
        SlideoutModuleInfo updated = controller.GetModule(moduleId, "en-US");
        Assert.Equal("second", updated.Content);
        // An update rewrites the same row and keeps its SlideoutModuleId.
        Assert.Equal(info.SlideoutModuleId, updated.SlideoutModuleId);
    }
}
