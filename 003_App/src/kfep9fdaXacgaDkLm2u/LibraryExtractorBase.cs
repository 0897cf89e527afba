namespace kfep9fdaXacgaDkLm2u
{
    using gwe0kkd8gEDDe9lpO97;

    internal interface LibraryExtractorBase
    {
        string GetLibraryPath(Platform platform);

        void DeleteExtractedLibraries();
    }
}
