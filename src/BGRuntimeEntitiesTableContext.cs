/*
 * What an entities table hands to its cells: the editor's GUI customization.
 */
namespace BansheeGz.BGDatabase
{
    public class BGRuntimeEntitiesTableContext
    {
        public BGGUICustomization guiCustomization;
    }
}
