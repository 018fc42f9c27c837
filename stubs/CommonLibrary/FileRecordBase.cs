// Stands in for CommonLibrary's FileRecordBase, which can't be had: written from its callers in src/.
namespace CommonLibrary.BaseClasses
{
    /// <summary>
    /// One file found by ucExplorerStep: Name with its extension, Path its folder.
    /// </summary>
    public class FileRecordBase
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public long Length { get; set; }
        public string Extension { get; set; }

        public string GetFullPath()
        {
            return System.IO.Path.Combine(Path, Name);
        }
    }
}
