public enum FXPointsTypes {
    REGULAR,
    BIG
}
