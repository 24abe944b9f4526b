/*
 * Drives the built scene with typed moves through Program.Perform and frames through
 * Program.Frames, then reads fields of the pieces, port, lanes and calculator straight off the
 * found objects. Each test starts from the fresh scene that SceneTest's constructor builds, so
 * moves in one test don't carry into the next. The helpers turn a named object into its colour,
 * warning state or positive score, and the expected numbers are traced from the cells the moves
 * touch.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The board's jobs, played through the example's clicks on the shipped map. The port holds cells
/// (0, 4) and (0, 5); a harbour at (1, 4) covers port expansion 4 + 3 + 4 + 3 = 14.
/// </summary>
public class BoardTests : SceneTest {
    /// <summary>
    /// The tests read grey here as a placed piece and red as a refused one.
    /// </summary>
    private static Color ColourOf(string name_) {
        return Find<SpriteRenderer>(name_).color;
    }
    /// <summary>
    /// The warning counts as shown only while the WarningText's text component is enabled.
    /// </summary>
    private static bool WarningShown() {
        return Object.FindObjectOfType<WarningText>().m_text.enabled;
    }
    /// <summary>
    /// GetScore runs on the piece before its positive part is read, so the value follows the board
    /// as the moves left it.
    /// </summary>
    private static int PositiveScore(string name_) {
        GamePiece piece = Find<GamePiece>(name_);
        piece.GetScore();
        return piece.GetPositiveScore();
    }

    [Fact]
    public void LanesFindThePortAndDrainTheirTilesAtLoad() {
        // Frames run first so the load-time work is done before the port's four lanes and the
        // drained tile are checked.
        Program.Frames(2);
        Assert.Equal(4, Find<Port>("Port").m_lanes);
        ShippingLane lane = Find<ShippingLane>("East lane 1,5");
        GameTile tile = Object.FindObjectOfType<GridManager>().m_tiles[1, 5];
        Assert.Same(tile, lane.m_tile);
        Assert.Same(lane, tile.m_lane);
        Assert.False(lane.m_disabled);
        Assert.True(tile.m_drained);
        // The tile keeps what draining took, here 4 in the first slot, and its food score falls
        // from raw 1 to 0 while drained.
        Assert.Equal(new int[] { 4, 0, 0, 0 }, tile.m_drainedScore);
        Assert.Equal(1, tile.GetRawScore(MapMode.FoodSecurity));
        Assert.Equal(0, tile.GetScore(MapMode.FoodSecurity));
    }

    [Fact]
    public void HarbourAtThePortScoresPortExpansionLessUndrainedFoodAndTourism() {
        Assert.True(Program.Perform("place Harbour1 1 4"));
        Assert.True(Find<PortPiece>("Harbour1").m_set);
        Assert.Equal(Color.grey, ColourOf("Harbour1"));
        Assert.Equal(14, PositiveScore("Harbour1"));
        // Only (2, 4) and (2, 5) count: the lane tiles (1, 4) and (1, 5) are drained.
        Assert.Equal(-4, Find<GamePiece>("Harbour1").GetNegativeScore());
    }

    [Fact]
    public void HarbourMustTouchThePortOrAPlacedHarbourThatReachesIt() {
        // Harbour3 at (6, 0) touches neither the port nor a placed harbour, so it is refused,
        // turns red and raises the warning; Harbour2 then joins the placed Harbour1 and the
        // warning clears.
        Program.Perform("place Harbour1 1 4");
        Program.Perform("place Harbour3 6 0");
        Assert.False(Find<PortPiece>("Harbour3").m_set);
        Assert.Equal(Color.red, ColourOf("Harbour3"));
        Assert.True(WarningShown());

        Program.Perform("place Harbour2 3 4");
        Assert.True(Find<PortPiece>("Harbour2").m_set);
        Assert.False(WarningShown());
    }

    [Fact]
    public void RefusedHarbourIsAdoptedWhenItsNeighbourIsPlacedAtThePort() {
        // Placed first, Harbour2 reaches no port and is refused; placing Harbour1 afterwards sets
        // Harbour2 as well, leaving two expansions on the port.
        Program.Perform("place Harbour2 3 4");
        Assert.False(Find<PortPiece>("Harbour2").m_set);
        Program.Perform("place Harbour1 1 4");
        Assert.True(Find<PortPiece>("Harbour2").m_set);
        Assert.Equal(Color.grey, ColourOf("Harbour2"));
        Assert.Equal(2, Find<Port>("Port").m_expansions.Count);
    }

    [Fact]
    public void LiftingAHarbourLiftsOnlyThoseThatReachedThePortThroughIt() {
        // Harbour3 reaches the port only through Harbour2, so lifting Harbour2 unsets Harbour3
        // too, while Harbour1 keeps its place as the sole piece and expansion.
        Program.Perform("place Harbour1 1 4");
        Program.Perform("place Harbour2 3 4");
        Program.Perform("place Harbour3 5 4");
        Program.Perform("pick Harbour2");
        Assert.True(Find<PortPiece>("Harbour1").m_set);
        Assert.False(Find<PortPiece>("Harbour3").m_set);
        Assert.Equal(Color.red, ColourOf("Harbour3"));
        Assert.Equal(new GamePiece[] { Find<GamePiece>("Harbour1") }, Object.FindObjectOfType<PiecePlace>().m_pieces);
        Assert.Equal(new PortPiece[] { Find<PortPiece>("Harbour1") }, Find<Port>("Port").m_expansions);
    }

    [Fact]
    public void MinePieceScoresMineralExtractionLessFoodAndTourism() {
        // The mine at (5, 7) scores 12 for mineral extraction and -1 for the food and tourism it
        // covers.
        Program.Perform("place Mine 5 7");
        Assert.True(Find<MinePiece>("Mine").m_set);
        Assert.Equal(Color.grey, ColourOf("Mine"));
        Assert.Equal(12, PositiveScore("Mine"));
        Assert.Equal(-1, Find<GamePiece>("Mine").GetNegativeScore());
    }

    /// <summary>
    /// Each case's moves, split on newlines and played in order, leave the mine unset and red; only
    /// the drop at (-4, 2), off the grid, leaves the warning hidden.
    /// </summary>
    [Theory]
    [InlineData("place Mine -4 2", false)]
    [InlineData("place Mine 0 3", true)]
    [InlineData("place Mine 9 2", true)]
    [InlineData("place Harbour1 1 4\nplace Mine 2 4", true)]
    public void RefusedPieceTurnsRedAndWarnsUnlessDroppedOffTheGrid(string moves_, bool warned_) {
        foreach(string move in moves_.Split('\n')) {
            Program.Perform(move);
        }
        Assert.False(Find<MinePiece>("Mine").m_set);
        Assert.Equal(Color.red, ColourOf("Mine"));
        Assert.Equal(warned_, WarningShown());
    }

    [Fact]
    public void ShippingPieceBlocksTheWholeLaneUntilItIsLifted() {
        // Shipping at (0, 2) blocks the north lane and its branch: their tiles stop draining, they
        // show the cross sprite and the turn-off object goes away, while the south lane stays
        // open. With 2 of the port's 4 lanes blocked the harbour's 14 becomes 14 * 2 / 4 = 7.
        Program.Perform("place Harbour1 1 4");
        Program.Perform("place Shipping 0 2");
        ShippingLane lane = Find<ShippingLane>("North lane 0,3");
        ShippingLane branch = Find<ShippingLane>("North branch 1,4");
        foreach(ShippingLane blocked in new ShippingLane[] { lane, branch }) {
            Assert.True(blocked.m_disabled);
            Assert.False(blocked.m_tile.m_drained);
            Assert.Same(blocked.m_xSprite, blocked.GetComponent<SpriteRenderer>().sprite);
        }
        Assert.Null(GameObject.Find("North turn-off"));
        Assert.False(Find<ShippingLane>("South lane 0,6").m_disabled);
        Assert.Equal(2, Find<Port>("Port").m_disabledLanes);
        Assert.Equal(7, PositiveScore("Harbour1"));
        // (1, 4) is no longer drained: its food 1 and tourism 2 now count.
        Assert.Equal(-7, Find<GamePiece>("Harbour1").GetNegativeScore());

        // Moving the shipping piece to (5, 0) is refused, which opens both lanes again, drains the
        // branch tile and restores the harbour's full 14.
        Program.Perform("place Shipping 5 0");
        Assert.False(Find<ShippingPiece>("Shipping").m_set);
        Assert.Equal(Color.red, ColourOf("Shipping"));
        Assert.False(lane.m_disabled || branch.m_disabled);
        Assert.True(branch.m_tile.m_drained);
        Assert.NotNull(GameObject.Find("North turn-off"));
        Assert.Equal(0, Find<Port>("Port").m_disabledLanes);
        Assert.Equal(14, PositiveScore("Harbour1"));
    }

    [Fact]
    public void HarbourPointsFollowThePortsOpenLaneFractionTruncated() {
        // One of four lanes is blocked, so 14 * 3 / 4 = 10.5, truncated to 10.
        Program.Perform("place Harbour1 1 4");
        Program.Perform("place Shipping 0 6");
        Assert.Equal(1, Find<Port>("Port").m_disabledLanes);
        Assert.Equal(10, PositiveScore("Harbour1"));
    }

    [Fact]
    public void HarbourAtAPortWithNoLanesKeepsItsFullPoints() {
        // A hand-built port on the port layer whose 1 by 2 box, centred half a tile up, covers
        // cells (0, 0) and (0, 1); with no lanes the open fraction isn't applied and the harbour
        // keeps its 4.
        GameObject lone = new GameObject("Lone port");
        lone.transform.position = Scene.TilePosition(0, 0.5f);
        lone.layer = Scene.PortLayer;
        lone.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        lone.AddComponent<Port>().m_occupiedCells = new Coordinate[] { new Coordinate { x = 0, y = 0 }, new Coordinate { x = 0, y = 1 } };
        Program.Perform("place Harbour1 1 0");
        Assert.Equal(0, lone.GetComponent<Port>().m_lanes);
        Assert.Equal(4, PositiveScore("Harbour1"));
    }

    [Fact]
    public void ResetPutsAPieceBackWhereItStarted() {
        Vector3 start = Find<Transform>("Mine").position;
        Program.Perform("place Mine 5 7");
        Assert.NotEqual(start, Find<Transform>("Mine").position);
        Program.Perform("reset Mine");
        Assert.Equal(start, Find<Transform>("Mine").position);
    }

    [Fact]
    public void CalculatorTotalsTheMapAndThePlacedPieces() {
        // The maximum is the map's food 81 plus tourism 55; the total adds the port's 14 and the
        // mine's 12, then the negatives -4 and -1 and the lane tiles' drained 4 + 3, giving 136 +
        // 26 - 12 = 150.
        Program.Perform("place Harbour1 1 4");
        Program.Perform("place Mine 5 7");
        Calculator calculator = Object.FindObjectOfType<Calculator>();
        calculator.CalculateTotalScore();
        Assert.Equal(81 + 55, calculator.m_maximumScore);
        Assert.Equal(new int[] { 90, 149, 81, 55 }, new int[] { calculator.m_portTotal, calculator.m_mineTotal, calculator.m_foodTotal, calculator.m_tourismTotal });
        // The four lane tiles hold food 1, 1, 1, 1 and tourism 0, 2, 0, 1.
        Assert.Equal(4, calculator.m_drainedFood);
        Assert.Equal(3, calculator.m_drainedTourism);
        Assert.Equal(136 + 14 + 12 - 4 - 1 - 7, calculator.GetTotalScore());
        Assert.Equal(new int[] { 14, -4, 12, -1 }, new int[] { calculator.PortScore(), calculator.PortScoreNegative(), calculator.MineScore(), calculator.MineScoreNegative() });
    }

    [Fact]
    public void OnlyRoundTwoRecalculates() {
        Program.Perform("place Mine 5 7");
        Calculator calculator = Object.FindObjectOfType<Calculator>();
        // Round 1 leaves the positive score at 0; round 2 computes the mine's 12 and the drained
        // value -7, the lane tiles' food 4 plus tourism 3.
        calculator.SetRound(1);
        Assert.Equal(0, calculator.m_positiveScore);
        calculator.SetRound(2);
        Assert.Equal(12, calculator.m_positiveScore);
        Assert.Equal(-7, calculator.m_drainedValue);
    }
}
