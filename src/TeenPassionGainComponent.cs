/*
 * Watches humanlike pawns on the current map and, when one's biological age rises to a value from
 * 13 to 18, rolls against the configured chance to raise one skill's passion a step. The tick
 * check runs every 60 ticks and compares each pawn's age with the last age recorded for it; the
 * chosen skill is raised and announced in a message. A startup registrar queues adding the
 * component to a running game.
 */
using System.Collections.Generic;
using RimWorld;
using Verse;

namespace TeenPassionGain
{
    public class TeenPassionGainComponent : GameComponent
    {
        private int tickCounter = 0;
        /// <summary>
        /// Age last seen for each pawn; a birthday is any increase over this value.
        /// </summary>
        private Dictionary<Pawn, int> lastAge = new Dictionary<Pawn, int>();
        
        public TeenPassionGainComponent(Game game)
        {
        }
        
        public override void GameComponentTick()
        {
            if (TeenPassionGainMod.settings == null) return;
            
            tickCounter++;
            if (tickCounter < 60) return; // Check once per second (60 ticks)
            
            tickCounter = 0;
            
            if (Find.CurrentMap == null) return;
            
            foreach (Pawn pawn in Find.CurrentMap.mapPawns.AllPawns)
            {
                if (pawn?.RaceProps.Humanlike != true) continue;
                
                int currentAge = pawn.ageTracker.AgeBiologicalYears;
                
                // A pawn's first sighting only records its age, so a pawn first seen at 15 gets no
                // roll until it turns 16.
                if (!lastAge.ContainsKey(pawn))
                {
                    lastAge[pawn] = currentAge;
                    continue;
                }
                
                int recordedAge = lastAge[pawn];
                
                // Ages are compared rather than counted, so a jump from 12 to 14 between checks
                // gives one roll. The integer roll runs from 0 to 99, so a chance of 50 passes on
                // 0 through 49, 0 never passes and 100 always does.
                if (currentAge > recordedAge && currentAge >= 13 && currentAge <= 18)
                {
                    // Birthday triggered
                    if (Rand.Range(0, 100) < TeenPassionGainMod.settings.chancePercent)
                    {
                        UpgradeRandomSkill(pawn);
                    }
                }
                lastAge[pawn] = currentAge;
            }
        }
        
        private void UpgradeRandomSkill(Pawn pawn)
        {
            List<SkillDef> validSkills = new List<SkillDef>();
            
            foreach (SkillDef skillDef in DefDatabase<SkillDef>.AllDefsListForReading)
            {
                SkillRecord skill = pawn.skills.GetSkill(skillDef);
                // Only skills that the pawn has, that are not fully disabled and that are not yet
                // Major qualify, so Major is the ceiling.
                if (skill != null && !skill.TotallyDisabled && skill.passion != Passion.Major)
                {
                    validSkills.Add(skillDef);
                }
            }
            
            if (validSkills.Count == 0) return;
            
            SkillDef selectedSkill = validSkills.RandomElement();
            SkillRecord skillRecord = pawn.skills.GetSkill(selectedSkill);
            
            if (skillRecord.passion == Passion.None)
            {
                skillRecord.passion = Passion.Minor;
            }
            else if (skillRecord.passion == Passion.Minor)
            {
                skillRecord.passion = Passion.Major;
            }
            
            // This is read after the raise, so the text names the new level.
            string passionText = skillRecord.passion == Passion.Minor ? "好奇" : "狂热";
            Messages.Message(
                $"{pawn.NameShortColored} 在 {pawn.ageTracker.AgeBiologicalYears} 岁生日时将对 {selectedSkill.label} 的兴趣提升至 {passionText}！",
                pawn,
                MessageTypeDefOf.NeutralEvent
            );
        }
    }
    
    [StaticConstructorOnStartup]
    public static class ComponentRegistrar
    {
        static ComponentRegistrar()
        {
            LongEventHandler.QueueLongEvent(() =>
            {
                if (Current.Game != null)
                {
                    // Adds the component only if the game has none, so a second ticking instance
                    // is not created.
                    if (Current.Game.components.Find(c => c is TeenPassionGainComponent) == null)
                    {
                        Current.Game.components.Add(new TeenPassionGainComponent(Current.Game));
                    }
                }
            }, "RegisteringTeenPassionGain", false, null);
        }
    }
}
