/*
 * Creates the mod entry, loads the settings into a static field that the tick component reads, and
 * draws the options page with a percentage slider and two labels.
 */
using Verse;
using UnityEngine;

namespace TeenPassionGain
{
    public class TeenPassionGainMod : Mod
    {
        public static ModSettings_TeenPassion settings;
        
        public TeenPassionGainMod(ModContentPack content) : base(content)
        {
            settings = GetSettings<ModSettings_TeenPassion>();
        }
        
        public override void DoSettingsWindowContents(Rect inRect)
        {
            Listing_Standard listing = new Listing_Standard();
            listing.Begin(inRect);
            listing.Label($"获得兴趣的概率 (%) : {settings.chancePercent}%");
            // The slider returns a float from 0 to 100 and the cast truncates it, so 49.7 is
            // stored as 49.
            settings.chancePercent = (int)listing.Slider(settings.chancePercent, 0f, 100f);
            listing.Label("每次生日时触发兴趣提升的百分比概率，0-100");
            listing.End();
        }
        
        public override string SettingsCategory()
        {
            return "少年兴趣成长";
        }
    }
}
