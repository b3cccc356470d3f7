/*
 * Drives the mod through the stubbed game and checks both the state it leaves and the messages it
 * prints to the console. Each test starts from its own temporary settings folder, a def list
 * holding only cooking, a new Game, a mod and a component built on that Game. Tick stands in for
 * time passing: it may first age every pawn, then it runs the component for 60 ticks.
 */
using System;
using System.IO;
using System.Linq;
using RimWorld;
using TeenPassionGain;
using UnityEngine;
using Verse;
using Xunit;

public class TeenPassionGainTests
{
    /// <summary>
    /// Each test instance gets a new temporary folder, so a settings file written in one test never
    /// reaches another.
    /// </summary>
    private readonly ModContentPack content = new ModContentPack(Directory.CreateTempSubdirectory().FullName);
    private readonly SkillDef cooking = new SkillDef { label = "cooking" };
    private readonly StringWriter output = new StringWriter();
    private readonly TeenPassionGainMod mod;
    private readonly TeenPassionGainComponent component;

    public TeenPassionGainTests()
    {
        // DefDatabase is static and shared by the tests; after it is reset to cooking alone, each
        // pawn made afterwards has exactly one skill record.
        DefDatabase<SkillDef>.AllDefsListForReading.Clear();
        DefDatabase<SkillDef>.AllDefsListForReading.Add(cooking);
        Current.Game = new Game();
        mod = new TeenPassionGainMod(content);
        component = new TeenPassionGainComponent(Current.Game);
        // Captures what Messages.Message prints in the stub, so tests can assert on the text or on
        // its absence.
        Console.SetOut(output);
    }

    private Pawn AddPawn(int age, bool humanlike = true)
    {
        Pawn pawn = new Pawn("Ann", age, humanlike);
        Current.Game.CurrentMap.mapPawns.AllPawns.Add(pawn);
        return pawn;
    }

    /// <summary>
    /// With the default ageRise of 0, this lets the component see pawns at their present age before
    /// any birthday.
    /// </summary>
    private void Tick(int ageRise = 0)
    {
        foreach (Pawn pawn in Current.Game.CurrentMap.mapPawns.AllPawns)
            pawn.ageTracker.AgeBiologicalYears += ageRise;
        for (int tick = 0; tick < 60; tick++)
            component.GameComponentTick();
    }

    [Fact]
    public void SettingsDefaultTo50AndLoadWhatWasWritten()
    {
        Assert.Equal(50, TeenPassionGainMod.settings.chancePercent);
        TeenPassionGainMod.settings.chancePercent = 7;
        mod.WriteSettings();
        // A second mod built over the same folder reads the file just written, which the following
        // assertion checks through the static settings.
        new TeenPassionGainMod(content);
        Assert.Equal(7, TeenPassionGainMod.settings.chancePercent);
    }

    [Fact]
    public void OptionsPageStoresTheSliderValueAsInt()
    {
        Assert.Equal("少年兴趣成长", mod.SettingsCategory());
        // The stub slider reads this line; the test expects 49.7 to be stored as 49, cut down
        // rather than rounded.
        Console.SetIn(new StringReader("49.7"));
        mod.DoSettingsWindowContents(new Rect());
        Assert.Equal(49, TeenPassionGainMod.settings.chancePercent);
    }

    [Fact]
    public void BirthdaysRaisePassionNoneToMinorToMajor()
    {
        TeenPassionGainMod.settings.chancePercent = 100;
        SkillRecord skill = AddPawn(12).skills.GetSkill(cooking);
        Tick();
        Tick(1);
        Assert.Equal(Passion.Minor, skill.passion);
        Assert.Contains("好奇", output.ToString());
        Tick(1);
        Assert.Equal(Passion.Major, skill.passion);
        Assert.Contains("狂热", output.ToString());
    }

    [Fact]
    public void NoRaisePast18ForNonHumanlikeOnFirstSightingWithChance0OrForUnusableSkills()
    {
        TeenPassionGainMod.settings.chancePercent = 100;
        // These are an 18-year-old, a non-humanlike pawn, one with cooking already Major, and one
        // with cooking disabled; the 15-year-old added below is first seen only at its birthday.
        Pawn[] pawns = { AddPawn(18), AddPawn(12, humanlike: false), AddPawn(12), AddPawn(12) };
        pawns[2].skills.GetSkill(cooking).passion = Passion.Major;
        pawns[3].skills.GetSkill(cooking).TotallyDisabled = true;
        Tick();
        AddPawn(15);
        Tick(1);
        // With the chance at 0, this last birthday round must also print nothing.
        TeenPassionGainMod.settings.chancePercent = 0;
        Tick(1);
        Assert.Empty(output.ToString());
    }

    [Fact]
    public void StartUpAddsTheComponentOnce()
    {
        LongEventHandler.RunStartup(typeof(TeenPassionGainMod).Assembly);
        Assert.Single(Current.Game.components.OfType<TeenPassionGainComponent>());
    }
}
