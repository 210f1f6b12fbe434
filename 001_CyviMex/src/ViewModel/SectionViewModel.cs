namespace CyviMex.ViewModel
{
    /// <summary>
    /// Binds the header and footer of the main sections.
    /// </summary>
    public class SectionViewModel : BaseBindableViewModel
    {
        public override void ValidateProperty(string propertyName)
        {
        }
    }
}
