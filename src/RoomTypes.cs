public enum RoomTypes {
    RoomEntrance
}
