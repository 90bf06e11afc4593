/*
 * Matches members that System.Windows.Forms.Form already has, so any Form subclass can implement
 * this interface without extra code.
 */
using System.Windows.Forms;

namespace EVTADOR.VIRTUi.UI
{
    public interface IDialog
    {
        DialogResult ShowDialog(IWin32Window parent);

        void Refresh();

        void Close();

        void Dispose();

        void Hide();

        void Show();

        bool Visible { get; set; }
    }
}
