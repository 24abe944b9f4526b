/// <summary>
/// Values shared across the board.
/// </summary>
public static class Globals {
    public const int GridSize = 10;
}

/// <summary>
/// A tile's place on the grid: x tiles right and y tiles down from the top-left.
/// </summary>
[System.Serializable]
public struct Coordinate {
    public int x;
    public int y;
}

/// <summary>
/// The four values of a tile, in the order of a tile's score slots.
/// </summary>
public enum MapMode {
    PortExpansion, MineralExtraction, FoodSecurity, TourismPotential
}

public enum PieceType {
    Port, Mine, Shipping
}
