using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    /// <summary>
    /// The battle's prefabs, made once: bosses (registered in Resources under "Bosses"), minions,
    /// bullets, points, effects and the lifebar.
    /// </summary>
    public static class LevelPrefabs
    {
        public const string BossesFolder = "Bosses";
        public const int BossLayer = 8;
        public const int EnemyLayer = 9;

        private static bool _made;

        public static GameObject HitEffect { get; private set; }
        public static GameObject ResurrectEffect { get; private set; }
        public static Bullet SpellBullet { get; private set; }
        public static Bullet ChargeBullet { get; private set; }
        public static Bullet EnemyBullet { get; private set; }
        public static Point ActionPoint { get; private set; }
        public static Point ShapePoint { get; private set; }
        public static Lifebar Lifebar { get; private set; }
        public static HelpDashedLine HelpLine { get; private set; }
        public static Image Marker { get; private set; }
        public static Buff MagicalBuff { get; private set; }

        /// <summary>Makes the prefabs the first time; Reset makes them be made again.</summary>
        public static void Make()
        {
            if (_made)
            {
                return;
            }
            _made = true;
            LayerMask.SetLayerName(BossLayer, "Boss");
            LayerMask.SetLayerName(EnemyLayer, "Enemy");

            HitEffect = Host.CreatePrefab("HitEffect", typeof(ParticleSystem));
            ResurrectEffect = Host.CreatePrefab("ResurrectEffect", typeof(ParticleSystem));
            GameObject chargeHitEffect = Host.CreatePrefab("ChargeHitEffect", typeof(ParticleSystem), typeof(ScaleTimeOnAwake));
            // Hit effects turn themselves off when played, so their pools take them again.
            foreach (GameObject effect in new[] { HitEffect, chargeHitEffect })
            {
                ParticleSystem.MainModule main = effect.GetComponent<ParticleSystem>().main;
                main.duration = 0.5f;
                main.stopAction = ParticleSystemStopAction.Disable;
            }
            SpellBullet = MakeBullet("SpellBullet", typeof(Bullet), typeof(BulletForwardMovement), "Enemy", HitEffect);
            ChargeBullet = MakeBullet("ChargeBullet", typeof(PenetrationBullet), typeof(BulletForwardMovement), "Enemy", chargeHitEffect);
            EnemyBullet = MakeBullet("EnemyBullet", typeof(Bullet), typeof(BulletTrajectoryMovement), "Player", HitEffect);
            EnemyBullet.gameObject.tag = "EnemyBullet";
            EnemyBullet.GetComponent<BulletTrajectoryMovement>()
                .Set("_bulletTrajectoryCurve", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)));

            ActionPoint = MakePoint("ActionPoint", 1.2f);
            GameObject connectEffect = Obj("ConnectEffect", ActionPoint.transform, typeof(ParticleSystem));
            connectEffect.SetActive(false);
            ActionPoint.gameObject.AddComponent<PointShowEffectWhenConnected>().Set("_effect", connectEffect);
            ShapePoint = MakePoint("ShapePoint", 0.4f);

            GameObject lifebar = Host.CreatePrefab("Lifebar", typeof(RectTransform), typeof(Lifebar));
            lifebar.GetComponent<Lifebar>().Set("_fillImage", ImageObj("LifeFill", lifebar.transform, 0, 0, 1, 0.15f));
            lifebar.SetActive(false);
            Lifebar = lifebar.GetComponent<Lifebar>();
            HelpLine = Host.CreatePrefab("HelpDashedLine", typeof(LineRenderer), typeof(HelpDashedLine)).GetComponent<HelpDashedLine>();
            HelpLine.GetComponent<LineRenderer>().positionCount = 0;
            Marker = Host.CreatePrefab("Marker", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
            MagicalBuff = Host.CreatePrefab("MagicalBuff", typeof(Stats), typeof(Buff)).GetComponent<Buff>();
            MagicalBuff.GetComponent<Stats>().AddStat(StatOf(StatType.Damage, 0.5f, StatModType.Percent));

            StageRequirement imp = MakeMinion("Imp", 0, 0, new List<Buff>());
            GameObject haste = Host.CreatePrefab("Haste", typeof(Stats), typeof(Buff));
            haste.GetComponent<Stats>().AddStat(StatOf(StatType.MoveSpeed, 0.5f, StatModType.Percent));
            GameObject aura = Host.CreatePrefab("HasteAura", typeof(Stats), typeof(BuffAura));
            aura.GetComponent<BuffAura>().Set("_auraBuffPrefab", haste.GetComponent<Buff>())
                .Set("_effectedLayers", (LayerMask)((1 << EnemyLayer) | (1 << BossLayer))).Set("_radius", 1.5f);
            StageRequirement shaman = MakeMinion("Shaman", 3, 0, new List<Buff> { aura.GetComponent<Buff>() });
            var minions = new List<StageRequirement> { imp, shaman };

            MakeBoss("Golem", 0, 3, 10, minions, false);
            MakeBoss("Troll", 2, 3, 14, minions, false);
            MakeBoss("Warlock", 4, 0, 12, minions, true);
        }

        public static void Reset() => _made = false;

        private static Bullet MakeBullet(string name, System.Type bulletType, System.Type movement, string target, GameObject contactEffect)
        {
            GameObject bullet = Host.CreatePrefab(name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer),
                typeof(PoolDying), bulletType, movement, typeof(DestroyWhenOutOfScreen));
            bullet.GetComponent<CircleCollider2D>().isTrigger = true;
            bullet.GetComponent<CircleCollider2D>().radius = 0.3f;
            return ((Bullet)bullet.GetComponent(bulletType)).Set("_targetTags", new List<string> { target }).Set("contactEffect", contactEffect);
        }

        private static Point MakePoint(string name, float size)
        {
            GameObject point = Host.CreatePrefab(name, typeof(RectTransform), typeof(Image), typeof(Point));
            point.GetComponent<RectTransform>().sizeDelta = new Vector2(size, size);
            return point.GetComponent<Point>();
        }

        private static StageRequirement Requirement(GameObject go, int minStage, int maxStage)
        {
            return go.AddComponent<StageRequirement>().Set("_hasMinStage", minStage > 0).Set("_minStage", minStage)
                .Set("_hasMaxStage", maxStage > 0).Set("_maxStage", maxStage);
        }

        /// <summary>What bosses and minions share: body, stats, life, walking, lifebar and look.</summary>
        private static GameObject MakeWalker(string name, int layer, Vector2 size, params Stat[] stats)
        {
            GameObject unit = Host.CreatePrefab(name, typeof(Rigidbody2D), typeof(BoxCollider2D));
            unit.tag = "Enemy";
            unit.layer = layer;
            unit.GetComponent<BoxCollider2D>().size = size;
            GameObject view = Obj("View", unit.transform, typeof(Animator));
            SpriteObj("Body", view.transform, Vector2.zero, size);
            Unit(unit, stats);
            return unit;
        }

        private static StageRequirement MakeMinion(string name, int minStage, int maxStage, List<Buff> buffs)
        {
            GameObject minion = MakeWalker(name, EnemyLayer, new Vector2(0.6f, 0.8f),
                StatOf(StatType.Life, 1), StatOf(StatType.MoveSpeed, 1f));
            StageRequirement requirement = Requirement(minion, minStage, maxStage);
            minion.AddComponent<Life>();
            minion.AddComponent<PoolDying>();
            minion.AddComponent<BasicDamageable>();
            minion.AddComponent<Walking>();
            minion.AddComponent<UnitAnimator>();
            minion.AddComponent<LifebarUser>();
            minion.AddComponent<DestroyWhenOutOfScreen>();
            minion.AddComponent<BuffsOnCreate>().Set("_buffPrefabs", buffs);
            return requirement;
        }

        private static void MakeBoss(string name, int minStage, int maxStage, float life, List<StageRequirement> minions, bool ranged)
        {
            GameObject boss = MakeWalker(name, BossLayer, new Vector2(1.5f, 2f), StatOf(StatType.Life, life),
                StatOf(StatType.MoveSpeed, 2f), StatOf(StatType.MinionsPerSecond, 0.15f), StatOf(StatType.Damage, 1f));
            Requirement(boss, minStage, maxStage);
            boss.AddComponent<WalkBossSpawner>();
            boss.AddComponent<Life>();
            boss.AddComponent<Dying>();
            boss.AddComponent<FinishStageWhenDied>();
            boss.AddComponent<BasicDamageable>();
            boss.AddComponent<BossFakeHP>();
            boss.AddComponent<LifebarUser>();
            boss.AddComponent<Walking>();
            boss.AddComponent<UnitAnimator>();
            boss.AddComponent<WalkMinionsSpawner>().Set("_minions", minions);
            if (ranged)
            {
                boss.AddComponent<RangeAttack>().Set("_bulletPrefab", EnemyBullet).Set("_timeToFly", 3f);
            }
            Resources.Register(BossesFolder + "/" + name, boss);
        }
    }
}
