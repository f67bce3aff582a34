/*
 * When a pawn springs this trap, it deals the trap's melee damage stat, scaled by a random 0.8 to
 * 1.2 factor, as three equal leg-stab hits, then damages the trap itself unless its def destroys
 * it on spring.
 */
using RimWorld;
using UnityEngine;
using Verse;
using Verse.Sound;


namespace RimWorld
{
    public class Building_UnturnedTrap : Building_Trap
    {
        //静态属性
        private static readonly FloatRange DamageRandomFactorRange = new FloatRange(0.8f, 1.2f);
        /// <summary>
        /// Number of hits per spring; the total is divided by it, so more hits do not raise total
        /// damage.
        /// </summary>
        private static readonly float DamageCount = 3f;

        //简单地调用base函数
        public override void SpawnSetup(Map map, bool respawningAfterLoad)
        {
            base.SpawnSetup(map, respawningAfterLoad);
        }

        //释放陷阱
        protected override void SpringSub(Pawn p)
        {
            if (p == null)
            {
                return;
            }
            float statValue = this.GetStatValue(StatDefOf.TrapMeleeDamage);
            // For example, a stat of 60 and a roll of 1.0 give 60 total, 20 per hit and 0.3 armor
            // penetration.
            float totalDamage = statValue * Building_UnturnedTrap.DamageRandomFactorRange.RandomInRange;
            float damagePerHit = totalDamage / Building_UnturnedTrap.DamageCount;
            float armorPenetration = damagePerHit * 0.015f;

            for (int i = 0; i < Building_UnturnedTrap.DamageCount; i++)
            {
                DamageInfo dinfo = new DamageInfo(DefDatabase<DamageDef>.GetNamed("Stab_Leg", false), damagePerHit, armorPenetration, -1f, this, null, null, DamageInfo.SourceCategory.ThingOrUnknown, null);
                DamageWorker.DamageResult damageResult = p.TakeDamage(dinfo);
                // Only the first hit gets a battle log entry, so one spring shows as one trap
                // event.
                if (i == 0)
                {
                    BattleLogEntry_DamageTaken battleLogEntry_DamageTaken = new BattleLogEntry_DamageTaken(p, RulePackDefOf.DamageEvent_TrapSpike, null);
                    Find.BattleLog.Add(battleLogEntry_DamageTaken);
                    damageResult.AssociateWithLog(battleLogEntry_DamageTaken);
                }
            }
            if (!def.building.trapDestroyOnSpring)
            {
                // The self-damage is 5 times the stuff's sharp damage multiplier applied twice; a
                // multiplier of 1.2 gives 7.2.
                DamageInfo dinfo2 = new DamageInfo(DamageDefOf.Stab, 5f * base.Stuff.GetStatValueAbstract(StatDefOf.SharpDamageMultiplier, base.Stuff) * base.Stuff.GetStatValueAbstract(StatDefOf.SharpDamageMultiplier, base.Stuff), armorPenetration, -1f, this, null, null, DamageInfo.SourceCategory.ThingOrUnknown, null);
                base.TakeDamage(dinfo2);
            }
        }
    }
}
