using System;
using System.Windows.Forms;
using Act.Framework;
using Act.Framework.Opportunities;
using Act.UI;
using CYLERIA.UI.Forms.Quoting;

namespace CYLERIA.PlugIn
{
    /// <summary>
    /// The add-in's start: when Act! loads it, it holds the Act! window for the add-in (ActCore) and puts
    /// one command into the window's tool strip ("ActToolStrip"), which opens the quote of the current
    /// opportunity.
    /// </summary>
    public class QuotingPlugin : IPlugin
    {
        private ActApplication application;
        private ToolStripButton quoteButton;

        public void OnLoad(ActApplication app)
        {
            application = app;
            ActCore.ActApplication = app;
            foreach (Control control in app.Controls)
            {
                ToolStrip toolStrip = control as ToolStrip;
                if (toolStrip != null && toolStrip.Name == "ActToolStrip")
                {
                    quoteButton = new ToolStripButton("Quote") { Name = "QuoteButton" };
                    quoteButton.Click += OnQuoteClick;
                    toolStrip.Items.Add(quoteButton);
                    break;
                }
            }
        }

        public void OnUnLoad()
        {
            if (quoteButton != null)
            {
                quoteButton.Owner?.Items.Remove(quoteButton);
                quoteButton.Dispose();
                quoteButton = null;
            }
        }

        /// <summary>Opens FormQuoting on the opportunity the window shows; nothing without one.</summary>
        private void OnQuoteClick(object sender, EventArgs e)
        {
            Opportunity opportunity = application.ApplicationState.CurrentOpportunity;
            if (opportunity == null)
            {
                return;
            }
            using (FormQuoting form = new FormQuoting(opportunity))
            {
                form.ShowDialog(application);
            }
        }
    }
}
