/*
 * Computes the score for a grid-based board in a Unity scene. CalculateTotalScore walks every grid
 * tile to set a baseline maximum from food and tourism values, along with per-mode totals and
 * drained sums. Recalculate adds up the positive and negative scores of placed pieces and
 * subtracts the food and tourism value of drained tiles under shipping lanes. GetTotalScore
 * combines both results, so the baseline stays zero until CalculateTotalScore has run. Start must
 * run first, because it caches the grid and piece-placement components that the other methods
 * read.
 */
using UnityEngine;
using UnityEngine.UI;

public class Calculator : MonoBehaviour
{
    /// <summary>
    /// Set in Start; null until then, so calling any scoring method earlier fails.
    /// </summary>
    private GridManager m_gridManager;
    private PiecePlace m_piecePlace;

    public int m_maximumScore;

    public int m_currentMapValue;
    public int m_score;
    public int m_drainedValue;
    public int m_positiveScore;
    public int m_negativeScore;

    public int m_roundOneTotalScore;
    public string m_round1PortScore;
    public string m_round1MineScore;
    public string m_round1PortScoreNegative;
    public string m_round1MineScoreNegative;
    public string m_round1LanesScore;
    public string m_round1PositiveScore;
    public string m_round1NegativeScore;

    public Text m_scoreTextA;
    public Text m_scoreTextB;
    public Image m_scorePanelB;

    public int m_portTotal;
    public int m_mineTotal;
    public int m_foodTotal;
    public int m_tourismTotal;

    // How much of the total value was drained?
    public int m_drainedFood;
    public int m_drainedTourism;

    // Use this for initialization
    void Start() 
    {
        m_gridManager = GameObject.FindObjectOfType<GridManager>();
        m_piecePlace = m_gridManager.GetComponent<PiecePlace>();

        m_scoreTextB.gameObject.SetActive(false);
        m_scorePanelB.enabled = false;
    }

    /// <summary>
    /// Recalculates the score
    /// </summary>
    public void Recalculate()
    {
        // Reset so that each call rebuilds the sums instead of adding to the previous ones;
        // GetTotalScore depends on this because it calls Recalculate every time.
        m_positiveScore = 0;
        m_negativeScore = 0;
        m_drainedValue = 0;

        foreach(GamePiece piece in m_piecePlace.m_pieces)
        {
            // Skip shipping
            if (piece.m_pieceType == PieceType.Shipping)
                continue;

            // Get the score
            piece.GetScore();
            m_positiveScore += piece.GetPositiveScore();
            m_negativeScore += piece.GetNegativeScore();
        }

        // Get the drain of lanes
        ShippingLane[] lanes = GameObject.FindObjectsOfType<ShippingLane>();
        foreach(ShippingLane lane in lanes)
        {
            // Only lanes whose tile is drained count. For example, a drained lane tile with food 3
            // and tourism 2 lowers m_drainedValue by 5.
            if (lane.m_tile.m_drained)
            {
                m_drainedValue -= lane.m_tile.GetRawScore(MapMode.FoodSecurity) + 
                    lane.m_tile.GetRawScore(MapMode.TourismPotential);
            }
        }


    }

    /// <summary>
    /// Sets the round. Round 2 is commencing
    /// </summary>
    /// <param name="round_">Round.</param>
    public void SetRound(int round_)
    {
        // Only round 2 triggers a recalculation; any other value does nothing.
        if (round_ == 2)
            Recalculate();
    }

    /// <summary>
    /// Calculates the total possible score
    /// </summary>
    public void CalculateTotalScore()
    {
        m_maximumScore = 0;
        m_portTotal = 0;
        m_mineTotal = 0;
        m_foodTotal = 0;
        m_tourismTotal = 0;
        m_drainedFood = 0;
        m_drainedTourism = 0;

        // Covers GridSize squared tiles. The [y, x] indexing order does not change the result,
        // because all sums are order-independent.
        for (int x = 0; x < Globals.GridSize; ++x)
        {
            for (int y = 0; y < Globals.GridSize; ++y)
            {
                GameTile tile = m_gridManager.m_tiles[y, x];
                // Food and tourism are also added to their own totals below, so after the loop
                // m_maximumScore equals m_foodTotal plus m_tourismTotal.
                m_maximumScore += tile.GetRawScore(MapMode.FoodSecurity);
                m_maximumScore += tile.GetRawScore(MapMode.TourismPotential);

                m_portTotal += tile.GetRawScore(MapMode.PortExpansion);
                m_mineTotal += tile.GetRawScore(MapMode.MineralExtraction);
                m_foodTotal += tile.GetRawScore(MapMode.FoodSecurity);
                m_tourismTotal += tile.GetRawScore(MapMode.TourismPotential);

                // Drained tiles still count toward the maximum; their values are tracked
                // separately here.
                if (tile.m_drained)
                {
                    m_drainedFood += tile.GetRawScore(MapMode.FoodSecurity);
                    m_drainedTourism += tile.GetRawScore(MapMode.TourismPotential);
                }

            }
        }
    }

    /// <summary>
    /// Gets the total score.
    /// </summary>
    /// <returns>The total score.</returns>
    public int GetTotalScore()
    {
        Recalculate();
        // For example, with a maximum of 40, a positive score of 12, a negative score of -5 and a
        // drained value of -3, the result is 44.
        return m_maximumScore + m_positiveScore + m_negativeScore + m_drainedValue;
    }
    /// <summary>
    /// Gets the port score.
    /// </summary>
    /// <returns>The port score.</returns>
    public int PortScore()
    {
        // Unlike Recalculate, this scans every GamePiece object in the scene instead of
        // m_piecePlace's list, and it reads scores without calling GetScore first.
        GamePiece[] pieces = GameObject.FindObjectsOfType<GamePiece>();
        int score = 0;
        foreach (GamePiece piece in pieces)
        {
            if (piece.m_pieceType == PieceType.Port)
                score += piece.GetPositiveScore();

        }
        return score;
    }

    /// <summary>
    /// Gets the port score negative.
    /// </summary>
    /// <returns>The port score negative.</returns>
    public int PortScoreNegative()
    {
        // Same scan as PortScore, but it sums the negative scores of port pieces.
        GamePiece[] pieces = GameObject.FindObjectsOfType<GamePiece>();
        int score = 0;
        foreach (GamePiece piece in pieces)
        {
            if (piece.m_pieceType == PieceType.Port)
                score += piece.GetNegativeScore();

        }
        return score;
    }

    /// <summary>
    /// Gets the mine score
    /// </summary>
    /// <returns>The mine score.</returns>
    public int MineScore()
    {
        // Same scan, filtered to mine pieces and their positive scores.
        GamePiece[] pieces = GameObject.FindObjectsOfType<GamePiece>();
        int score = 0;
        foreach (GamePiece piece in pieces)
        {
            if (piece.m_pieceType == PieceType.Mine)
                score += piece.GetPositiveScore();

        }
        return score;
    }

    /// <summary>
    /// Gets the mine score negative.
    /// </summary>
    /// <returns>The mine score negative.</returns>
    public int MineScoreNegative()
    {
        // Sums the negative scores of mine pieces; it returns 0 when the scene has none.
        GamePiece[] pieces = GameObject.FindObjectsOfType<GamePiece>();
        int score = 0;
        foreach (GamePiece piece in pieces)
        {
            if (piece.m_pieceType == PieceType.Mine)
                score += piece.GetNegativeScore();

        }
        return score;
    }
}
