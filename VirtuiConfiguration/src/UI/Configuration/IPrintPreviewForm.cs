/*
 * A dialog that holds preview text through both SetFormattedText and the FormattedText property.
 */
namespace EVTADOR.VIRTUi.UI.Configuration
{
    public interface IPrintPreviewForm : IDialog
    {
        void SetFormattedText(string previewText);

        string FormattedText { get; set; }
    }
}
