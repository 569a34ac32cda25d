// The scenes as the engine's scene files would make them: objects named as the scripts find them,
// inspector values set, buttons joined to their handlers. No game rule lives here.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Go(name, parent).AddComponent<T>();

    static T With<T>(this Component c) where T : Component, new() => c.gameObject.AddComponent<T>();

    static Animator Anim(this GameObject g, string state = null)
    {
        var a = g.AddComponent<Animator>();
        a.Play(state);
        return a;
    }

    static GameObject Btn<T>(string name, Action click, float x = 0, float y = 0, GameObject parent = null) where T : Button, new()
    {
        var b = Add<T>(name, parent);
        b.transform.position = new Vector3(x, y, 0);
        b.onClick.AddListener(click);
        return b.gameObject;
    }

    static GameObject Btn(string name, Action click, GameObject parent = null) => Btn<Button>(name, click, 0, 0, parent);

    static void Tap(Action click) => Btn<Button>("Tap", click, Screen.width / 2, Screen.height / 2).AddComponent<GraphicCast>();

    static GameObject[] Many(string name, int count, GameObject parent = null, bool active = true) =>
        Enumerable.Range(0, count).Select(i => Go(name + i, parent, active)).ToArray();

    public static void Register()
    {
        var heroes = Enumerable.Range(0, 4).Select(i =>
        {
            var g = World.Prefab(new GameObject("Hero" + i));
            g.tag = "Hero";
            var h = g.AddComponent<HeroSCR>();
            h.m_Animator = g.Anim("Chara@Idle");
            h.m_MeshRenderer = g.AddComponent<MeshRenderer>();
            return g;
        }).ToArray();
        var enemies = Enumerable.Range(0, 3).Select(i =>
        {
            var g = World.Prefab(new GameObject("Enemy" + i));
            g.tag = "Enemy";
            g.AddComponent<EnemySCR>().m_Animator = g.Anim("Enemy@Idle");
            return g;
        }).ToArray();
        var coin = World.Prefab(new GameObject("Coin"));
        coin.AddComponent<CoinSCR>();
        World.Resources["Prefabs/Item/Coin"] = coin;
        var effect = World.Prefab(new GameObject("Effect_Break"));
        var glass = Go("SandGlass", effect);
        glass.AddComponent<SandGlassSCR>().m_Rigidbody = glass.AddComponent<Rigidbody>();
        World.Resources["Prefabs/Effect/Effect_Break"] = effect;

        World.Scenes["_Title"] = () =>
        {
            Add<AppCAllSceneSCR>("AppCAllScene");
            Add<ADGManagerSCR>("ADGManager");
            Tap(Add<TitleManagerSCR>("TitleManager").Tap);
        };

        World.Scenes["_First"] = () => Btn("Start", Add<FirstManagerSCR>("FirstManager").End);

        World.Scenes["_MainMenu"] = () =>
        {
            var menu = Add<MainMenuManagerSCR>("MainMenuManager");
            menu.m_ScoreText = Add<Text>("HighScore");
            menu.m_ComboText = Add<Text>("MaxCombo");
            menu.m_CoinText = Add<Text>("Coin");
            menu.m_FadeObj = Go("Fade", active: false);
            var share = Add<ShareManagerSCR>("ShareManager");
            share.m_MainMenuManagerSCR = menu;
            var sound = Add<SoundSystemManagerSCR>("SoundSystemManager");
            var ads = Add<UnityAdsPanelSCR>("UnityAdsPanel");
            ads.m_MainMenuManagerSCR = menu;
            ads.m_Animator = ads.gameObject.Anim();
            var appC = Add<AppCManagerSCR>("AppCManager");
            var se = Add<ButtonSoundManagerSCR>("ButtonSoundManager");
            var nodes = Add<CharacterNodeManagerSCR>("CharacterNodeManager");
            nodes.m_Animator = Enumerable.Range(0, 4).Select(i => Btn("Node" + i, () => nodes.CharacterChange(i)).Anim()).ToArray();
            nodes.m_CharacterWindowObj = Many("Window", 4, active: false);
            foreach (var w in nodes.m_CharacterWindowObj) w.Anim();
            Btn("Play", () => menu.SceneJump("_Main"));
            Btn("Character", () => menu.SceneJump("_CharacterAdd"));
            Btn("Rule", menu.RuleOpen);
            Btn("Share", share.OnPushShare);
            Btn("Settings", () => { sound.SetVolumeFlag(true); se.ButtonSE("SE_08"); });
            Btn("SettingsClose", () => { sound.SetVolumeFlag(false); se.ButtonSE("SE_04"); });
            sound.m_ButtonVolumeAnimator = new[] { Btn("BGM", sound.VolumeDownBGM).Anim(), Btn("SE", sound.VolumeDownSE).Anim() };
            Btn("Ads", ads.AdsStart);
            Btn("AdsNo", ads.AdsEnd);
            Btn("Ranking", appC.OpenRanking);
        };

        World.Scenes["_Rule"] = () =>
        {
            var rule = Add<RuleManagerSCR>("RuleManager");
            rule.m_Animator = rule.gameObject.Anim();
            Btn("Next", rule.BeginChange, rule.gameObject);
            Btn("Close", rule.CloseButton, rule.gameObject);
        };

        World.Scenes["_Main"] = () =>
        {
            Add<HeroManagerSCR>("HeroManager").m_HeroPrefabs = heroes;
            var enemy = Add<EnemyManagerSCR>("EnemyManager");
            enemy.m_EnemyPrefabs = enemies;
            var battle = Add<BattleManagerSCR>("BattleManager");
            var coins = Add<CoinManagerSCR>("CoinManager");
            coins.m_Text = coins.With<Text>();
            coins.m_Animator = coins.gameObject.Anim();
            var combo = Add<ComboManagerSCR>("ComboManager");
            combo.m_Text = combo.With<Text>();
            combo.m_Animator = combo.gameObject.Anim();
            combo.m_FrameGroupAnimator = Go("FrameGroup").Anim();
            combo.m_BattleManagerSCR = battle;
            combo.m_AudioClip = new[] { new AudioClip { name = "BGM_Battle" }, new AudioClip { name = "BGM_Fever" } };
            battle.m_ComboManagerSCR = combo;
            var score = Add<ScoreSCR>("Score");
            score.m_Text = score.With<Text>();
            score.m_Animator = score.gameObject.Anim();
            score.m_ComboManagerSCR = combo;
            enemy.m_ScoreSCR = score;
            var player = Add<AttackIcon_PlayerSCR>("AttackIcon_Player");
            player.m_IconObj = Many("PlayerIcon", 3, player.gameObject);
            var rival = Add<AttackIcon_EnemySCR>("AttackIcon_Enemy");
            rival.m_IconObj = Many("EnemyIcon", 3, rival.gameObject);
            var timer = Add<TimerSCR>("Timer");
            timer.m_Text = timer.With<Text>();
            timer.m_Animator = timer.gameObject.Anim();
            timer.m_EnemyManagerSCR = enemy;
            timer.m_BattleManagerSCR = battle;
            timer.m_AttackIcon_PlayerSCR = player;
            score.m_TimerSCR = timer;
            var start = Add<GameStartSCR>("GameStart");
            start.m_Text = start.With<Text>();
            enemy.m_GameStartSCR = start;
            var scene = Add<_SceneManagerSCR>("SceneManager");
            scene.m_FadeObj = Go("Fade", active: false);
            scene.m_BattleManagerSCR = battle;
            scene.m_TimerSCR = timer;
            var over = Add<GameOverSCR>("GameOver");
            over.m_SceneManagerSCR = scene;
            over.m_Animator = over.gameObject.Anim();
            var data = Add<PlayDataManagerSCR>("PlayDataManager");
            data.m_ScoreSCR = score;
            data.m_EnemyManagerSCR = enemy;
            data.m_ComboManagerSCR = combo;
            data.m_CoinManagerSCR = coins;
            data.m_TimerSCR = timer;
            Add<EffectManagerSCR>("EffectManager");
            var hp = Add<HPBarSCR>("HPBar");
            hp.m_Animator = hp.gameObject.Anim();
            Add<CameraManagerSCR>("Camera").With<Camera>();
            Add<BattleUISCR>("BattleUI");
            Add<FieldSCR>("Field");
            for (int i = 0; i < 3; i++)
            {
                int attack = i;
                Btn<CircleButton>("Attack" + i, () => battle.BattleJudge(attack), 60 + 100 * i, 60);
            }
            Btn("Pause", () => scene.Pause(true));
            Btn("Resume", () => scene.Pause(false));
            Btn("Menu", () => scene.SceneJump("_MainMenu"));
        };

        World.Scenes["_Result"] = () =>
        {
            var data = Add<PlayDataManagerSCR>("PlayDataManager");
            data.m_ResultFlag = true;
            var result = Add<ResultManagerSCR>("ResultManager");
            result.m_PlayDataManagerSCR = data;
            result.m_Text = new[] { "Score", "HighScore", "EnemyBonus", "ComboBonus", "TimeBonus" }.Select(n => Add<Text>(n)).ToArray();
            var appC = Add<AppCManagerSCR>("AppCManager");
            data.m_AppCManagerSCR = appC;
            Tap(result.Tap);
            Btn("Ranking", appC.OpenRanking);
            Btn("CutIn", appC.OpenCutIn);
        };

        World.Scenes["_CharacterAdd"] = () =>
        {
            var draw = Add<CharacterAddManagerSCR>("CharacterAddManager");
            draw.m_CharacterObj = Many("Character", 4, active: false);
            draw.m_NewCharacterObj = Go("NewCharacter", active: false);
            draw.m_ThankYouObj = Go("ThankYou", active: false);
            draw.m_EffectConfettiObj = Go("Confetti", active: false);
            draw.m_CoinText = Add<Text>("Coin");
            var panel = Add<PanelAdsSCR>("PanelAds");
            panel.m_CharacterAddManagerSCR = draw;
            panel.m_Animator = panel.gameObject.Anim();
            panel.m_ButtonStart = Btn("Start", draw.Begin);
            var ads = Add<UnityAdsSCR>("UnityAds");
            ads.m_CharacterAddManagerSCR = draw;
            ads.m_AdsButtonObj = Btn("Ads", ads.AdsStart);
            ads.m_Plus100Obj = Go("Plus100", active: false);
            Btn("Back", () => draw.SceneJump("_MainMenu"));
            Btn("Again", () => draw.SceneJump("_CharacterAdd"));
        };
    }
}
