/*
 * Builds a form titled CalneTro whose only content is a label, centred and filling the window,
 * showing the name and SharedResources.MessengerVersion.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CalneTro
{
    class Splash : Form
    {
        public Splash()
        {
            Text = "CalneTro";
            Label label = new Label();
            label.Text = "CalneTro " + SharedResources.MessengerVersion;
            label.Dock = DockStyle.Fill;
            label.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(label);
        }
    }
}
