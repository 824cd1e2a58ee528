// Stand-in for Infragistics (Infragistics.Win): the appearance whose image a group shows.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    public abstract partial class AppearanceBase
    {
        private Image image;

        public object Image
        {
            get { return image; }
            set
            {
                image = value as Image;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        internal event EventHandler Changed;
    }

    public partial class Appearance : AppearanceBase
    {
    }
}
