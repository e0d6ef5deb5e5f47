/*
 * The read button clears the list, then steps through the named file with XmlTextReader, adding
 * one line for each element and each text or CDATA node. Comments, whitespace and the other node
 * kinds add nothing. Any error ends the reading and appends its message.
 */
namespace ReadForm
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;

    // Reads an XML file and lists each element, with its attributes, and each text, indented by depth.
    public class TWinForm1 : Form
    {
        private Label Label1;
        private TextBox txtFile;
        private Button btnRead;
        private ListBox lbNodes;

        public TWinForm1()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.Label1 = new Label();
            this.txtFile = new TextBox();
            this.btnRead = new Button();
            this.lbNodes = new ListBox();
            this.SuspendLayout();
            // Label1
            this.Label1.Location = new Point(8, 12);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(48, 16);
            this.Label1.Text = "文件：";
            // txtFile
            this.txtFile.Location = new Point(56, 8);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new Size(320, 21);
            this.txtFile.TabIndex = 0;
            // btnRead
            this.btnRead.Location = new Point(384, 8);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(72, 24);
            this.btnRead.TabIndex = 1;
            this.btnRead.Text = "读取";
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            // lbNodes
            this.lbNodes.Location = new Point(8, 40);
            this.lbNodes.Name = "lbNodes";
            this.lbNodes.Size = new Size(448, 304);
            this.lbNodes.TabIndex = 2;
            // TWinForm1
            this.AcceptButton = this.btnRead;
            this.ClientSize = new Size(464, 352);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.lbNodes);
            this.Name = "TWinForm1";
            this.Text = "XmlReader";
            this.ResumeLayout(false);
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            this.lbNodes.Items.Clear();
            XmlTextReader reader = null;
            try
            {
                reader = new XmlTextReader(this.txtFile.Text);
                while (reader.Read())
                {
                    // Two spaces per level: a root element gets none, and a node at depth 2 gets
                    // four.
                    string indent = new string(' ', reader.Depth * 2);
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string line = indent + reader.Name;
                        // Leaving the reader on the last attribute is harmless; the next Read()
                        // moves on past the element as usual.
                        while (reader.MoveToNextAttribute())
                        {
                            line = line + " " + reader.Name + "=\"" + reader.Value + "\"";
                        }
                        this.lbNodes.Items.Add(line);
                    }
                    else if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                    {
                        this.lbNodes.Items.Add(indent + reader.Value);
                    }
                }
            }
            catch (Exception exception)
            {
                // The message is added after any lines already listed, so output read before a
                // parse error stays visible.
                this.lbNodes.Items.Add(exception.Message);
            }
            finally
            {
                // The reader is null only if its constructor threw.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }
}
