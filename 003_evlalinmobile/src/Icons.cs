namespace evlalin.mobile
{
    /// <summary>
    /// Material Design Icons glyphs (MDIconFont) named for XAML's x:Static.
    /// </summary>
    public static class Icons
    {
        public const string ic_photo_camera = "\U000F0100";
        public const string ic_search = "\U000F0349";
        public const string ic_close = "\U000F0156";
        public const string ic_check = "\U000F012C";
    }
}
