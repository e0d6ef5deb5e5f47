/*
 * Drives frmMain, one form whose tabs browse and search students, edit them one at a time, and
 * edit departments with their classes, against a StuManage database seeded with two departments,
 * three classes and three students. The constructor reseeds the tables and opens the form before
 * each test, and Dispose closes it after each test. The helpers read the IDs in the grid through
 * its binding manager, type into bound boxes, and search by choosing the column's radio button.
 * Edits stay in the form's data until btnStuSave or btnAdminSave is clicked. Each save's message
 * reports how many rows were written, and the tests then check those rows in the database.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PrjManageTests : IDisposable
    {
        readonly WinForm.frmMain form;

        public PrjManageTests()
        {
            Environment.SetEnvironmentVariable("BDP_HOSTNAME", "localhost");
            // Department must be emptied last and seeded first, because Student refers to Class
            // and Class refers to Department. Class CS0101 and CS0102 belong to 01, and MA0201
            // belongs to 02.
            Db.Exec("StuManage", "DELETE FROM Student", "DELETE FROM Class", "DELETE FROM Department",
                "INSERT INTO Department VALUES ('01','计算机系'),('02','数学系')",
                "INSERT INTO Class VALUES ('CS0101','01','软件工程'),('CS0102','01','网络'),('MA0201','02','应用数学')",
                "INSERT INTO Student VALUES ('20010001','张三','1985-03-04','CS0101','A101'),('20010002','李四','1986-05-06','MA0201','B202'),('20010003','王五','1985-07-08','CS0102','A102')");
            form = new WinForm.frmMain();
            form.Show();
            // Lets the messages queued while the form loads be handled before a test starts.
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        string[] GridIDs()
        {
            DataGrid grid = Ui.Get<DataGrid>(form, "dgStu");
            // Counts rows through the currency manager for the grid's data source and member
            // rather than through the grid. An empty search result gives an empty array.
            int count = form.BindingContext[grid.DataSource, grid.DataMember].Count;
            string[] ids = new string[count];
            for (int row = 0; row < count; row++)
                ids[row] = grid[row, 0].ToString();
            return ids;
        }

        string Text(string box)
        {
            return Ui.Get<TextBox>(form, box).Text;
        }

        void Type(string box, string text)
        {
            TextBox control = Ui.Get<TextBox>(form, box);
            control.Text = text;
            // Raises Validating as leaving the box would; by default, this is when Windows Forms
            // bindings write the text back into the bound row.
            Ui.Raise(control, "OnValidating", new System.ComponentModel.CancelEventArgs());
        }

        void Search(string radio, string key)
        {
            // The checked radio button chooses the column that btnSearch matches the key against.
            Ui.Get<RadioButton>(form, radio).Checked = true;
            Ui.Get<TextBox>(form, "txtKey").Text = key;
            Ui.Click(form, "btnSearch");
        }

        [Fact]
        public void TheStartAndViewAllListEveryStudent()
        {
            Assert.Equal(new[] { "20010001", "20010002", "20010003" }, GridIDs());
            Search("rbStuName", "李");
            Ui.Click(form, "btnViewAll");
            // After a name search has narrowed the grid, btnViewAll brings back all three
            // students.
            Assert.Equal(new[] { "20010001", "20010002", "20010003" }, GridIDs());
        }

        [Fact]
        public void SearchFindsByIDNameOrDorm()
        {
            // Keys match part of a value: 0003 finds 20010003, and A10 finds both the A101 and
            // A102 dorms.
            Search("rbStuID", "0003");
            Assert.Equal(new[] { "20010003" }, GridIDs());
            Search("rbStuName", "李");
            Assert.Equal(new[] { "20010002" }, GridIDs());
            Search("rbStuDorm", "A10");
            Assert.Equal(new[] { "20010001", "20010003" }, GridIDs());
            Search("rbStuName", "O'Brien");
            // A name containing an apostrophe finds nothing and raises no error.
            Assert.Empty(GridIDs());
        }

        [Fact]
        public void DoubleClickOpensTheEditorAndTheMovesStopAtEitherEndWithAMessage()
        {
            // A double click on the grid switches to TabPage2 and shows the current student, which
            // is the first one.
            Ui.Raise(Ui.Get<DataGrid>(form, "dgStu"), "OnDoubleClick", EventArgs.Empty);
            Assert.Same(Ui.Get<TabPage>(form, "TabPage2"), Ui.Get<TabControl>(form, "TabControl1").SelectedTab);
            Assert.Equal("张三", Text("txtStuName"));
            Assert.Equal(new[] { "无前一条信息！" }, Ui.Answering(() => Ui.Click(form, "btnPrevious")));
            Ui.Click(form, "btnNext");
            Assert.Equal("20010002", Text("txtStuID"));
            // txtDepName shows the department of the student's class: MA0201 belongs to 02, which
            // is 数学系.
            Assert.Equal("数学系", Text("txtDepName"));
            Ui.Click(form, "btnLast");
            Assert.Equal("20010003", Text("txtStuID"));
            Assert.Equal(new[] { "无后一条信息！" }, Ui.Answering(() => Ui.Click(form, "btnNext")));
            Assert.Equal("20010003", Text("txtStuID"));
            Ui.Click(form, "btnFirst");
            Assert.Equal("20010001", Text("txtStuID"));
        }

        [Fact]
        public void AddEditAndSaveWriteStudentAndCountTheRows()
        {
            Ui.Get<TabControl>(form, "TabControl1").SelectedTab = Ui.Get<TabPage>(form, "TabPage2");
            Ui.Click(form, "btnAdd");
            // btnAdd starts a new row whose ID box shows New ID until it is typed over.
            Assert.Equal("New ID", Text("txtStuID"));
            Type("txtStuID", "20010009");
            Type("txtDorm", "C303");
            // Moving to another record ends the pending edit of the new row; btnNext does the same
            // for the rename.
            Ui.Click(form, "btnFirst");
            Type("txtStuName", "张三丰");
            Ui.Click(form, "btnNext");
            // Saving writes the inserted row and the renamed row, so the message reports 2.
            Assert.Equal(new[] { "2条信息更新成功！" }, Ui.Answering(() => Ui.Click(form, "btnStuSave")));
            Assert.Equal(new[] { "C303" }, Db.Column("StuManage", "SELECT Dorm FROM Student WHERE ID='20010009'"));
            Assert.Equal(new[] { "张三丰" }, Db.Column("StuManage", "SELECT Name FROM Student WHERE ID='20010001'"));
            // With nothing pending, a second save reports 0.
            Assert.Equal(new[] { "0条信息更新成功！" }, Ui.Answering(() => Ui.Click(form, "btnStuSave")));
        }

        [Fact]
        public void DeleteAsksThenDeletesTheShownStudentEachTime()
        {
            // Answering Cancel keeps the record; each later click is answered with OK and deletes
            // the shown student, then shows the next one.
            Assert.Equal(new[] { "是否删除该学生信息？" }, Ui.Answering(() => Ui.Click(form, "btnDel"), DialogResult.Cancel));
            Ui.Answering(() => Ui.Click(form, "btnDel"));
            Assert.Equal("20010002", Text("txtStuID"));
            Ui.Answering(() => Ui.Click(form, "btnDel"));
            Assert.Equal("20010003", Text("txtStuID"));
            // The two deletions stay in the form until saved, and then only 20010003 remains.
            Assert.Equal(new[] { "2条信息更新成功！" }, Ui.Answering(() => Ui.Click(form, "btnStuSave")));
            Assert.Equal(new[] { "20010003" }, Db.Column("StuManage", "SELECT ID FROM Student"));
            Search("rbStuName", "O'Brien");
            // With the grid empty after a search, delete leaves nothing to save.
            Ui.Answering(() => Ui.Click(form, "btnDel"));
            Assert.Equal(new[] { "0条信息更新成功！" }, Ui.Answering(() => Ui.Click(form, "btnStuSave")));
        }

        [Fact]
        public void SelectClassPutsTheChosenClassIntoClsIDAndShowsItsDepartmentAndSavesIt()
        {
            Ui.Raise(Ui.Get<DataGrid>(form, "dgStu"), "OnDoubleClick", EventArgs.Empty);
            Ui.Modal(() => Ui.Click(form, "btnSelCls"), dialog =>
            {
                ComboBox departments = Ui.Get<ComboBox>(dialog, "cbDepName");
                // The dialog lists departments in ID order.
                Assert.Equal(new[] { "计算机系", "数学系" }, new[] { departments.GetItemText(departments.Items[0]), departments.GetItemText(departments.Items[1]) });
                departments.SelectedIndex = 1;
                ComboBox classes = Ui.Get<ComboBox>(dialog, "cbClsName");
                Assert.Single(classes.Items);
                // Choosing the second department narrows the class list to its single class.
                Assert.Equal("应用数学", classes.Text);
                Ui.Click(dialog, "btnOK");
            });
            Assert.Equal("MA0201", Text("txtClsID"));
            Assert.Equal("数学系", Text("txtDepName"));
            Ui.Click(form, "btnNext");
            Ui.Click(form, "btnPrevious");
            // Moving away and back still shows MA0201, so the choice was written into the
            // student's row and not only into the box.
            Assert.Equal("MA0201", Text("txtClsID"));
            Assert.Equal(new[] { "1条信息更新成功！" }, Ui.Answering(() => Ui.Click(form, "btnStuSave")));
            Assert.Equal(new[] { "MA0201" }, Db.Column("StuManage", "SELECT ClsID FROM Student WHERE ID='20010001'"));
        }

        [Fact]
        public void SystemManagementShowsDepartmentsWithTheirClassesAndSavesBoth()
        {
            Ui.Get<TabControl>(form, "TabControl1").SelectedTab = Ui.Get<TabPage>(form, "TabPage3");
            DataGrid departments = Ui.Get<DataGrid>(form, "dgDep");
            DataGrid classes = Ui.Get<DataGrid>(form, "dgCls");
            // Column 1 of the department grid is the name.
            Assert.Equal("计算机系", departments[0, 1]);
            // The grids are master and detail: with department 01 current, the class grid holds
            // its two classes.
            Assert.Equal(2, form.BindingContext[classes.DataSource, classes.DataMember].Count);
            form.BindingContext[departments.DataSource, departments.DataMember].Position = 1;
            // Moving the department manager to position 1 switches the class grid to MA0201.
            Assert.Equal("MA0201", classes[0, 0]);
            DataSet admin = Ui.Get<DataSet>(form, "dsAdmin1");
            // Rows are added straight to the tables of dsAdmin1, a new department with a class
            // under it, and department 01 is renamed; one btnAdminSave then writes both tables.
            admin.Tables["Department"].Rows.Add("03", "物理系");
            admin.Tables["Class"].Rows.Add("PH0301", "03", "理论物理");
            admin.Tables["Department"].Rows[0]["Name"] = "计算机科学系";
            Assert.Equal(new[] { "更新成功！" }, Ui.Answering(() => Ui.Click(form, "btnAdminSave")));
            Assert.Equal(new[] { "计算机科学系", "数学系", "物理系" }, Db.Column("StuManage", "SELECT Name FROM Department ORDER BY ID"));
            Assert.Equal(new[] { "03" }, Db.Column("StuManage", "SELECT DepID FROM Class WHERE ID='PH0301'"));
        }
    }
}
