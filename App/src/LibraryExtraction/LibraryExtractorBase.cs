namespace LibraryExtraction
{
    using Platforms;

    internal interface LibraryExtractorBase
    {
        string GetLibraryPath(Platform platform);

        void DeleteExtractedLibraries();
    }
}
