/*
 * Runs four typed lines through Program.Run, two moves, an unreadable word and a mute, and checks
 * the echoed move, lane states, score line, refusal and button states; Engine.Clear comes first
 * since this class doesn't build through SceneTest.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ExampleTests {
    [Fact]
    public void ExampleTurnsTypedLinesIntoPlayAndPrintsTheBoard() {
        Engine.Clear();
        StringWriter output = new StringWriter();
        Program.Run(new StringReader("place Harbour1 1 4\nplace Shipping 0 2\ndance\nmute sound\n"), output);
        string text = output.ToString();
        Assert.Contains("> place Harbour1 1 4\n  Harbour1: grey, placed\n", text);
        Assert.Contains("lanes: North lane 0,3 blocked, North branch 1,4 blocked, South lane 0,6 open, East lane 1,5 open", text);
        Assert.Contains("maximum 136, total 133, port 7 -7, mine 0 0, positive 7, negative -7", text);
        Assert.Contains("can't read: dance", text);
        Assert.Contains("music button on, sound button off", text);
    }
}
