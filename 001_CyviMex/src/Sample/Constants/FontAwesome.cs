namespace CyviMex.Sample.Constants
{
    /// <summary>
    /// Font Awesome glyphs, drawn with the FontAwesomeSolid family.
    /// </summary>
    public static class FontAwesome
    {
        [CustomAttributes.Solid]
        public const string Cancel = "\uf00d";

        [CustomAttributes.Solid]
        public const string ArrowLeft = "\uf060";
    }
}
