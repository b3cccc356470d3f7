// A plain stand-in for the game that hosts the mod: only the types and members that src/ and
// example/ use, each doing its plain work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace UnityEngine
{
    /// <summary>
    /// Empty here, unlike Unity's Rect, which carries a position and a size.
    /// </summary>
    public struct Rect { }
}

namespace RimWorld
{
    public enum Passion { None, Minor, Major }

    public class SkillDef
    {
        public string label;
    }

    public class SkillRecord
    {
        public SkillDef def;
        public Passion passion;
        public bool TotallyDisabled;
    }

    public class MessageTypeDef { }

    public static class MessageTypeDefOf
    {
        public static MessageTypeDef NeutralEvent = new MessageTypeDef();
    }

    public static class Messages
    {
        /// <summary>
        /// Prints the text to the console and ignores the look target and the message type, whereas
        /// the game shows the text as an on-screen message.
        /// </summary>
        public static void Message(string text, Verse.Pawn lookTarget, MessageTypeDef type) => Console.WriteLine(text);
    }
}

namespace Verse
{
    using RimWorld;

    public class ModContentPack
    {
        public string RootDir;

        public ModContentPack(string rootDir) => RootDir = rootDir;
    }

    public class ModSettings
    {
        public virtual void ExposeData() { }
    }

    public static class Scribe_Values
    {
        // Set while settings are loaded or saved: the values by label.
        internal static Dictionary<string, string> loading, saving;

        public static void Look<T>(ref T value, string label, T defaultValue)
        {
            if (saving != null)
                saving[label] = Convert.ToString(value, CultureInfo.InvariantCulture);
            else if (loading != null)
                value = loading.TryGetValue(label, out string text) ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
        }
    }

    public abstract class Mod
    {
        private readonly string settingsFile;
        private ModSettings modSettings;

        public Mod(ModContentPack content) => settingsFile = Path.Combine(content.RootDir, GetType().Name + ".settings");

        public T GetSettings<T>() where T : ModSettings, new()
        {
            modSettings = new T();
            if (File.Exists(settingsFile))
            {
                Scribe_Values.loading = File.ReadLines(settingsFile).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1]);
                modSettings.ExposeData();
                Scribe_Values.loading = null;
            }
            return (T)modSettings;
        }

        public void WriteSettings()
        {
            Scribe_Values.saving = new Dictionary<string, string>();
            modSettings.ExposeData();
            File.WriteAllLines(settingsFile, Scribe_Values.saving.Select(pair => pair.Key + "=" + pair.Value));
            Scribe_Values.saving = null;
        }

        public virtual void DoSettingsWindowContents(Rect inRect) { }

        public virtual string SettingsCategory() => "";
    }

    public class Listing_Standard
    {
        public void Begin(Rect rect) { }

        public void Label(string label) => Console.WriteLine(label);

        public float Slider(float value, float min, float max)
        {
            Console.WriteLine($"{min}-{max}: {value}");
            // Takes the new value from a typed console line instead of a slider the player drags,
            // as the game does; a value out of range is clamped, and text that does not parse
            // keeps the old value.
            return float.TryParse(Console.ReadLine(), CultureInfo.InvariantCulture, out float entered) ? Math.Clamp(entered, min, max) : value;
        }

        public void End() { }
    }

    public class StaticConstructorOnStartup : Attribute { }

    public static class LongEventHandler
    {
        private static readonly Queue<Action> queued = new Queue<Action>();

        /// <summary>
        /// Ignores the text key, the asynchronous flag and the exception handler, which the game
        /// uses for its loading screen and for errors; the action runs only when RunStartup drains
        /// the queue.
        /// </summary>
        public static void QueueLongEvent(Action action, string textKey, bool doAsynchronously, Action<Exception> exceptionHandler) => queued.Enqueue(action);

        // The game's start-up: the static constructors of the marked types, then the queued events.
        public static void RunStartup(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes().Where(type => type.IsDefined(typeof(StaticConstructorOnStartup))))
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            while (queued.Count > 0)
                queued.Dequeue()();
        }
    }

    public static class Rand
    {
        public static int Range(int min, int max) => Random.Shared.Next(min, max);
    }

    public static class GenCollection
    {
        public static T RandomElement<T>(this List<T> list) => list[Rand.Range(0, list.Count)];
    }

    public static class DefDatabase<T>
    {
        public static List<T> AllDefsListForReading = new List<T>();
    }

    public abstract class GameComponent
    {
        public virtual void GameComponentTick() { }
    }

    public class Game
    {
        public List<GameComponent> components = new List<GameComponent>();
        public Map CurrentMap = new Map();
    }

    public static class Current
    {
        public static Game Game;
    }

    public static class Find
    {
        public static Map CurrentMap => Current.Game?.CurrentMap;
    }

    public class Map
    {
        public MapPawns mapPawns = new MapPawns();
    }

    public class MapPawns
    {
        public List<Pawn> AllPawns = new List<Pawn>();
    }

    public class RaceProperties
    {
        public bool Humanlike;
    }

    public class Pawn_AgeTracker
    {
        public int AgeBiologicalYears;
    }

    public class Pawn_SkillTracker
    {
        public List<SkillRecord> skills = DefDatabase<SkillDef>.AllDefsListForReading.Select(def => new SkillRecord { def = def }).ToList();

        public SkillRecord GetSkill(SkillDef def) => skills.Find(record => record.def == def);
    }

    public class Pawn
    {
        public string NameShortColored;
        public RaceProperties RaceProps = new RaceProperties();
        public Pawn_AgeTracker ageTracker = new Pawn_AgeTracker();
        public Pawn_SkillTracker skills = new Pawn_SkillTracker();

        public Pawn(string name, int age, bool humanlike = true)
        {
            NameShortColored = name;
            ageTracker.AgeBiologicalYears = age;
            RaceProps.Humanlike = humanlike;
        }
    }
}
