/// <summary>
/// Three cannon kinds, numbered 0 to 2 in declaration order.
/// </summary>
public enum CannonType {
    straight,
    TiltedCannon,
    DownCannon
}
