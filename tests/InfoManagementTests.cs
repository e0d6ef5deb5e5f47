/*
 * Drives the student search and student editing forms through their own controls against a freshly
 * seeded database, then checks what the forms show and what the tables hold. xUnit builds a new
 * instance for each test, so the constructor resets student_Info and result_Info before every test
 * and each test starts from the same three students. Each test sets text boxes, clicks buttons and
 * captures message boxes through Ui, then reads rows back with Db.Column. The tests rely on the
 * seed order: 2001001 is the first record the editing form shows, 2001002 the second and 2001003
 * the last.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class InfoManagementTests
    {
        const string Database = "教务信息管理系统";

        public InfoManagementTests()
        {
            Environment.SetEnvironmentVariable("BDP_HOSTNAME", "localhost");
            // Seed data: 2001001 has two results, 2001002 has one and 2001003 has none. The second
            // student's last column is NULL and the third's is an empty string, so both kinds of
            // blank value are present.
            Db.Exec(Database, "DELETE FROM student_Info", "DELETE FROM result_Info",
                "INSERT INTO student_Info VALUES ('2001001','张三','男','1985-03-04','计01','13800000001','2001-09-01','北京','班长'),('2001002','李四','女','1986-05-06','计01','13800000002','2001-09-01','上海',NULL),('2001003','王五','男','1985-07-08','数02','13800000003','2001-09-01','广州','')",
                "INSERT INTO result_Info VALUES ('2001001','高等数学',92),('2001001','英语',85.5),('2001002','高等数学',78)");
        }

        [Fact]
        public void SearchResultFindsAStudentsResultsAndNoneForAnUnknownID()
        {
            using (SearchResultInfo.FrmSearchResult form = new SearchResultInfo.FrmSearchResult())
            {
                form.Show();
                DataGrid grid = Ui.Get<DataGrid>(form, "DataGrid1");
                Ui.Get<TextBox>(form, "TxtStID").Text = "2001001";
                Ui.Click(form, "BtSearch");
                // Counts rows through the binding manager of the grid's data source, so 2001001
                // gives its two result rows.
                Assert.Equal(2, form.BindingContext[grid.DataSource].Count);
                // Expects the score in the second row's third column to come back as the text
                // 92.0.
                Assert.Equal("92.0", grid[1, 2].ToString());
                Ui.Get<TextBox>(form, "TxtStID").Text = "2009999";
                Ui.Click(form, "BtSearch");
                // An unknown ID empties the grid without a message box, since this click is not
                // wrapped in Ui.Answering.
                Assert.Equal(0, form.BindingContext[grid.DataSource].Count);
            }
        }

        /// <summary>
        /// Show raises the form's Load event, so the first record is already on screen when the
        /// form is returned.
        /// </summary>
        static ModifyStInfo.FrmModifyStInfo OpenModify()
        {
            ModifyStInfo.FrmModifyStInfo form = new ModifyStInfo.FrmModifyStInfo();
            form.Show();
            return form;
        }

        [Fact]
        public void ModifyStInfoMovesThroughTheRecordsWithAMessageAtEitherEnd()
        {
            using (ModifyStInfo.FrmModifyStInfo form = OpenModify())
            {
                Assert.Equal("张三", Ui.Get<TextBox>(form, "TxtName").Text);
                // At the first record, BtPrev only shows its message and stays on the same record.
                Assert.Equal(new[] { "这是第一条记录" }, Ui.Answering(() => Ui.Click(form, "BtPrev")));
                Ui.Click(form, "BtNext");
                Assert.Equal("2001002", Ui.Get<TextBox>(form, "TxtStID").Text);
                Ui.Click(form, "BtLast");
                Assert.Equal(new[] { "这是最后一条记录" }, Ui.Answering(() => Ui.Click(form, "BtNext")));
                // BtNext at the last record shows the message and leaves 2001003 in place.
                Assert.Equal("2001003", Ui.Get<TextBox>(form, "TxtStID").Text);
                Ui.Click(form, "BtFirst");
                Assert.Equal("2001001", Ui.Get<TextBox>(form, "TxtStID").Text);
            }
        }

        [Fact]
        public void ModifyUnlocksTheFieldsAndCancelRestoresThem()
        {
            using (ModifyStInfo.FrmModifyStInfo form = OpenModify())
            {
                TextBox name = Ui.Get<TextBox>(form, "TxtName");
                Assert.False(name.Enabled);
                Ui.Click(form, "BtModify");
                Assert.True(name.Enabled);
                // Modify unlocks the fields but keeps TxtStID locked, because the ID identifies
                // the row that is written back.
                Assert.False(Ui.Get<TextBox>(form, "TxtStID").Enabled);
                name.Text = "赵六";
                Ui.Click(form, "BtCancel");
                // Cancel restores the value from before the edit and locks the fields again.
                Assert.Equal("张三", name.Text);
                Assert.False(name.Enabled);
            }
        }

        [Fact]
        public void UpdateWritesTheChangedRowToTheDatabase()
        {
            using (ModifyStInfo.FrmModifyStInfo form = OpenModify())
            {
                Ui.Click(form, "BtNext");
                Ui.Click(form, "BtModify");
                Ui.Get<TextBox>(form, "TxtTel").Text = "13900000009";
                Assert.Equal(new[] { "修改成功" }, Ui.Answering(() => Ui.Click(form, "BtUpdate")));
                Assert.Equal(new[] { "13900000009" }, Db.Column(Database, "SELECT 联系电话 FROM student_Info WHERE 学号='2001002'"));
                // The unchanged phone number of 2001001 shows that the update touched only the
                // edited row.
                Assert.Equal(new[] { "13800000001" }, Db.Column(Database, "SELECT 联系电话 FROM student_Info WHERE 学号='2001001'"));
            }
        }

        [Fact]
        public void DeleteRemovesTheRecordFromTheDatabaseAndShowsTheNextOneOrAfterTheLastTheOneBefore()
        {
            using (ModifyStInfo.FrmModifyStInfo form = OpenModify())
            {
                // When the confirmation is answered with Cancel, nothing is deleted; the next
                // click is answered with OK, the default, and deletes 2001001.
                Assert.Equal(new[] { "是否删除该学生信息？" }, Ui.Answering(() => Ui.Click(form, "BtDelete"), DialogResult.Cancel));
                Ui.Answering(() => Ui.Click(form, "BtDelete"));
                Assert.Equal("2001002", Ui.Get<TextBox>(form, "TxtStID").Text);
                Assert.Equal(new[] { "2001002", "2001003" }, Db.Column(Database, "SELECT 学号 FROM student_Info ORDER BY 学号"));
                Ui.Click(form, "BtNext");
                Assert.Equal("2001003", Ui.Get<TextBox>(form, "TxtStID").Text);
                Ui.Answering(() => Ui.Click(form, "BtDelete"));
                // Deleting the last record shows the record before it rather than the next one.
                Assert.Equal("2001002", Ui.Get<TextBox>(form, "TxtStID").Text);
                Assert.Equal(new[] { "2001002" }, Db.Column(Database, "SELECT 学号 FROM student_Info"));
                Ui.Answering(() => Ui.Click(form, "BtDelete"));
                // Deleting the only remaining record empties the table.
                Assert.Empty(Db.Column(Database, "SELECT 学号 FROM student_Info"));
            }
            using (ModifyStInfo.FrmModifyStInfo form = OpenModify())
            {
                Ui.Click(form, "BtLast");
                // A new form opened on the empty table leaves the ID box blank after BtLast and
                // raises no error.
                Assert.Equal("", Ui.Get<TextBox>(form, "TxtStID").Text);
            }
        }
    }
}
