/*
 * Holds the birthday passion-gain chance as a percentage, saved and loaded with a default of 50.
 */
using Verse;

namespace TeenPassionGain
{
    public class ModSettings_TeenPassion : ModSettings
    {
        public int chancePercent = 50;
        
        public override void ExposeData()
        {
            base.ExposeData();
            Scribe_Values.Look(ref chancePercent, "chancePercent", 50);
        }
    }
}
