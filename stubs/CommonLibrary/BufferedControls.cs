// Stands in for CommonLibrary's buffered controls, which can't be had: written from their callers in src/.
using System.Windows.Forms;

namespace CommonLibrary.Components
{
    public class ucBufferedPanel : Panel
    {
        public ucBufferedPanel()
        {
            this.DoubleBuffered = true;
        }
    }

    public class ucBuferedListView : ListView
    {
        public ucBuferedListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
