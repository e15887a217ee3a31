using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BeldeLix.Console.Tests
{
    public class ConsoleTests
    {
        [Fact]
        public void Smoke()
        {
            var dir = Path.Combine(Path.GetTempPath(), "bltest" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "console.ini"), "userdir=.\n");
            var form = Program.Start(new Resources.Configuration.Config(Path.Combine(dir, "console.ini")));
            form.Show();
            Assert.Equal("Web servers", form.ModuleMenuStrip.Items[0].Text);
            form.Close();
        }
    }
}
