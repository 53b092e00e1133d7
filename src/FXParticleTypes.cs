public enum FXParticleTypes {
    SMALL_FLASH,
    PICKUP_GFX,
    DEATH_GFX
}
