using System.Diagnostics;

namespace QBImportTable.Classes
{
    /// <summary>
    /// The members the settings form calls on MergeHelper: the plug-in's own session, the
    /// templates folder and the template being edited.
    /// </summary>
    public partial class MergeHelper
    {
        public MergeHelper()
            : this(QBCore._act.ActFramework)
        {
        }

        // The folder holding the mail merge templates.
        public string GetTemplates()
        {
            return TemplateDirectoryPath;
        }

        public string EditedTemplate
        {
            get { return TemplatePath; }
        }

        // Opens the templates folder for the user to manage its files.
        public static void ManageTemplates(string templateDirectory)
        {
            Process.Start(templateDirectory);
        }
    }
}
