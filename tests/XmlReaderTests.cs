/*
 * Drives the read form: a path goes into its file box, the read button is clicked, and the list
 * box entries come back as strings for comparison.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class XmlReaderTests
    {
        static string[] Read(string path)
        {
            using (ReadForm.TWinForm1 form = new ReadForm.TWinForm1())
            {
                form.Show();
                Ui.Get<TextBox>(form, "txtFile").Text = path;
                Ui.Click(form, "btnRead");
                return Ui.Get<ListBox>(form, "lbNodes").Items.Cast<object>().Select(o => o.ToString()).ToArray();
            }
        }

        [Fact]
        public void ListsElementsWithAttributesAndTextsIndentedByDepth()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<school name=\"一中\"><class id=\"1\">张三<student>李四</student></class></school>");
            // Each depth adds two spaces: school at zero, class at two, its text and student at
            // four, student's text at six.
            Assert.Equal(new[] { "school name=\"一中\"", "  class id=\"1\"", "    张三", "    student", "      李四" }, Read(path));
            File.Delete(path);
        }

        [Fact]
        public void AMissingFileOrOneThatIsNotXmlShowsTheReadersMessage()
        {
            // A missing file must produce exactly one entry, and it must name the file.
            Assert.Contains("none.xml", Assert.Single(Read("/nonexistent/none.xml")));
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "<a><b></a>");
            // Only the last entry is checked, because entries read before the mismatched tag come
            // first.
            Assert.Contains("does not match the end tag", Read(path).Last());
            File.Delete(path);
        }
    }
}
