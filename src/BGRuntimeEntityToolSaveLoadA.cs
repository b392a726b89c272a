/*
 * The base of the runtime save and load tools: the file they work with, which the file-browser
 * integration reads and sets.
 */
namespace BansheeGz.BGDatabase
{
    public abstract class BGRuntimeEntityToolSaveLoadA
    {
        public static string Path;
    }
}
