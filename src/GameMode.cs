public enum GameMode {
    NormalMode,
    HardMode,
    EndlessMode
}
