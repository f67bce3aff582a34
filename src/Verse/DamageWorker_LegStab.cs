/*
 * Picks where a leg-stab lands: a random not-missing bottom-height part, which, if not already
 * inside, may be swapped for a part inside it with the def's forced-internal chance.
 */
using RimWorld;

namespace Verse
{
    public class DamageWorker_LegStab : DamageWorker_Stab
    {
        protected override BodyPartRecord ChooseHitPart(DamageInfo dinfo, Pawn pawn)
        {
            //首先随机获得一个下部（Bottom）的部位（获得的部位一些里面可能还有组织）
            BodyPartRecord bodyPartRecord = pawn.health.hediffSet.GetRandomNotMissingPart(dinfo.Def, BodyPartHeight.Bottom, dinfo.Depth, null);
            //若该部位不是内部部位
            if (bodyPartRecord.depth != BodyPartDepth.Inside && Rand.Chance(def.stabChanceOfForcedInternal))
            {
                //有几率转而获得该部位里的组织
                BodyPartRecord insidePart = pawn.health.hediffSet.GetRandomNotMissingPart(dinfo.Def, BodyPartHeight.Bottom, BodyPartDepth.Inside, bodyPartRecord);
                // If no not-missing inside part lies under the chosen part, the outer part is
                // kept.
                if (insidePart != null)
                {
                    return insidePart;
                }
            }
            return bodyPartRecord;
        }
    }
}
