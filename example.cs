/*
 * Loads defs, builds a trap whose stuff's sharp multiplier is the first argument, springs it on a
 * new pawn, then prints the battle-log count.
 */
#:project src/UnturnedTrap.csproj
using RimWorld;
using Verse;

DefDatabase<Def>.Load("Defs/UnturnedTrap.xml");
Building_UnturnedTrap trap = new Building_UnturnedTrap { def = DefDatabase<ThingDef>.GetNamed("UnturnedTrap", true) };
trap.Stuff = new ThingDef { statBases = new StatBases { SharpDamageMultiplier = float.Parse(args[0]) } };
trap.SpawnSetup(new Map(), false);
trap.Spring(new Pawn());
Console.WriteLine($"Battle log entries: {Find.BattleLog.Count}.");
