using System.Linq;
using UnityEngine;
using static Build;

public static partial class Scenes
{
    /// <summary>What the tutorial and the levels share: the ship, Root, HUD, sounds, camera and the shot prefabs.</summary>
    sealed class Stage
    {
        public tk2dSpriteAnimation library;
        public PlayerBullet bullet;
        public ClusterBullet cluster;
        public HitAnimationHandler hit;
        public tk2dSpriteAnimator blast;
        public PlayerControlScript root;
        public PickUpScript pickUp;
    }

    static readonly string[] BulletSprites = Enumerable.Range(0, 27).Select(i => "bullet" + i).Concat(new[] { "Lazer", "LazerTracker" }).ToArray();
    static readonly string[] BlastSprites = { "blast0", "blast1", "blast2", "blast3" };

    static Stage Common()
    {
        Stage s = new Stage();
        s.library = new tk2dSpriteAnimation
        {
            name = "Effects",
            clips = new[]
            {
                SpriteClip("Blast", 4, tk2dSpriteAnimationClip.WrapMode.Once, 1, "DisbleRenderOfParent", 3, "AnimationEnded"),
                SpriteClip("Hit", 3, tk2dSpriteAnimationClip.WrapMode.Once, 1, "DisbleRenderOfParent", 2, "AnimationEnded"),
                SpriteClip("HitLazer", 3, tk2dSpriteAnimationClip.WrapMode.Once, 1, "DisbleRenderOfParent", 2, "AnimationEnded"),
                SpriteClip("TrackerFire", 2, tk2dSpriteAnimationClip.WrapMode.Loop),
            }
        };
        s.bullet = Shot("PlayerBullet", 8, 16);
        GameObject cluster = Prefab("ClusterBullet");
        Sprite(cluster);
        s.cluster = Add<ClusterBullet>(cluster);
        Set(s.cluster, "BulletPrefab", s.bullet);
        GameObject hit = Prefab("Hit");
        Sprite(hit, BlastSprites);
        Add<tk2dSpriteAnimator>(hit).Library = s.library;
        s.hit = Add<HitAnimationHandler>(hit);
        s.blast = Blast(Prefab("Blast"), s);
        GameObject pickUp = Prefab("PickUp");
        Sprite(pickUp);
        Box(pickUp, 30, 30);
        Add<ScaleTimedShift>(pickUp).startingScale = 0.5f;
        s.pickUp = Add<PickUpScript>(pickUp);

        Camera cam = Add<Camera>(Obj("tk2dCamera", null, 240, 400, -100));
        GameObject rootObject = Obj("Root");
        s.root = Add<PlayerControlScript>(rootObject);
        Set(s.root, "cam", cam);
        Add<TimeScaleScript>(rootObject);
        s.root.LevelCompletePanel = Inactive(Obj("LevelCompletePanel", rootObject));
        s.root.StarsText = Text(Obj("StarsText", s.root.LevelCompletePanel));
        s.root.ScoreText = Text(Obj("ScoreText", s.root.LevelCompletePanel));
        Obj("BtnMenu", s.root.LevelCompletePanel);
        Obj("BtnStore", s.root.LevelCompletePanel);
        s.root.LevelFailPanel = Inactive(Obj("LevelFailPanel", rootObject));
        Obj("BtnMenu", s.root.LevelFailPanel);

        GameObject ship = Tagged(Obj("Player", null, 240, 100), Constant.TAG_PLAYER);
        Sprite(ship);
        Box(ship, 40, 40, true);
        Add<RigidBodyWakeScript>(ship);
        s.root.ship = ship;
        PlayerEntity player = Add<PlayerEntity>(ship);
        PlayerCollisionScript collision = Add<PlayerCollisionScript>(ship);
        collision.Root = s.root;
        PlayerLevelEndingAnimation ending = Add<PlayerLevelEndingAnimation>(ship);
        ending.thruster = Obj("Thruster", ship, 0, -25);
        Sprite(ending.thruster);
        ending.source = Obj("ExitPath");
        Obj("From", ending.source);
        Obj("Up", ending.source, 240, 500);
        Obj("Away", ending.source, 240, 1100);
        player.mCannon = Add<Cannon>(Obj("Cannon", ship, 0, 20));
        player.mCannon.bulletPrefab = s.bullet;
        player.mCannon.clusterPrefab = s.cluster;
        player.mCannon.isTriggerOn = true;
        player.mCannon.isPlayerBullet = true;
        player.mCannon.mBulletPattern = Constant.Bullet_Pattern.STRAIGHT;
        player.mCannon.BulletSprite = Constant.BulletSprite.YellowBullet;
        player.mSecondryCannon1 = SideGun("SecondaryCannon1", ship, -20, s);
        player.mSecondryCannon2 = SideGun("SecondaryCannon2", ship, 20, s);

        GameObject hud = Obj("HUD");
        HUDHandler handler = Add<HUDHandler>(hud);
        handler.player = collision;
        Set(handler, "Player", player);
        handler.healthBar = Obj("HealthBar", hud);
        handler.sheildBar = Obj("SheildBar", hud);
        handler.sheildCount = Text(Obj("SheildCount", hud));
        handler.bombCount = Text(Obj("BombCount", hud));
        GameObject pause = Obj("Pause");
        Set(Add<PauseScript>(pause), "PausePanel", Inactive(Obj("PausePanel", pause)));
        GameObject sounds = Tagged(Obj("SoundManager"), Constant.TAG_SOUNDMANAGER);
        SoundManagerScript manager = Add<SoundManagerScript>(sounds);
        foreach (string effect in new[] { "PlayerHit", "PlayerShieldHit", "PlayerDie", "PlayerDropBomb", "PlayerPickUpSound", "Fire1", "Fire2", "Fire3", "Fire4", "FireLazer", "EnemyDie" })
            Set(manager, effect, Sound(Obj(effect, sounds)));
        GameObject music = Obj("InGameMusic");
        Sound(music, true);
        Add<InGameMusicScript>(music);
        GameObject source = Obj("Source");
        for (int i = 0; i < 6; i++) Obj("Point" + i, source, 100 + i % 3 * 140, 700 - i / 3 * 150);
        return s;
    }

    static PlayerBullet Shot(string name, float width, float height)
    {
        GameObject shot = Prefab(name);
        Sprite(shot, BulletSprites);
        Box(shot, width, height, true);
        return Add<PlayerBullet>(shot);
    }

    static tk2dSpriteAnimator Blast(GameObject go, Stage s)
    {
        Sprite(go, BlastSprites);
        tk2dSpriteAnimator animator = Add<tk2dSpriteAnimator>(go);
        animator.Library = s.library;
        return animator;
    }

    static SecondaryCannon SideGun(string name, GameObject ship, float x, Stage s)
    {
        SecondaryCannon gun = Add<SecondaryCannon>(Obj(name, ship, x, 10));
        gun.bulletPrefab = Shot(name + "Bullet", 8, 16);
        gun.Rocket1Prefab = Shot("Rocket1", 10, 20);
        gun.Rocket2Prefab = Shot("Rocket2", 12, 24);
        gun.clusterPrefab = s.cluster;
        gun.animLibrary = s.library;
        gun.isTriggerOn = true;
        gun.isPlayerBullet = true;
        return gun;
    }

    static Cannon EnemyGun(GameObject parent, Stage s, Constant.Bullet_Pattern pattern, float rate, bool on = true)
    {
        Cannon gun = Add<Cannon>(Obj("Cannon", parent, 0, -20));
        gun.bulletPrefab = s.bullet;
        gun.clusterPrefab = s.cluster;
        gun.isTriggerOn = on;
        gun.isFiredByPlayer = false;
        gun.mBulletPattern = pattern;
        gun.angleOfFire = 270;
        gun.numberOfBullets = pattern == Constant.Bullet_Pattern.CIRCULAR ? 6 : 1;
        gun.rateOfFire = rate;
        gun.bulletSpeed = 4;
        gun.BulletSprite = Constant.BulletSprite.Fire1;
        return gun;
    }

    /// <summary>An enemy unit: tag enemy, a box, an EnemyScript and its death animation child.</summary>
    static EnemyScript Unit(GameObject go, Stage s, float width, float height)
    {
        Tagged(go, "enemy");
        Sprite(go);
        Box(go, width, height);
        EnemyScript enemy = Add<EnemyScript>(go);
        enemy.deathAnimation = Blast(Inactive(Obj("Death", go)), s);
        return enemy;
    }

    static EnemyScript Flyer(string name, Stage s)
    {
        GameObject go = Prefab(name);
        Anim(go, Clip("CarrierAnim", 1), Clip("BossEnemySpawnRightAnim", 1));
        return Unit(go, s, 50, 50);
    }

    /// <summary>A deformer or combiner: a group of three pieces, each with a gun as its first child.</summary>
    static EnemyScript Group(string name, Stage s)
    {
        GameObject root = Tagged(Prefab(name), "enemy");
        Sprite(root);
        Box(root, 130, 50);
        EnemyScript group = Add<EnemyScript>(root);
        for (int i = 0; i < 3; i++)
        {
            GameObject piece = Tagged(Obj("Piece" + i, root, i * 45 - 45, 0), "enemy");
            Sprite(piece);
            Box(piece, 40, 40, false, false);
            EnemyGun(piece, s, Constant.Bullet_Pattern.STRAIGHT, 3);
            EnemyScript enemy = Add<EnemyScript>(piece);
            enemy.deathAnimation = Blast(Inactive(Obj("Death", piece)), s);
            if (i == 0) group.deathAnimation = enemy.deathAnimation;
        }
        return group;
    }

    static void Level(int episode)
    {
        Stage s = Common();
        GameObject background = Obj("Background", null, 240, 400, 10);
        Add<Renderer>(background);
        ParallaxHandler parallax = Add<ParallaxHandler>(background);
        GameObject overlay = Obj("Overlay");
        Add<FPSScript>(overlay);
        Add<TimerScript>(overlay);

        GameObject points = Prefab("TeleportPoints");
        Obj("A", points, 100, 650);
        Obj("B", points, 380, 600);
        Obj("C", points, 240, 700);
        Obj("D", points, 150, 550);
        EnemyScript circler = Flyer("Circler", s);
        Add<CircularMovementScript>(circler.gameObject);
        EnemyGun(circler.gameObject, s, Constant.Bullet_Pattern.STRAIGHT, 4);
        EnemyScript sucider = Flyer("Sucider", s);
        Add<SuciderMovementScript>(sucider.gameObject).speed = 3;
        EnemyScript teleporter = Flyer("Teleporter", s);
        TeleportScript teleport = Add<TeleportScript>(teleporter.gameObject);
        teleport.source = points;
        teleport.loop = true;
        Add<FadeInScript>(teleporter.gameObject);
        EnemyGun(teleporter.gameObject, s, Constant.Bullet_Pattern.STRAIGHT, 3);
        EnemyScript deformer = Group("Deformer", s);
        Add<DeformerScript>(deformer.gameObject);
        EnemyScript combiner = Group("Combiner", s);
        Add<CombinerScript>(combiner.gameObject);
        EnemyScript bonus = Flyer("Bonus", s);
        Anim(bonus.gameObject, Clip("BonusFlyIn", 2, 2f, "AnimationEnded")).playAutomatically = true;
        Add<BonusEnemyScript>(bonus.gameObject);
        Add<PickUpManager>(bonus.gameObject).mPickUpPrefab = s.pickUp;
        RandomMovement wander = Add<RandomMovement>(bonus.gameObject);
        // Points of its own, the first in mid-screen: SourceRandomizer scatters the others around it.
        wander.source = Obj("BonusPath");
        for (int i = 0; i < 4; i++) Obj("Point" + i, wander.source, 240, 400);
        Add<SourceRandomizer>(bonus.gameObject);
        wander.loop = true;
        wander.time = 2;
        // It waits out of reach above the screen until its fly-in has ended.
        wander.delay = 2;
        EnemyScript turret = Unit(Prefab("Turret"), s, 40, 40);
        Add<GunRotationScript>(EnemyGun(turret.gameObject, s, Constant.Bullet_Pattern.FOLLOW, 5).gameObject);
        EnemyScript boat = Unit(Prefab("Boat"), s, 50, 30);
        Add<CanonRotationSync>(EnemyGun(boat.gameObject, s, Constant.Bullet_Pattern.STRAIGHT, 1).gameObject).offset2 = 270;
        EnemyScript spawner = Unit(Prefab("Spawner"), s, 60, 60);
        Add<CarrierSpawnerScript>(spawner.gameObject).airEnemyPrefabs = circler;
        EnemyScript carrier1 = Unit(Prefab("Carrier1"), s, 80, 160);
        EnemyGun(carrier1.gameObject, s, Constant.Bullet_Pattern.SPIRAL, 1);
        EnemyScript carrier2 = Unit(Prefab("Carrier2"), s, 80, 160);
        EnemyGun(carrier2.gameObject, s, Constant.Bullet_Pattern.WAVE, 1);
        EnemyScript tower = Unit(Prefab("Tower"), s, 50, 50);
        EnemyGun(tower.gameObject, s, Constant.Bullet_Pattern.CIRCULAR, 2);
        Add<RotateSpinner>(Obj("Spinner", tower.gameObject)).speed = 90;
        EnemyScript train = Unit(Prefab("Train"), s, 40, 200);
        Inactive(Obj("AnimatedSprite", train.gameObject));

        GameObject environmentObject = Obj("EnvironmentController");
        EnvironmentControllerScript environment = Add<EnvironmentControllerScript>(environmentObject);
        environment.Carrier1Prefab = carrier1;
        environment.Carrier2Prefab = carrier2;
        environment.TowerPrefab = tower;
        EnemyContaierHandler enemies = Add<EnemyContaierHandler>(Obj("EnemyContainer"));
        enemies.enemyPrefabs = new[] { circler, sucider, teleporter, deformer, combiner, bonus, turret, boat, spawner };
        enemies.environment = environment;
        enemies.parallax = parallax;
        environment.EnemySpawner = enemies;
        Engine.RegisterResource("EnvEpisode" + episode, Patch(episode, carrier1, train));
        enemies.boss = episode == 3 ? ClawBoss(s) : episode == 5 ? Boss5(s, circler) : Tank(s);
    }

    /// <summary>A stretch of ground or sea: eight layouts whose spawn points are named for what stands on them.</summary>
    static GameObject Patch(int episode, EnemyScript carrier, EnemyScript train)
    {
        GameObject patch = Prefab("EnvEpisode" + episode);
        Sprite(patch);
        EnvironmentItem item = Add<EnvironmentItem>(patch);
        Set(item, "EnemyPrefab", carrier);
        GameObject[] layouts = new GameObject[Constant.TOTAL_ENVIRONMENT];
        for (int i = 0; i < layouts.Length; i++)
        {
            layouts[i] = Inactive(Obj("Layout" + i, patch));
            string[] names = PointNames(episode, i);
            for (int k = 0; k < names.Length; k++)
                Tagged(Obj(names[k], layouts[i], (k * 97 + i * 41) % 320 - 160, 300 - k * 600f / names.Length), "SpawnPoint");
        }
        Set(item, "EnvironmentItemArray", layouts);
        if (episode == 1) Set(Add<TrainSpawnerScript>(Tagged(Obj("Rail", patch, -200, 0), "rail")), "TrainPrefab", train);
        return patch;
    }

    static string[] PointNames(int episode, int layout)
    {
        switch (episode)
        {
            case 2: return new[] { "sea", "carrier", "ground", "sea", "ground" };
            case 3: return new[] { "ground", "tower", "ground", "ground" };
            case 4: return new[] { "ground", "ground", "ground", "ground" };
            case 5: return layout < 2 ? new[] { "sea", "sea", "sea" } : new[] { "ground", "ground", "ground" };
            default: return new[] { "ground", "ground", "ground" };
        }
    }

    static GameObject BossPart(string name, GameObject boss, float x, float y, Stage s)
    {
        GameObject part = Tagged(Obj(name, boss, x, y), "BossPart");
        Sprite(part, name, name + "Des");
        Box(part, 50, 50, true);
        return part;
    }

    static GameObject Tank(Stage s)
    {
        GameObject tank = Inactive(Obj("Tank", null, 240, 620));
        BossScript boss = Add<BossScript>(tank);
        boss.Root = s.root;
        boss.deathAnimation = s.blast;
        AnimationClip pattern = Clip("TankPattern", 2, 0.5f, "OnTriggerBoss", 1f, "OnTriggerBoss", 1.5f, "OnTriggerBoss", 2f, "OnTriggerBoss");
        pattern.wrapMode = WrapMode.Loop;
        Anim(tank, pattern).playAutomatically = true;
        PlayerBullet laser = Shot("Laser", 12, 1600);
        string[] guns = { "Barrel", "BackLeft", "BackRight", "MidLeft", "MidRight", "FrontLeft", "FrontRight", "FrontMidLeft", "FrontMidRight" };
        for (int i = 0; i < guns.Length; i++)
        {
            GameObject part = BossPart(guns[i], tank, i == 0 ? 0 : (i % 2 == 1 ? -1 : 1) * (40 + (i - 1) / 2 * 30), i == 0 ? -40 : 60 - (i - 1) / 2 * 40, s);
            Cannon gun = Add<Cannon>(part);
            gun.bulletPrefab = i == 0 ? laser : s.bullet;
            gun.clusterPrefab = s.cluster;
            gun.isFiredByPlayer = false;
            gun.mBulletPattern = i == 0 ? Constant.Bullet_Pattern.LASER : i < 5 ? Constant.Bullet_Pattern.STRAIGHT : Constant.Bullet_Pattern.SPIRAL;
            gun.angleOfFire = 270;
            gun.numberOfBullets = i < 5 ? 1 : 3;
            gun.rateOfFire = 2;
            gun.bulletSpeed = 4;
            gun.BulletSprite = i == 0 ? Constant.BulletSprite.Laser : Constant.BulletSprite.Boss_FrontFireball;
            TankPartCollision collision = Add<TankPartCollision>(part);
            collision.hitAnimationPrefab = s.hit;
            collision.deathAnimation = s.blast;
            Set(boss, guns[i], gun);
        }
        Set(boss, "ShadowSprite", Sprite(Obj("ShadowSprite", tank)));
        return tank;
    }

    static GameObject ClawBoss(Stage s)
    {
        GameObject body = Inactive(Obj("Boss3", null, 240, 620));
        BaseBossScript boss = Add<BaseBossScript>(body);
        boss.Root = s.root;
        boss.deathAnimation = s.blast;
        Sprite(body);
        Box(body, 120, 80, true);
        Add<BossBaseCollisionScript>(body);
        string[] names = { "LeftClaw", "RightClaw", "Tail" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject part = BossPart(names[i], body, i == 2 ? 0 : i == 0 ? -110 : 110, i == 2 ? 90 : -50, s);
            GroupCollisionScript group = Add<GroupCollisionScript>(part);
            group.PartId = (Constant.Boss3Parts)i;
            group.hitAnimationPrefab = s.hit;
            CollisionParentScript health = Add<CollisionParentScript>(part);
            health.PartId = (Constant.Boss3Parts)i;
            health.deathAnimation = s.blast;
            if (i < 2) EnemyGun(part, s, Constant.Bullet_Pattern.STRAIGHT, 1.5f);
            else
            {
                Add<BossTailOcilation>(part).magnitude = 40;
                GameObject[] segments = new GameObject[4];
                for (int k = 0; k < segments.Length; k++)
                {
                    segments[k] = Obj("Segment" + k, part, 0, 20 + k * 20);
                    TailDTO wave = Add<TailDTO>(segments[k]);
                    wave.XMAGNITUDE = 10;
                    wave.YMAGNITUDE = 4;
                }
                Set(Add<WaveEffectScript>(part), "TailSegments", segments);
            }
        }
        return body;
    }

    /// <summary>Four parts fight alone in turn (the Guns with its fins among them); with the Tail they make the final form.</summary>
    static GameObject Boss5(Stage s, EnemyScript spawned)
    {
        GameObject body = Inactive(Obj("Boss5", null, 240, 600));
        Boss5Script boss = Add<Boss5Script>(body);
        boss.Root = s.root;
        boss.deathAnimation = s.blast;
        Sprite(body);
        Box(body, 160, 100, true, false);
        Add<FadeOutAllSprites>(body).enabled = false;
        string[] names = { "Core", "LeftGun", "RightGun", "Guns", "Tail5" };
        float[] x = { 0, -110, 110, 0, 0 }, y = { 0, -30, -30, -70, 90 };
        GameObject[] parts = new GameObject[names.Length];
        boss.colliders = new Collider[names.Length];
        boss.cannons = new Cannon[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            parts[i] = BossPart(names[i], body, x[i], y[i], s);
            boss.colliders[i] = parts[i].collider;
            boss.colliders[i].enabled = false;
            boss.cannons[i] = EnemyGun(parts[i], s, Constant.Bullet_Pattern.STRAIGHT, 1.5f, false);
            TimeTriggerController timer = Add<TimeTriggerController>(boss.cannons[i].gameObject);
            timer.triggerTime = new float[] { 2, 1 };
            timer.startDelay = 1;
            timer.enabled = false;
            Boss5PartCollosion collision = Add<Boss5PartCollosion>(parts[i]);
            collision.hitAnimationPrefab = s.hit;
            collision.deathAnimation = s.blast;
            collision.disableObjects = new GameObject[0];
        }
        boss.parts = new Boss5CenterPartController[4];
        for (int i = 0; i < boss.parts.Length; i++)
        {
            boss.parts[i] = Add<Boss5CenterPartController>(parts[i]);
            boss.parts[i].colliders = new[] { boss.colliders[i] };
            boss.parts[i].cannons = new[] { boss.cannons[i] };
            parts[i].GetComponent<Boss5PartCollosion>().eventTarget = parts[i];
        }
        Boss5GunsContoller fins = Add<Boss5GunsContoller>(parts[3]);
        fins.leftGun = parts[1];
        fins.rightGun = parts[2];
        fins.leftGunFin = Obj("LeftFin", parts[3], -20, 0);
        fins.rightGunFin = Obj("RightFin", parts[3], 20, 0);
        boss.glow = Inactive(Obj("Glow", body));
        Sprite(boss.glow);
        Add<Boss5GlowHandler>(boss.glow);
        boss.sourceSelfMovement = Obj("Boss5Path");
        for (int i = 0; i < 3; i++) Obj("Point" + i, boss.sourceSelfMovement, 120 + i * 120, 600 + i % 2 * 60);
        Add<BossEnemySpawnerScript>(Obj("EnemySpawner", body, 0, 40)).airEnemyPrefabs = spawned;
        return body;
    }

    static void Tutorial()
    {
        Stage s = Common();
        GameObject tutorialObject = Obj("Tutorial");
        TutorialScript tutorial = Add<TutorialScript>(tutorialObject);
        GameObject movement = Inactive(Obj("Movement", tutorialObject));
        Anim(movement, Clip("MovementHint", 1));
        GameObject bonus = Inactive(Obj("Bonus", tutorialObject, 400, 600));
        Anim(bonus, Clip("BonusFlyIn", 2, 2f, "AnimationEnded"));
        EnemyScript bonusEnemy = Unit(bonus, s, 60, 60);
        bonusEnemy.eventTarget = tutorialObject;
        bonusEnemy.eventMessage = "onDestroyBonus";
        GameObject arrow = Obj("BonusTextArrow", tutorialObject);
        Set(Add<BonusEnemyScript>(bonus), "ArrowAndText", arrow);
        Add<PickUpManager>(bonus).mPickUpPrefab = s.pickUp;
        GameObject units = Inactive(Obj("EnemyUnits", tutorialObject));
        Anim(units, Clip("UnitsIn", 2));
        Add<GroupScript>(units);
        for (int i = 0; i < 3; i++)
        {
            EnemyScript unit = Unit(Obj("Unit" + i, units, 160 + i * 80, 600), s, 50, 50);
            unit.eventTarget = tutorialObject;
            unit.eventMessage = "onDestroyUnits";
        }
        GameObject complete = Inactive(Obj("TutorialComplete", tutorialObject));
        Anim(complete, Clip("CompletePulse", 1));
        Set(tutorial, "Movement", movement);
        Set(tutorial, "Bonus", bonus);
        Set(tutorial, "EnemyUnits", units);
        Set(tutorial, "TutorialComplete", complete);
        Set(tutorial, "BonusTextArrow", arrow);
        Text(Tagged(Obj("BonusText", null, 240, 500), "BonusText"), "Bonus!");
    }
}
