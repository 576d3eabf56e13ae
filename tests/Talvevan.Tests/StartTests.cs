/*
 * Checks that the Features.eff settings file becomes the FeatureSet values, and that the main
 * window opens. Each settings case writes the file into a fresh temporary folder and makes that
 * the process working folder. It then reads FeatureSet inside a new application domain, where
 * Publish copies the values into domain data for the test to read from outside. The assembly
 * attribute runs every test one at a time. That matters because the working folder is
 * process-wide, and tests share the simulator and the serial port.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talvevan;
using Talvevan.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talvevan.Tests
{
    public class StartTests
    {
        // FeatureSet reads Features.eff once per application domain, from the working folder,
        // so each case reads it in a new domain.
        static AppDomain ReadFeatures(string text)
        {
            // A new folder per call, so every case reads only its own Features.eff.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Features.eff"), text);
            string old = Directory.GetCurrentDirectory();
            // The new domain loads assemblies from the test assembly's folder, so it can find
            // FeatureSet and Publish.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(StartTests).Assembly.Location) };
            AppDomain domain = AppDomain.CreateDomain(dir, null, setup);
            try
            {
                // The current directory belongs to the whole process, so the callback in the other
                // domain sees it; the finally block puts the old one back even if the read throws.
                Directory.SetCurrentDirectory(dir);
                domain.DoCallBack(Publish);
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
            }
            return domain;
        }

        static void Publish()
        {
            AppDomain d = AppDomain.CurrentDomain;
            d.SetData("Setup", FeatureSet.Setup);
            d.SetData("Debug", FeatureSet.Debug);
            d.SetData("ForASM", FeatureSet.ForASM);
            d.SetData("Zones", FeatureSet.Zones);
            d.SetData("StartTab", FeatureSet.StartTab);
            // Joined into one string, so the list crosses the domain boundary as a plain
            // serializable value.
            d.SetData("ExcludeClasses", string.Join(",", FeatureSet.ExcludeClasses));
        }

        [Fact]
        public void FeaturesFileSetsFlagsZonesAndStartTab()
        {
            // Worked case: StartTab appears twice and the later Setup wins; 0x20 is read as hex,
            // giving 32, and 210 as decimal, giving 32,210; Debug is absent, so it stays false.
            AppDomain d = ReadFeatures("Setup\nASM\nZones=4\nStartTab=Devices\nStartTab=Setup\nExcludeClasses=0x20,210\n");
            Assert.True((bool)d.GetData("Setup"));
            Assert.True((bool)d.GetData("ForASM"));
            Assert.False((bool)d.GetData("Debug"));
            Assert.Equal(4, (int)d.GetData("Zones"));
            Assert.Equal("Setup", (string)d.GetData("StartTab"));
            Assert.Equal("32,210", (string)d.GetData("ExcludeClasses"));
            AppDomain.Unload(d);
        }

        [Fact]
        public void BadZonesKeepsTwoAndFlagsMatchWholeLines()
        {
            // Debug followed by a space is not the whole word Debug, so the flag stays off; a
            // non-numeric Zones leaves the default of 2.
            AppDomain d = ReadFeatures("Debug \nZones=abc\n");
            Assert.False((bool)d.GetData("Debug"));
            Assert.Equal(2, (int)d.GetData("Zones"));
            AppDomain.Unload(d);
        }

        [Fact]
        public void MainWindowOpensWithItsTabs()
        {
            using (Form1 form = new Form1())
            {
                // no discovery: the serial port stays free for the other tests
                form.SetupPage.PortSettings.UseSerial = false;
                form.SetupPage.PortSettings.UseEthernet = false;
                form.Show();
                // Processes the queued window messages so the form finishes showing before the
                // checks.
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.Single(form.Controls.OfType<TabControl>());
                form.Close();
            }
        }
    }
}
