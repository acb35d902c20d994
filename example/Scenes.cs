// The game's scenes, built in code as the scene files would hold them. Art is blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The scenes' event trigger on a page view: the pointer lifted calls the page controller's OnPointerUp.
public class PointerUpTrigger : MonoBehaviour, IPointerUpHandler
{
    /// <summary>
    /// Created here so that a listener can be added straight after AddComponent, without assigning
    /// the event first.
    /// </summary>
    public UnityEvent onPointerUp = new UnityEvent();

    public void OnPointerUp(PointerEventData eventData) { onPointerUp.Invoke(); }
}

/// <summary>
/// Builds every scene from code. Register hands Host one builder per scene name, and Host runs that
/// builder when the scene is loaded, so each object a builder makes belongs to the scene being
/// loaded. Builders wire components together by assigning their public fields and adding listeners,
/// where a scene file would hold saved references.
/// </summary>
public static class Scenes
{
    // The level scenes that GameMenuManager loads on top of _GameMenu.
    public static List<string> Levels()
    {
        var names = new List<string>();
        for (int i = 1; i <= 24; i++) names.Add("S1-" + i);
        for (int i = 1; i <= 18; i++)
        {
            // Levels 1 to 10 of stage 2 have two parts and levels 11 to 18 have three, so stage 2
            // adds 10 × 2 + 8 × 3 = 44 names, such as S2-3-2 and S2-11-3. The whole list holds 24
            // + 44 + 12 + 6 = 86 names.
            for (int part = 1; part <= (i <= 10 ? 2 : 3); part++) names.Add("S2-" + i + "-" + part);
        }
        for (int i = 1; i <= 12; i++) names.Add("S3-" + i);
        for (int i = 1; i <= 6; i++) names.Add("S4-" + i);
        return names;
    }

    // Registers the scenes in build order.
    public static void Register()
    {
        // Registration order sets buildIndex: the three menus get 0, 1 and 2, the 86 level scenes
        // get 3 to 88, Loading gets 89 and KeyTest gets 90.
        Host.RegisterScene(GameData.MainMenuSceneName, MainMenu);
        Host.RegisterScene(GameData.SelectionMenuSceneName, SelectionMenu);
        Host.RegisterScene(GameData.GameMenuSceneName, GameMenu);
        foreach (string level in Levels())
        {
            string name = level;
            // A level scene holds just one empty root object named after the scene, such as
            // S2-11-3.
            Host.RegisterScene(name, () => Obj(name, null));
        }
        Host.RegisterScene("Loading", Loading);
        Host.RegisterScene("KeyTest", KeyTestScene);
    }

    /// <summary>
    /// Makes a child of parent, or a root object when parent is null. SetParent with false keeps
    /// the new object's local position, rotation and scale rather than its world ones. Passing
    /// active as false makes the object start hidden.
    /// </summary>
    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Adds an Image and a Button whose onClick calls the given action, on a new object of that
    /// name.
    /// </summary>
    static GameObject Btn(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    // A hidden panel whose buttons are named after the methods they call.
    static GameObject Panel(string name, Transform parent, params UnityAction[] buttons)
    {
        GameObject panel = Obj(name, parent, false);
        // A method group's Method.Name is the method's own name, so menu.ContinueButton gives a
        // button named ContinueButton. That is the name a click command looks up with
        // GameObject.Find.
        foreach (UnityAction onClick in buttons) Btn(onClick.Method.Name, panel.transform, onClick);
        return panel;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject[] Spots(Transform parent, int count)
    {
        var spots = new GameObject[count];
        // Numbered from 1: a count of four gives spot1 to spot4.
        for (int i = 0; i < count; i++) spots[i] = Obj("spot" + (i + 1), parent);
        return spots;
    }

    const float PageWidth = 1280;

    // A page view: dragging it moves the scrollbar over pages screen widths, letting go calls onPointerUp.
    static ScrollRect PageView(Transform parent, Scrollbar bar, int pages, UnityAction onPointerUp)
    {
        ScrollRect view = Obj("m_ScrollRect", parent).AddComponent<ScrollRect>();
        view.horizontalScrollbar = bar;
        view.content = Obj("content", view.transform).AddComponent<RectTransform>();
        // The content is one page width less than the page count: four pages give 3 × 1280 = 3840,
        // and a single page gives 0.
        view.content.sizeDelta = new Vector2((pages - 1) * PageWidth, 0);
        // The trigger sits on the ScrollRect's own object, so a pointer-up sent to that object's
        // IPointerUpHandler reaches onPointerUp.
        view.gameObject.AddComponent<PointerUpTrigger>().onPointerUp.AddListener(onPointerUp);
        return view;
    }

    static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        // Blank sprites named by index from 0: Sprites("Num", 3) gives Num0, Num1 and Num2.
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + i };
        return sprites;
    }

    static void MainMenu()
    {
        GameObject gameData = Obj("GameData", null);
        gameData.AddComponent<GameData>();
        // BackSound plays through an AudioSource on the same object as GameData.
        gameData.AddComponent<BackSound>().sound = gameData.AddComponent<AudioSource>();
        Obj("KeyController", null).AddComponent<KeyController>();
        MenuManager menu = Obj("MenuManager", null).AddComponent<MenuManager>();

        // The quit dialog starts hidden. Its Quit button calls QuitUICN.Quit, and NoQuitGame calls
        // back into MenuManager.
        menu.QuitUIObject = Obj("QuitUIObject", null, false);
        QuitUICN quit = menu.QuitUIObject.AddComponent<QuitUICN>();
        Btn("Quit", menu.QuitUIObject.transform, quit.Quit);
        Btn("NoQuitGame", menu.QuitUIObject.transform, menu.NoQuitGame);

        // The menu's buttons: Left and Right move the focus, the remote's A presses the focused one.
        menu.m_keyGroup = Obj("KeyGroup", null).AddComponent<KeyGroup>();
        GameObject start = MenuButton("ToSelectMenu", menu.m_keyGroup.transform, menu.ToSelectMenu);
        GameObject sound = MenuButton("SoundController", menu.m_keyGroup.transform, menu.changeSound);
        SoundController soundController = sound.AddComponent<SoundController>();
        // The sound button's onClick now runs menu.changeSound first and soundController.changei
        // second, in the order they were added. isON and isOFF are the sound button's two state
        // children.
        sound.GetComponent<Button>().onClick.AddListener(soundController.changei);
        soundController.isON = Obj("isON", sound.transform);
        soundController.isOFF = Obj("isOFF", sound.transform);
        GameObject quitButton = MenuButton("QuitGame", menu.m_keyGroup.transform, menu.QuitGame);
        // Right moves from start to sound to quit, and Left moves back. Quit and start are not
        // linked to each other, so focus stops at either end.
        Link(start, sound);
        Link(sound, quitButton);
        menu.m_keyGroup.m_defaultFocus = start;
    }

    static GameObject MenuButton(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Btn(name, parent, onClick);
        // The button flickers while it holds key focus and stops when focus leaves it.
        SelectiveFlicker flicker = go.AddComponent<SelectiveFlicker>();
        KeyFocusEvent focus = go.AddComponent<KeyFocusEvent>();
        focus.m_onFocusEvent = new UnityEvent();
        focus.m_onFocusEvent.AddListener(flicker.flicker);
        focus.m_lostFocusEvent = new UnityEvent();
        focus.m_lostFocusEvent.AddListener(flicker.noFlicker);
        KeyEventTrigger trigger = go.AddComponent<KeyEventTrigger>();
        trigger.m_keyState = KeyState.Down;
        trigger.m_key = GamepadKeys.A;
        trigger.m_eventTrigger = new UnityEvent();
        // The A key on KeyState.Down invokes the button's own onClick event, so the remote and a
        // click run the same listeners. That includes listeners added after this call, such as
        // changei on the sound button.
        trigger.m_eventTrigger.AddListener(go.GetComponent<Button>().onClick.Invoke);
        return go;
    }

    static void Link(GameObject left, GameObject right)
    {
        // One KeyFocus goes on each button, so the pair is linked in both directions.
        KeyFocus toRight = left.AddComponent<KeyFocus>();
        toRight.m_key = GamepadKeys.Right;
        toRight.m_nextFocus = right;
        KeyFocus toLeft = right.AddComponent<KeyFocus>();
        toLeft.m_key = GamepadKeys.Left;
        toLeft.m_nextFocus = left;
    }

    /// <summary>
    /// Levels per chapter, shown six to a page: 24, 18, 12 and 6 levels make 4, 3, 2 and 1 pages.
    /// </summary>
    static readonly int[] LevelCounts = { 24, 18, 12, 6 };

    static void SelectionMenu()
    {
        SelectMenuManager select = Obj("SelectMenuManager", null).AddComponent<SelectMenuManager>();

        // Both the stage screen and the level screen start hidden. SelectMenuManager gets both so
        // it can switch between them.
        StageSelection stage = Obj("StageSelection", null, false).AddComponent<StageSelection>();
        SliderController slider = Obj("SliderController", stage.transform).AddComponent<SliderController>();
        slider.m_Scrollbar = Obj("m_Scrollbar", slider.transform).AddComponent<Scrollbar>();
        // Four pages, one for each stage button.
        slider.m_ScrollRect = PageView(slider.transform, slider.m_Scrollbar, 4, slider.OnPointerUp);
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            // index is 0-based: Stage1 calls StageOnClick(0).
            Btn("Stage" + (i + 1), slider.m_ScrollRect.content, () => stage.StageOnClick(index));
        }
        slider.spotList = Spots(slider.transform, 4);
        slider.leftButton = Btn("leftButton", slider.transform, slider.OnLeftButtonClick);
        slider.rightButton = Btn("rightButton", slider.transform, slider.OnRightButtonClick);
        stage.SliderController = slider;

        CheckpointController checkpoint = Obj("CheckpointController", null, false).AddComponent<CheckpointController>();
        checkpoint.StageSelection = stage;
        stage.CheckpointController = checkpoint;
        select.stageGameObject = stage;
        select.checkpointGameObject = checkpoint;

        // Host.Prefab marks these reward buttons as assets that are kept across scene loads. The
        // same two objects are handed to all four chapter panels below.
        GameObject x1 = Host.Prefab(new GameObject("btnVedioRewardX1"));
        x1.AddComponent<Image>();
        x1.AddComponent<Button>();
        GameObject x3 = Host.Prefab(new GameObject("btnVedioRewardX3"));
        x3.AddComponent<Image>();
        x3.AddComponent<Button>();
        Obj("Num", x3.transform).AddComponent<Image>();

        checkpoint.CheckpointSliderControllers = new CheckpointSliderController[4];
        for (int s = 0; s < 4; s++)
        {
            GameObject panel = Obj("CheckpointSliderController" + (s + 1), checkpoint.transform, false);
            CheckpointSliderController levels = panel.AddComponent<CheckpointSliderController>();
            // stageIndex counts from 1, while the array slot s counts from 0:
            // CheckpointSliderController1 sits in slot 0 with stageIndex 1.
            levels.stageIndex = s + 1;
            levels.m_Scrollbar = Obj("m_Scrollbar", panel.transform).AddComponent<Scrollbar>();
            // Chapter 2 (s = 1) gets 18 / 6 = 3 pages, so its content is 2 × 1280 = 2560 wide.
            levels.m_ScrollRect = PageView(panel.transform, levels.m_Scrollbar, LevelCounts[s] / 6, levels.OnPointerUp);
            levels.checkpointList = new GameObject[LevelCounts[s]];
            for (int i = 0; i < LevelCounts[s]; i++)
            {
                int index = i;
                GameObject level = Obj("Level" + (i + 1), levels.m_ScrollRect.content);
                // Done and Open both call ButtonOnClick with the 0-based level index, so Level1
                // passes 0 in every chapter. Locked has an Image but no button.
                Btn("Done", level.transform, () => select.ButtonOnClick(index));
                Btn("Open", level.transform, () => select.ButtonOnClick(index));
                Obj("Locked", level.transform).AddComponent<Image>();
                Label("Time", level.transform);
                levels.checkpointList[i] = level;
            }
            // One spot per page, matching the page count given to PageView.
            levels.spotList = Spots(panel.transform, LevelCounts[s] / 6);
            levels.leftButton = Btn("leftButton", panel.transform, levels.OnLeftButtonClick);
            levels.rightButton = Btn("rightButton", panel.transform, levels.OnRightButtonClick);
            levels.btnVedioRewardX1 = x1;
            levels.btnVedioRewardX3 = x3;
            levels.spritesVedio3 = Sprites("Num", 3);
            checkpoint.CheckpointSliderControllers[s] = levels;
        }
    }

    static void GameMenu()
    {
        // The camera comes first: it listens from its Start for the player's, sent from the same frame.
        GameObject camera = Obj("Main Camera", null);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();
        PlayerManager player = Obj("Player", null).AddComponent<PlayerManager>();

        GameMenuManager menu = Obj("GameMenuManager", null).AddComponent<GameMenuManager>();
        Transform ui = menu.transform;
        menu.playerManager = player;
        menu.flickerTime = 0.5f;
        menu.flickerScale = 1.5f;
        menu.flickerFrequency = 2;
        // The timer label starts at 00:00.
        menu.UITime = Label("UITime", ui, "00:00");
        menu.pauseButton = Btn("pauseButton", ui, menu.IsPause);
        menu.buffSpeed = Obj("buffSpeed", ui, false);
        menu.buffInvincible = Obj("buffInvincible", ui, false);
        // The halo is a hidden root object, not part of the UI under GameMenuManager.
        menu.haloEffectObject = Obj("haloEffectObject", null, false).transform;

        // Button names repeat across panels. AgainButton and ToSelectMenu each appear in
        // pausePanel, failPanel and successPanel, and ContinueButton appears in buffPanel and
        // pausePanel.
        menu.buffPanel = Panel("buffPanel", ui, menu.VedioRewardBuffButton, menu.ContinueButton);
        menu.pausePanel = Panel("pausePanel", ui, menu.ContinueButton, menu.AgainButton, menu.ToSelectMenu);
        menu.resurgencePanel = Panel("resurgencePanel", ui, menu.VedioRewardResurgenceButton, menu.IsFail);
        menu.failPanel = Panel("failPanel", ui, menu.AgainButton, menu.ToSelectMenu);
        menu.successPanel = Panel("successPanel", ui, menu.ToNextButton, menu.AgainButton, menu.ToSelectMenu);
        // Both time labels are children of successPanel, so they are visible only while that panel
        // is active.
        menu.thisTime = Label("thisTime", menu.successPanel.transform);
        menu.bestTime = Label("bestTime", menu.successPanel.transform);

        // The joystick: its frame follows the press, its knob follows the drag.
        menu.myJoyStickController = Obj("myJoyStickController", ui);
        menu.myJoyStickController.AddComponent<RectTransform>();
        MyJoyStickController joystick = menu.myJoyStickController.AddComponent<MyJoyStickController>();
        GameObject frame = Obj("myJoyStick", menu.myJoyStickController.transform);
        frame.AddComponent<RectTransform>();
        joystick.myJoyStick = frame.AddComponent<Image>();
        GameObject knob = Obj("image", frame.transform);
        // childRectTrans and image are the knob's RectTransform and Image, while myJoyStick is the
        // frame's Image.
        joystick.childRectTrans = knob.AddComponent<RectTransform>();
        joystick.image = knob.AddComponent<Image>();
        joystick.maxDis = 100;
        // The joystick and GameMenuManager share the same PlayerManager.
        joystick.playerManager = player;
        menu.myJoyStickObject = Obj("myJoyStickObject", ui);
    }

    static void Loading()
    {
        // The Loading scene is given the main menu as the scene to go to.
        Obj("LoadingCN", null).AddComponent<LoadingCN>().m_sceneName = GameData.MainMenuSceneName;
        GameObject image = Obj("LoadingCNImage", null);
        image.AddComponent<Image>();
        // Four blank frames, Loading0 to Loading3.
        image.AddComponent<LoadingCNImage>().sprites = Sprites("Loading", 4);
    }

    static void KeyTestScene()
    {
        KeyTest keyTest = Obj("KeyTest", null).AddComponent<KeyTest>();
        keyTest.m_label = Label("m_label", keyTest.transform);
        keyTest.m_label2 = Label("m_label2", keyTest.transform);
        // m_button gets an empty listener, and only its Button component is handed to KeyTest.
        keyTest.m_button = Btn("m_button", keyTest.transform, () => { }).GetComponent<Button>();
    }
}
