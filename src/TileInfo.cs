/// <summary>
/// Collision kind of each tile id: tile 0 is empty (0) and tile 1 is solid (2).
/// </summary>
public class TileInfo {
    public int[] tileData = { 0, 2 };
}
