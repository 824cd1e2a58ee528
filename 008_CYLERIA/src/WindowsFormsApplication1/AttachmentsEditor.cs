using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// The list of files a mail carries: each added file is shown by its name; GetFiles gives their paths.
    /// </summary>
    public class AttachmentsEditor : UserControl
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill, Name = "list" };
        private readonly List<string> files = new List<string>();

        public AttachmentsEditor()
        {
            this.Controls.Add(this.list);
        }

        /// <summary>Adds the file; a file that does not exist throws FileNotFoundException.</summary>
        public void AddFile(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("The file does not exist.", path);
            }
            this.files.Add(path);
            this.list.Items.Add(Path.GetFileName(path));
        }

        public List<string> GetFiles()
        {
            return new List<string>(this.files);
        }
    }
}
