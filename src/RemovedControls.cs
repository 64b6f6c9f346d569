/*
 * User control showing a checkbox tree beside tabs of four read-only grids.
 */
using System.Windows.Forms;

namespace PrinoVex.MailMigration
{
    public partial class RemovedControls : UserControl
    {
        public RemovedControls()
        {
            // Creates all child controls; the public fields stay null until this runs.
            InitializeComponent();
        }
    }
}
