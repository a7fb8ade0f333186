namespace EldaTra.ViewModels
{
    /// <summary>
    /// The same message as the error dialog's, in the information colours of its view.
    /// </summary>
    public class InfoDialogViewModel : ErrorDialogViewModel
    {
    }
}
