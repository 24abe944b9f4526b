using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SgLib;

/// <summary>
/// The game's one scene, built in code as Unity would load it: every object is made under an
/// inactive root, so fields are set before Awake, then the root is activated. Sprites and clips are
/// blank placeholders.
/// </summary>
public static class Scene {
    public const int HarbourLayer = 8;
    public const int PortLayer = 9;
    /// <summary>
    /// World position of the centre of the grid's top-left tile.
    /// </summary>
    public static readonly Vector3 GridOrigin = new Vector3(-4.5f, 4.5f, 0);

    public static void Build() {
        GameObject root = new GameObject("Scene");
        root.SetActive(false);
        Transform scene = root.transform;

        GameObject camera = Make("Main Camera", scene, new Vector3(3, 0, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        Make("EventSystem", scene, Vector3.zero).AddComponent<EventSystem>();

        GameObject grid = Make("GridManager", scene, GridOrigin);
        grid.AddComponent<GridManager>().m_mapData = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Map.txt")));
        grid.AddComponent<PiecePlace>();

        Calculator calculator = Make("Calculator", scene, Vector3.zero).AddComponent<Calculator>();
        calculator.m_scoreTextA = MakeUi<Text>("Score A", scene, new Rect(20, 660, 300, 40));
        calculator.m_scorePanelB = MakeUi<Image>("Score panel B", scene, new Rect(10, 560, 320, 90));
        calculator.m_scoreTextB = MakeUi<Text>("Score B", scene, new Rect(20, 600, 300, 40));
        WarningText warning = Make("WarningText", scene, Vector3.zero).AddComponent<WarningText>();
        warning.m_text = MakeUi<Text>("Warning", scene, new Rect(440, 20, 400, 40));
        warning.m_text.text = "A harbour must reach a port, and pieces may not overlap.";

        // The port holds cells (0, 4) and (0, 5) on the grid's left edge.
        GameObject port = Make("Port", scene, TilePosition(0, 4.5f));
        port.layer = PortLayer;
        port.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        port.AddComponent<Port>().m_occupiedCells = new Coordinate[] { new Coordinate { x = 0, y = 4 }, new Coordinate { x = 0, y = 5 } };

        // A lane on each of the four cells beside the port; the north lane's branch is its sub-lane.
        ShippingLaneParent north = MakeLane("North lane", scene, 0, 3);
        north.m_subLanes = new ShippingLaneParent[] { MakeLane("North branch", scene, 1, 4) };
        GameObject turnOff = Make("North turn-off", scene, TilePosition(0, 2));
        turnOff.AddComponent<SpriteRenderer>().sprite = Blank("turn-off");
        north.m_turnOffs = new GameObject[] { turnOff };
        MakeLane("South lane", scene, 0, 6);
        MakeLane("East lane", scene, 1, 5);

        // The pieces wait in a tray right of the grid.
        for(int i = 1; i <= 3; ++i) {
            PortPiece harbour = MakePiece<PortPiece>("Harbour" + i, scene, PieceType.Port, new Vector3(8, 7 - 3 * i, 0));
            harbour.gameObject.layer = HarbourLayer;
            harbour.m_portMask = 1 << PortLayer;
            harbour.m_expansionMask = 1 << HarbourLayer;
        }
        MakePiece<MinePiece>("Mine", scene, PieceType.Mine, new Vector3(11, 4, 0));
        MakePiece<ShippingPiece>("Shipping", scene, PieceType.Shipping, new Vector3(11, 1, 0));

        Make("SoundManager", scene, Vector3.zero).AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>();
        GameObject music = Make("MusicManager", scene, Vector3.zero);
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>().m_musicTrack = new AudioClip { name = "Music" };
        ButtonSpriteToggle musicToggle = MakeToggle("MusicMuteButton", scene, new Rect(1200, 640, 60, 60));
        musicToggle.gameObject.AddComponent<MusicMuteButton>().m_spriteToggle = musicToggle;
        ButtonSpriteToggle soundToggle = MakeToggle("SoundMuteButton", scene, new Rect(1130, 640, 60, 60));
        soundToggle.gameObject.AddComponent<SoundMuteButton>().m_spriteToggle = soundToggle;

        HelpCanvas help = Make("HelpCanvas", scene, Vector3.zero).AddComponent<HelpCanvas>();
        help.m_title = MakeUi<Text>("Help title", help.transform, new Rect(340, 560, 600, 40));
        help.m_description = MakeUi<Text>("Help description", help.transform, new Rect(340, 300, 600, 250));
        help.m_image = MakeUi<Image>("Help image", help.transform, new Rect(540, 120, 200, 170));
        help.m_turnOff = MakeUi<Image>("Help turn-off", help.transform, new Rect(900, 560, 40, 40)).gameObject;

        root.SetActive(true);
    }

    public static Vector3 TilePosition(float x_, float y_) {
        return GridOrigin + new Vector3(x_, -y_, 0) * GridManager.TileSize;
    }

    static GameObject Make(string name_, Transform parent_, Vector3 position_) {
        GameObject made = new GameObject(name_);
        made.transform.SetParent(parent_, false);
        made.transform.position = position_;
        return made;
    }

    static Sprite Blank(string name_) {
        return new Sprite { name = name_ };
    }

    static T MakeUi<T>(string name_, Transform parent_, Rect screenRect_) where T : Graphic, new() {
        T graphic = Make(name_, parent_, Vector3.zero).AddComponent<T>();
        graphic.screenRect = screenRect_;
        return graphic;
    }

    static ButtonSpriteToggle MakeToggle(string name_, Transform parent_, Rect screenRect_) {
        ButtonSpriteToggle toggle = MakeUi<Image>(name_, parent_, screenRect_).gameObject.AddComponent<ButtonSpriteToggle>();
        toggle.m_onSprite = Blank("on");
        toggle.m_offSprite = Blank("off");
        return toggle;
    }

    /// <summary>
    /// A ShippingLaneParent with one lane, on cell (x_, y_).
    /// </summary>
    static ShippingLaneParent MakeLane(string name_, Transform parent_, int x_, int y_) {
        GameObject parent = Make(name_, parent_, Vector3.zero);
        GameObject lane = Make(name_ + " " + x_ + "," + y_, parent.transform, TilePosition(x_, y_));
        lane.AddComponent<SpriteRenderer>().sprite = Blank("lane");
        lane.AddComponent<BoxCollider2D>().isTrigger = true;
        ShippingLane shippingLane = lane.AddComponent<ShippingLane>();
        shippingLane.m_portMask = 1 << PortLayer;
        shippingLane.m_xSprite = Blank("X");
        return parent.AddComponent<ShippingLaneParent>();
    }

    /// <summary>
    /// A 2x2 piece in the tray, its box a little under two tiles so that pieces side by side don't
    /// overlap, with its tiler on its top-left tile.
    /// </summary>
    static T MakePiece<T>(string name_, Transform parent_, PieceType type_, Vector3 position_) where T : GamePiece, new() {
        GameObject made = Make(name_, parent_, position_);
        made.AddComponent<SpriteRenderer>().sprite = Blank(name_);
        BoxCollider2D box = made.AddComponent<BoxCollider2D>();
        box.size = new Vector2(1.8f, 1.8f);
        box.isTrigger = true;
        T piece = made.AddComponent<T>();
        piece.m_pieceType = type_;
        GameObject tiler = Make(name_ + " tiler", made.transform, position_ + new Vector3(-0.5f, 0.5f, 0));
        BoxCollider2D tilerBox = tiler.AddComponent<BoxCollider2D>();
        tilerBox.size = new Vector2(0.5f, 0.5f);
        tilerBox.isTrigger = true;
        tiler.AddComponent<GamePieceTiler>();
        return piece;
    }
}
