using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the scene, runs frames, and turns each typed line into the clicks
/// and mouse moves that Unity would deliver, then prints what a player would see.
/// </summary>
public static class Program {
    public static void Main() {
        Run(System.Console.In, System.Console.Out);
    }

    public static void Run(TextReader input_, TextWriter output_) {
        Scene.Build();
        string line;
        while((line = input_.ReadLine()) != null) {
            if(line.Trim().Length == 0) {
                continue;
            }
            if(!Perform(line)) {
                output_.WriteLine("can't read: " + line);
                continue;
            }
            output_.WriteLine("> " + line);
            Print(output_);
        }
    }

    /// <summary>
    /// Carries out place NAME X Y, pick NAME, reset NAME, mute music or mute sound, after a second
    /// and a half in which the last carry ends and its warning fades. False for a line it can't read.
    /// </summary>
    public static bool Perform(string line_) {
        string[] words = line_.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        GameObject named = words.Length > 1 ? GameObject.Find(words[1]) : null;
        GamePiece piece = named != null ? named.GetComponent<GamePiece>() : null;
        int x = 0;
        int y = 0;
        bool place = words.Length == 4 && words[0] == "place" && int.TryParse(words[2], out x) && int.TryParse(words[3], out y);
        bool onPiece = piece != null && (place || words.Length == 2 && (words[0] == "pick" || words[0] == "reset"));
        bool mute = words.Length == 2 && words[0] == "mute" && (words[1] == "music" || words[1] == "sound");
        if(!onPiece && !mute) {
            return false;
        }
        Frames(90);
        if(place) {
            Click(piece);
            MoveMouse(Scene.TilePosition(x, y));
            Frames(3);
            Click(piece);
        }
        else if(words[0] == "pick") {
            Click(piece);
        }
        else if(words[0] == "reset") {
            piece.Reset();
        }
        else if(words[1] == "music") {
            GameObject.Find("MusicMuteButton").GetComponent<MusicMuteButton>().ToggleMute();
        }
        else {
            GameObject.Find("SoundMuteButton").GetComponent<SoundMuteButton>().ToggleMute();
        }
        return true;
    }

    public static void Frames(int count_) {
        for(int i = 0; i < count_; ++i) {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// The mouse goes to the piece's top-left tile, where a carried piece hangs from it, and the
    /// piece's scene wiring answers the click with SetPiece, then UnsetPiece.
    /// </summary>
    static void Click(GamePiece piece_) {
        MoveMouse(piece_.transform.position + new Vector3(-0.5f, 0.5f, 0) * GridManager.TileSize);
        piece_.SetPiece();
        piece_.UnsetPiece();
    }

    static void MoveMouse(Vector3 world_) {
        Input.mousePosition = Camera.main.WorldToScreenPoint(world_);
    }

    static void Print(TextWriter output_) {
        foreach(GamePiece piece in Object.FindObjectsOfType<GamePiece>()) {
            output_.WriteLine("  " + piece.gameObject.name + ": " + ColourName(piece.GetComponent<SpriteRenderer>().color) + (piece.m_set ? ", placed" : ""));
        }
        output_.WriteLine("  warning " + (Object.FindObjectOfType<WarningText>().m_text.enabled ? "shown" : "hidden"));
        output_.WriteLine("  lanes: " + string.Join(", ", Object.FindObjectsOfType<ShippingLane>().Select(l => l.gameObject.name + (l.m_disabled ? " blocked" : " open"))));
        output_.WriteLine("  music button " + OnOff("MusicMuteButton") + ", sound button " + OnOff("SoundMuteButton"));
        Calculator calculator = Object.FindObjectOfType<Calculator>();
        calculator.CalculateTotalScore();
        int total = calculator.GetTotalScore();
        output_.WriteLine("  maximum " + calculator.m_maximumScore + ", total " + total
                          + ", port " + calculator.PortScore() + " " + calculator.PortScoreNegative()
                          + ", mine " + calculator.MineScore() + " " + calculator.MineScoreNegative()
                          + ", positive " + calculator.m_positiveScore + ", negative " + calculator.m_negativeScore);
    }

    static string OnOff(string button_) {
        return GameObject.Find(button_).GetComponent<ButtonSpriteToggle>().m_on ? "on" : "off";
    }

    static string ColourName(Color colour_) {
        if(colour_.Equals(Color.grey)) {
            return "grey";
        }
        if(colour_.Equals(Color.red)) {
            return "red";
        }
        return colour_.Equals(Color.white) ? "white" : "other";
    }
}
