// A plain stand-in for the parts of the game and its engine that this mod calls; it is not the game.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Verse;

namespace UnityEngine { public class Mathf { } }
namespace Verse.Sound { public class SoundStarter { } }

namespace RimWorld
{
    /// <summary>
    /// Spring here only calls SpringSub; the game's version also plays the trap sound and destroys
    /// the trap when trapDestroyOnSpring is set.
    /// </summary>
    public abstract class Building_Trap : Thing { public void Spring(Pawn p) => SpringSub(p); protected abstract void SpringSub(Pawn p); }
}

namespace Verse
{
    public class Def { public string defName; }
    public class StatDef : Def { }
    public class RulePackDef : Def { }
    public class ThingDef : Def { public BuildingProperties building; public StatBases statBases; }
    public class DamageDef : Def { public string workerClass; public float stabChanceOfForcedInternal; }
    public class BuildingProperties { public bool trapDestroyOnSpring; }
    public class StatBases { public float TrapMeleeDamage, SharpDamageMultiplier; }
    public class Map { }
    public class Pawn : Thing { public Pawn_HealthTracker health = new Pawn_HealthTracker(); }
    public class Pawn_HealthTracker { public HediffSet hediffSet = new HediffSet(); }
    public class BattleLogEntry_DamageTaken { public BattleLogEntry_DamageTaken(Pawn recipient, RulePackDef ruleDef, Pawn initiator) { } }
    public static class Find { public static List<BattleLogEntry_DamageTaken> BattleLog = new List<BattleLogEntry_DamageTaken>(); }
    public static class DamageDefOf { public static DamageDef Stab = new DamageDef { defName = "Stab" }; }
    public static class RulePackDefOf { public static RulePackDef DamageEvent_TrapSpike = new RulePackDef(); }
    public static class StatDefOf { public static StatDef TrapMeleeDamage = new StatDef { defName = "TrapMeleeDamage" }, SharpDamageMultiplier = new StatDef { defName = "SharpDamageMultiplier" }; }
    public class DamageWorker_Stab : DamageWorker { }
    public enum BodyPartHeight { Undefined, Bottom }
    public enum BodyPartDepth { Undefined, Inside }
    public class BodyPartRecord { public string label; public BodyPartHeight height; public BodyPartDepth depth; public BodyPartRecord parent; }

    /// <summary>
    /// GetStatValueAbstract ignores stuff and just reads the field of def.statBases named by the
    /// stat, whereas the game's stat calculation also applies the stuff's factors and offsets.
    /// </summary>
    public static class StatExtension { public static float GetStatValue(this Thing thing, StatDef stat) => thing.def.GetStatValueAbstract(stat, thing.Stuff); public static float GetStatValueAbstract(this ThingDef def, StatDef stat, ThingDef stuff) => (float)typeof(StatBases).GetField(stat.defName).GetValue(def.statBases); }
    public static class Rand { static readonly Random random = new Random(); public static float Value => (float)random.NextDouble(); public static bool Chance(float chance) => Value < chance; }
    public struct FloatRange { public float min, max; public FloatRange(float min, float max) { this.min = min; this.max = max; } public float RandomInRange => min + Rand.Value * (max - min); }

    public struct DamageInfo
    {
        public enum SourceCategory { ThingOrUnknown }
        public DamageDef Def; public float Amount;
        /// <summary>
        /// Depth is fixed at Undefined in this stub, while the game's DamageInfo reports the body
        /// depth set for the hit.
        /// </summary>
        public BodyPartDepth Depth => BodyPartDepth.Undefined;
        public DamageInfo(DamageDef def, float amount, float armorPenetration, float angle, Thing instigator, BodyPartRecord hitPart, ThingDef weapon, SourceCategory category, Thing intendedTarget) { Def = def; Amount = amount; }
    }

    public static class DefDatabase<T> where T : Def
    {
        static readonly List<Def> defs = new List<Def>();
        /// <summary>
        /// errorOnFail is ignored, so a missing name just gives null, where the game also logs an
        /// error.
        /// </summary>
        public static T GetNamed(string defName, bool errorOnFail) => DefDatabase<Def>.defs.OfType<T>().FirstOrDefault(d => d.defName == defName);

        public static void Load(string file)
        {
            foreach (XElement element in XDocument.Load(file).Root.Elements())
            {
                DefDatabase<Def>.defs.Add((Def)new XmlSerializer(Type.GetType("Verse." + element.Name)).Deserialize(element.CreateReader()));
            }
        }
    }

    public class Thing
    {
        public ThingDef def, Stuff;
        public virtual void SpawnSetup(Map map, bool respawningAfterLoad) { }

        public DamageWorker.DamageResult TakeDamage(DamageInfo dinfo)
        {
            string part = "";
            if (this is Pawn pawn)
            {
                DamageWorker worker = (DamageWorker)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(dinfo.Def.workerClass)).First(t => t != null));
                worker.def = dinfo.Def;
                part = " to the " + worker.ChooseHitPart(dinfo, pawn).label;
            }
            Console.WriteLine($"{GetType().Name} takes {dinfo.Amount:0.##} {dinfo.Def.defName} damage{part}.");
            return new DamageWorker.DamageResult();
        }
    }

    public class HediffSet
    {
        static readonly BodyPartRecord leg = new BodyPartRecord { label = "leg", height = BodyPartHeight.Bottom };
        readonly List<BodyPartRecord> parts = new List<BodyPartRecord> { new BodyPartRecord { label = "torso" }, leg, new BodyPartRecord { label = "femur", height = BodyPartHeight.Bottom, depth = BodyPartDepth.Inside, parent = leg } };

        public BodyPartRecord GetRandomNotMissingPart(DamageDef damDef, BodyPartHeight height, BodyPartDepth depth, BodyPartRecord partParent)
        {
            List<BodyPartRecord> found = parts.FindAll(p => (height == BodyPartHeight.Undefined || p.height == height) && (depth == BodyPartDepth.Undefined || p.depth == depth) && (partParent == null || p.parent == partParent));
            return found.Count == 0 ? null : found[(int)(Rand.Value * found.Count)];
        }
    }

    public class DamageWorker { public DamageDef def; protected internal virtual BodyPartRecord ChooseHitPart(DamageInfo dinfo, Pawn pawn) => null; public class DamageResult { public void AssociateWithLog(BattleLogEntry_DamageTaken log) { } } }
}
