namespace QuateLin.ViewModels
{
    /// <summary>
    /// The view model of the database choice dialog.
    /// </summary>
    public interface IDBSelectionViewModel
    {
    }
}
