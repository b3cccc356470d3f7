// Does the game's part: one pawn for each "name:age" argument; the mod's start-up, options page
// and several years of ticks.
using System;
using RimWorld;
using TeenPassionGain;
using UnityEngine;
using Verse;

// The skill defs are added before any Pawn is made, because each pawn's skill tracker copies the
// def list when the pawn is constructed.
foreach (string label in new[] { "shooting", "melee", "construction", "cooking", "plants" })
    DefDatabase<SkillDef>.AllDefsListForReading.Add(new SkillDef { label = label });

Game game = new Game();
foreach (string arg in args)
{
    string[] nameAndAge = arg.Split(':');
    // Each argument must have the form "name:age"; without a colon or with a non-numeric age, this
    // line throws.
    game.CurrentMap.mapPawns.AllPawns.Add(new Pawn(nameAndAge[0], int.Parse(nameAndAge[1])));
}
Current.Game = game;

TeenPassionGainMod mod = new TeenPassionGainMod(new ModContentPack(AppContext.BaseDirectory));
// Runs the start-up hooks once Current.Game is set, so anything they do to the current game
// reaches this one.
LongEventHandler.RunStartup(typeof(TeenPassionGainMod).Assembly);

Console.WriteLine($"== {mod.SettingsCategory()} ==");
mod.DoSettingsWindowContents(new Rect());
mod.WriteSettings();

// Each round ticks every component 60 times and then ages every pawn by one year.
for (int year = 0; year < 8; year++)
{
    foreach (GameComponent component in game.components)
        for (int tick = 0; tick < 60; tick++)
            component.GameComponentTick();
    foreach (Pawn pawn in game.CurrentMap.mapPawns.AllPawns)
        pawn.ageTracker.AgeBiologicalYears++;
}
